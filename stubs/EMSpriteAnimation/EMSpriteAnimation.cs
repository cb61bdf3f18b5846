// Stands in for the EMSpriteAnimation plug-in component: plays a sprite animation of frameCount frames at framesPerSecond
// while it is enabled. It starts when enabled (and on Play), Stop rewinds it. A looping animation starts over at its end; a
// one-shot one stops there and sends its finished message (an animation event, "OnAnimationFinished" by default) to the
// scripts on its own object, as DronBoxHoldAnimation awaits.
using System.Reflection;
using UnityEngine;

public class EMSpriteAnimation : MonoBehaviour
{
	public int frameCount = 8;
	public float framesPerSecond = 8f;
	public bool loop;
	public string finishedMessage = "OnAnimationFinished";

	private bool _playing;
	private float _time;

	void OnEnable()
	{
		Play();
	}

	public void Play()
	{
		_time = 0f;
		_playing = true;
	}

	public void Stop()
	{
		_time = 0f;
		_playing = false;
	}

	void Update()
	{
		if (!_playing)
		{
			return;
		}
		_time += Time.deltaTime;
		float duration = frameCount / framesPerSecond;
		if (_time < duration)
		{
			return;
		}
		if (loop)
		{
			_time %= duration;
			return;
		}
		_playing = false;
		foreach (MonoBehaviour script in GetComponents<MonoBehaviour>())
		{
			MethodInfo method = script.GetType().GetMethod(finishedMessage, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, System.Type.EmptyTypes, null);
			if (method != null)
			{
				method.Invoke(script, null);
			}
		}
	}
}
