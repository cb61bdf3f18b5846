// Stands in for the iPhone X safe-area helper: VCropSize is the fraction of the screen height cropped for a notch,
// split between top and bottom by HeyzapBannerAdsManager. This device (Android, no notch) crops nothing.
using UnityEngine;

public class iPhoneXUIFit : MonoBehaviour
{
	public static float VCropSize = 0f;
}
