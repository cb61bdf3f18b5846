/*
 * Creates a hidden host object carrying this component the first time pInstance is read. Unlike
 * the I2 version, this object is not marked DontDestroyOnLoad.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

namespace I2.Loc
{
	public class CoroutineManager : MonoBehaviour
	{
		private static CoroutineManager mInstance;

		public static CoroutineManager pInstance
		{
			get
			{
				if (mInstance == null)
				{
					var go = new GameObject ("GoogleTranslation");
					go.hideFlags |= HideFlags.HideAndDontSave;
					mInstance = go.AddComponent<CoroutineManager> ();
				}

				return mInstance;
			}
		}
	}
}
