/*
 * Element button that shows one avatar element sprite with a tint and passes its index to
 * AvatarPanel.SetElement.
 */
using UnityEngine;

namespace InterfaceV2
{
	public class AvatarElementButton : MonoBehaviour
	{
		public int index;

		public UI2DSprite Sprite;

		public AvatarPanel AvatarPanel;

		public void SetSprite(Sprite sprite, Color color)
		{
			Sprite.sprite2D = sprite;
			Sprite.color = color;
			Sprite.MakePixelPerfect();
			// Shrinks the pixel-perfect size to 90% with truncation, e.g. 100x55 becomes 90x49.
			Sprite.height = (int)(Sprite.height * 0.9f);
			Sprite.width = (int)(Sprite.width * 0.9f);
		}

		public void SetColor(Color color)
		{
			Sprite.color = color;
		}

		public void SetAvatarElement()
		{
			AvatarPanel.SetElement(index);
		}
	}
}
