/*
 * WindowTweener that plays its configured sound on every OpenPanel call, even when the window was
 * already open.
 */
using Constants;

public class WindowTweenerSFX : WindowTweener
{
	public SoundInfo.AudioIndices type;

	public override void OpenPanel()
	{
		base.OpenPanel();
		FXPlayer.SINGLETON.PlaySound((int)type, false);
	}
}
