/*
 * Holds one reward option: which power-up it triggers, its modifier value, duration, inverse odds,
 * the localization term for its description, and flags that are passed on when it is used. The
 * short constructor leaves Multiplier and both ad-type fields at 0, and only the long constructor
 * sets them. SpriteName is computed on each read from the shared sprite table.
 */
namespace InterfaceV2
{
	public class Reward
	{
		//Class constructors
		public Reward(	Constants.GameplayInfo.PowerUpTypes powerUpType,
						float modifierValue,
						float duration,
						float inverseOdds,
						string effectDescriptionTerm,
						bool cancelBonus,
						bool countForTask,
						bool avatarComment)
		{
			//Fill basic fields
			this.PowerUpType = powerUpType;
			this.ModifierValue = modifierValue;
			this.Duration = duration;
			this.InverseOdds = inverseOdds;
			this.EffectDescriptionTerm = effectDescriptionTerm;
			this.CancelBonus = cancelBonus;
			this.CountForTask = countForTask;
			this.AvatarComment = avatarComment;
		}

		/// <summary>
		/// Fills the same fields as the short constructor, then the multiplier and the two ad
		/// types.
		/// </summary>
		public Reward(	Constants.GameplayInfo.PowerUpTypes powerUpType,
						float modifierValue,
						float duration,
						float inverseOdds,
						string effectDescriptionTerm,
						bool cancelBonus,
						bool countForTask,
						bool avatarComment,
						int multiplier,
						Constants.GameplayInfo.AdTypes unlockAdType,
						Constants.GameplayInfo.AdTypes multiplyAdType)
		{
			//Fill basic fields
			this.PowerUpType = powerUpType;
			this.ModifierValue = modifierValue;
			this.Duration = duration;
			this.InverseOdds = inverseOdds;
			this.EffectDescriptionTerm = effectDescriptionTerm;
			this.CancelBonus = cancelBonus;
			this.CountForTask = countForTask;
			this.AvatarComment = avatarComment;

			//Fill special fields
			this.Multiplier = multiplier;
			// Ad types are stored as their enum integer values, so cast them back to AdTypes to
			// read them as enums.
			this.UnlockAdType = (int)unlockAdType;
			this.MultiplyAdType = (int)multiplyAdType;
		}

		//Public fields
		public Constants.GameplayInfo.PowerUpTypes PowerUpType;
		public float ModifierValue;
		public float Duration;
		public float InverseOdds;
		public string EffectDescriptionTerm;
		public bool CancelBonus;
		public bool CountForTask;
		public bool AvatarComment;
		public int Multiplier;
		public int UnlockAdType;
		public int MultiplyAdType;
		/// <summary>
		/// Indexes PowerUpSprites by the enum's integer value, so the table must follow the enum's
		/// order; a value past its end throws.
		/// </summary>
		public string SpriteName { get { return Constants.GameplayInfo.PowerUpSprites[(int)this.PowerUpType]; } }
	}
}
