/*
 * Runs coroutines for code that has no MonoBehaviour of its own. The first call to Start creates a
 * hidden host object, kept across scene loads while playing, and later calls reuse it.
 */
using System.Collections;
using UnityEngine;

using Object = UnityEngine.Object;


namespace I2
{
	public class CoroutineManager : MonoBehaviour
	{
		private static CoroutineManager mInstance;

		public static Coroutine Start( IEnumerator coroutine )
		{
			if (mInstance== null)
			{
				var go = new GameObject("_Coroutiner");
				go.hideFlags |= HideFlags.HideAndDontSave;
				mInstance = go.AddComponent<CoroutineManager>();
				if (Application.isPlaying)
					Object.DontDestroyOnLoad(go);
			}

			return mInstance.StartCoroutine( coroutine );
		}
	}
}
