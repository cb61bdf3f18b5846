/*
 * Holds nine values that describe a paywall item, all set together by the constructor and each
 * exposed through a read/write property. No value is checked or derived here: every getter returns
 * its field and every setter replaces it, so any range rules belong to the callers.
 */
using UnityEngine;
using static LevelManager;

namespace InterfaceV2
{
	public class PaywallItemInfo : MonoBehaviour
	{
	    private int _previousUnlockedInversion;
	    private int _maximumCountingMachineLevel;
	    /// <summary>
	    /// Keeps the Money given to the constructor or setter as is, with no conversion or check.
	    /// </summary>
	    private Money _activatePrice;
	    private int _maximumCompleteBills;
	    private int _casionoTicketReward;
	    private int _roomRewardID;
	    private int _duration;
	    private int _adType;
	    private int _subtractMinutes;

        /// <summary>
        /// Parameter names match the field names, so each assignment needs this. to reach the field
        /// rather than the argument.
        /// </summary>
        public PaywallItemInfo(int _previousUnlockedInversion, int _maximumCountingMachineLevel, Money _activatePrice, int _maximumCompleteBills, int _casionoTicketReward, int _roomRewardID, int _duration, int _adType, int _subtractMinutes) {
            this._previousUnlockedInversion = _previousUnlockedInversion;
            this._maximumCountingMachineLevel = _maximumCountingMachineLevel;
            this._activatePrice = _activatePrice;
            this._maximumCompleteBills = _maximumCompleteBills;
            this._casionoTicketReward = _casionoTicketReward;
            this._roomRewardID = _roomRewardID;
            this._duration = _duration;
            this._adType = _adType;
            this._subtractMinutes = _subtractMinutes;
        }

        public int PreviousUnlockedInversion {
            get {
                return this._previousUnlockedInversion;
            }
            set {
                this._previousUnlockedInversion = value;
            }
        }

        public int MaximumCountingMachineLevel {
            get {
                return this._maximumCountingMachineLevel;
            }
            set {
                this._maximumCountingMachineLevel = value;
            }
        }

        /// <summary>
        /// The setter replaces the stored Money without checking it.
        /// </summary>
        public Money ActivatePrice {
            get {
                return this._activatePrice;
            }
            set {
                this._activatePrice = value;
            }
        }

        public int MaximumCompleteBills {
            get {
                return this._maximumCompleteBills;
            }
            set {
                this._maximumCompleteBills = value;
            }
        }

        public int CasionoTicketReward {
            get {
                return this._casionoTicketReward;
            }
            set {
                this._casionoTicketReward = value;
            }
        }

        public int RoomRewardID {
            get {
                return this._roomRewardID;
            }
            set {
                this._roomRewardID = value;
            }
        }

        /// <summary>
        /// No unit is attached here; the value is stored exactly as passed.
        /// </summary>
        public int Duration {
            get {
                return this._duration;
            }
            set {
                this._duration = value;
            }
        }

        /// <summary>
        /// Plain int with no range check; any value is accepted.
        /// </summary>
        public int AdType {
            get {
                return this._adType;
            }
            set {
                this._adType = value;
            }
        }

        /// <summary>
        /// Stored as passed; nothing in this class applies it to a time.
        /// </summary>
        public int SubtractMinutes {
            get {
                return this._subtractMinutes;
            }
            set {
                this._subtractMinutes = value;
            }
        }
    }
}
