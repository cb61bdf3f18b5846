/*
 * Shows the male or female icon matching AvatarController.CurrentGender; Start checks once, so
 * CheckForGender must be called again after the gender changes.
 */
using Constants;
using UnityEngine;

namespace InterfaceV2
{
	public class AvatarGenderButton : MonoBehaviour
	{
		public GameObject MaleSprite;

		public GameObject FemaleSprite;

		public AvatarController Avatar;

		public UISprite ButtonSprite;

		private void Start()
		{
			CheckForGender();
		}

		public void CheckForGender()
		{
			// Any gender other than Male shows the female icon.
			if (Avatar.CurrentGender == AvatarInfo.AvatarGender.Male)
			{
				MaleSprite.SetActive(true);
				FemaleSprite.SetActive(false);
			}
			else
			{
				MaleSprite.SetActive(false);
				FemaleSprite.SetActive(true);
			}
		}
	}
}
