/*
 * Settings popup that mirrors the music, sound and notification flags from the saved player
 * profile as pairs of on and off sprites, and sends feedback mail. Each toggle asks LevelManager
 * to flip the setting, then redraws its pair from the profile, so the sprites show the stored
 * value rather than a local copy. UpdateValues redraws all three pairs and sets the version label.
 */
using UnityEngine;

namespace InterfaceV2 {
    public class SettingsPanel : MonoBehaviour {
        //Sprites
        public GameObject MusicSpriteOn;
        public GameObject MusicSpriteOff;
        public GameObject SoundSpriteOn;
        public GameObject SoundSpriteOff;
        public GameObject NotifSpriteOn;
        public GameObject NotifSpriteOff;

        public GameObject RestoreButton;

        public UILabel VersionLabel;

        //---------------------------------------------------------------------

        private void Start() {
            // The restore button is hidden at start, and nothing here shows it again.
            RestoreButton.SetActive(false);
        }

        //---------------------------------------------------------------------

        public void UpdateValues() {
            UpdateMusicSprite();
            UpdateSoundSprite();
            UpdateNotifSprite();

            VersionLabel.text = "v2.6.13.00";
        }

        //---------------------------------------------------------------------

        public void ToggleMusic() {
            LevelManager.SINGLETON.ToggleMusic();
            UpdateMusicSprite();
        }

        private void UpdateMusicSprite() {
            // Exactly one sprite of each pair is active at a time, matching the profile flag.
            MusicSpriteOn.SetActive(ProfileServer.SINGLETON.GameProgressInfo.MusicOn);
            MusicSpriteOff.SetActive(!ProfileServer.SINGLETON.GameProgressInfo.MusicOn);
        }

        //---------------------------------------------------------------------

        public void ToggleSound() {
            LevelManager.SINGLETON.ToggleSFX();
            UpdateSoundSprite();
        }

        private void UpdateSoundSprite() {
            SoundSpriteOn.SetActive(ProfileServer.SINGLETON.GameProgressInfo.SfxOn);
            SoundSpriteOff.SetActive(!ProfileServer.SINGLETON.GameProgressInfo.SfxOn);
        }

        //---------------------------------------------------------------------

        public void ToggleNotif() {
            LevelManager.SINGLETON.ToggleNotificaltions();
            UpdateNotifSprite();
        }

        private void UpdateNotifSprite() {
            NotifSpriteOn.SetActive(ProfileServer.SINGLETON.GameProgressInfo.NotificationsOn);
            NotifSpriteOff.SetActive(!ProfileServer.SINGLETON.GameProgressInfo.NotificationsOn);
        }

        //---------------------------------------------------------------------

        public void SendMail() {
            // The mail goes to the support address for the build's account, with an empty body and
            // a fixed subject.
            string mail = ChooseEmail();
            string subject = "Burger Clicker 2.6.13 Feedback";

            AndroidSocialGate.SendMail(string.Empty, string.Empty, subject, mail, null);
        }

        /// <summary>
        /// Checks the build's account against four known accounts in turn; any other account
        /// returns an empty address.
        /// </summary>
        private string ChooseEmail() {
            if (GameInfo.BasicInfo.account == GameInfo.BasicInfo.Account.AlleTro) {
                return "help@publisher-a.example";
            }

            if (GameInfo.BasicInfo.account == GameInfo.BasicInfo.Account.Wellanor) {
                return "contact@publisher-b.example";
            }

            if (GameInfo.BasicInfo.account == GameInfo.BasicInfo.Account.Dradarel) {
                return "contact@publisher-c.example";
            }

            if (GameInfo.BasicInfo.account == GameInfo.BasicInfo.Account.JalviTra) {
                return "contact@publisher-d.example";
            }

            return string.Empty;
        }
    }
}
