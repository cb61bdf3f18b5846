/*
 * Tab button that passes its configured category to AvatarPanel.SetCurrentPanel.
 */
using UnityEngine;

namespace InterfaceV2
{
	public class AvatarPanelButton : MonoBehaviour
	{
		public AvatarPanel AvatarPanel;

		public AvatarPanel.AvatarPanels panel;

		public void SetAvatarPanel()
		{
			AvatarPanel.SetCurrentPanel(panel);
		}
	}
}
