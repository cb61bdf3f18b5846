/*
 * Refreshes the slots menu previews. Each UpdateValues call picks a random premium and a random
 * standard casino reward sprite and sizes each to a fixed height while keeping its aspect ratio.
 * Awake and Update do nothing.
 */
using Constants;
using UnityEngine;

namespace InterfaceV2
{
    public class SlotsPanel : MenuPanel
    {
	    #region PUBLIC ATTRIBUTES

	    public int CustomY;
        public UISprite PremiumSprite;
        public UISprite StandardSprite;
        public SlotsTabFull SlotsTabFull;
	    #endregion


	    #region MONOBEHAVIOUR METHODS

        void Awake()
        {
		}

        void Update()
        {
        }

        public override void UpdateValues()
        {
            // The integer Random.Range excludes its maximum, so any index from 0 to Count-1 can be
            // picked; an empty list throws.
            PremiumSprite.spriteName = GameValues.RewardsInfo.CasinoPremium[UnityEngine.Random.Range(0, GameValues.RewardsInfo.CasinoPremium.Count)].SpriteName;
            // Aspect is freed so MakePixelPerfect gives the sprite its native size, then locked to
            // height so setting the height to 220 scales the width in proportion.
            PremiumSprite.keepAspectRatio = UIWidget.AspectRatioSource.Free;
            PremiumSprite.MakePixelPerfect();
            PremiumSprite.keepAspectRatio = UIWidget.AspectRatioSource.BasedOnHeight;
            PremiumSprite.height = 220;
            StandardSprite.spriteName = GameValues.RewardsInfo.CasinoStandard[UnityEngine.Random.Range(0, GameValues.RewardsInfo.CasinoStandard.Count)].SpriteName;
            StandardSprite.keepAspectRatio = UIWidget.AspectRatioSource.Free;
            StandardSprite.MakePixelPerfect();
            StandardSprite.keepAspectRatio = UIWidget.AspectRatioSource.BasedOnHeight;
            StandardSprite.height = 220;
        }

        #endregion
    }
}
