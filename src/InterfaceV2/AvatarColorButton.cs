/*
 * Colour swatch button: shows a colour and passes its ColorIndex to AvatarPanel.SetElementColor.
 */
using UnityEngine;

namespace InterfaceV2
{
	public class AvatarColorButton : MonoBehaviour
	{
		public AvatarPanel AvatarPanel;

		public int ColorIndex;

		public UISprite Sprite;

		public void SetSpriteColor(Color color)
		{
			Sprite.color = color;
		}

		public void SetColor()
		{
			AvatarPanel.SetElementColor(ColorIndex);
		}
	}
}
