using UnityEngine;
using System.Collections;

// Activates a tween. The element closes the panel when "TimeToFade" seconds passs.
public class TweenerTimer : MonoBehaviour
{
    public float TimeToFade;
    private WindowTweener _tweener;

    private void Awake()
    {
        _tweener = GetComponent<WindowTweener>();
    }

    public void StartFade()
    {
        // Opens immediately and closes after TimeToFade seconds; a second call starts another
        // independent timer.
        _tweener.OpenPanel();

        StartCoroutine(TimeToFadeCoroutine());
    }

    private IEnumerator TimeToFadeCoroutine()
    {
        yield return new WaitForSeconds(TimeToFade);

        // Coroutines stop when this object is disabled, leaving the panel open.
        _tweener.ClosePanel();
    }

    private void OnDestroy()
    {
        _tweener = null;
    }
}
