/*
 * Shows short-lived scene labels, one notification at a time. Awake turns the inspector array into
 * a dictionary keyed by SceneLabelID, where each value holds the WindowTweener, the UITweener on
 * the same object, and the UILabel. ShowLabel opens the window and hooks a callback on the tween's
 * finish. That callback waits labelDuration, closes the window at double speed, restores the
 * tween's duration, and clears the busy flag. Label text is read and written through GetLabelValue
 * and SetLabelValue.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


namespace InterfaceV2 {

	public class LiveSceneLabelsManager : MonoBehaviour {
		private static LiveSceneLabelsManager _instance = null;

		[System.Serializable]
		public class SceneLabelData {
			public SceneLabelID sceneLabelID;
			public WindowTweener windowTeeneer;
			public UILabel sceneLabel;
		}

		public enum SceneLabelID {
			PIGGYBANK,
		}

		/// <summary>
		/// A private triple that holds the three references for each label.
		/// </summary>
		private class Tuple<T1, T2, T3> {
			public Tuple () {}

			public Tuple (T1 first, T2 second, T3 third) {
				First = first;
				Second = second;
				Third = third;
			}

			public T1 First { get; set; }

			public T2 Second { get; set; }

			public T3 Third { get; set; }
		}

		public float labelDuration;
		public SceneLabelData[] liveSceneLabels;
		private IDictionary<SceneLabelID, Tuple<WindowTweener, UITweener, UILabel>> _liveSceneLabels;
		private bool _isShowingNotification;

		public static LiveSceneLabelsManager SINGLETON {
			get {
				return _instance;
			}
		}

		private void Awake () {
			if (_instance == null) {
				_instance = this;
			} else {
				Destroy (gameObject);
			}

			_liveSceneLabels = new Dictionary<SceneLabelID, Tuple<WindowTweener, UITweener, UILabel>> ();
			for (var i = 0; i < liveSceneLabels.Length; i++) {
				// A repeated sceneLabelID in the array makes Dictionary.Add throw
				// ArgumentException.
				_liveSceneLabels.Add (liveSceneLabels [i].sceneLabelID, new Tuple<WindowTweener, UITweener, UILabel> (liveSceneLabels [i].windowTeeneer, liveSceneLabels [i].windowTeeneer.GetComponent<UITweener> (), liveSceneLabels [i].sceneLabel));
			}
		}

		public void ShowLabel (SceneLabelID sceneLabelID) {
			// While a label is showing, later calls are dropped, not queued.
			if (!_isShowingNotification) {
				_isShowingNotification = true;
				WindowTweener windowTweener = _liveSceneLabels [sceneLabelID].First;
				// NGUI binds the callback by method name and sizes parameters from CloseLabel's
				// signature. Slot 0 gets the ID and slot 1 gets the delegate itself, so CloseLabel
				// can later remove it.
				EventDelegate onPanelCloseCompleted = new EventDelegate (this, "CloseLabel");
				onPanelCloseCompleted.parameters [0].value = sceneLabelID;
				onPanelCloseCompleted.parameters [1].value = onPanelCloseCompleted;
				_liveSceneLabels [sceneLabelID].Second.AddOnFinished (onPanelCloseCompleted);
				if (windowTweener != null) {
					windowTweener.OpenPanel ();
				}
			}
		}

		private void CloseLabel (SceneLabelID sceneLabelID, EventDelegate eventDelegate) {
			StartCoroutine (CloseLabelCoroutine (sceneLabelID, eventDelegate));
		}

		private IEnumerator<WaitForSeconds> CloseLabelCoroutine (SceneLabelID sceneLabelID, EventDelegate eventDelegate) {
			yield return new WaitForSeconds (labelDuration);
			// Halves the tween's duration for the close, so a 0.6 s open closes in 0.3 s. The
			// original value is saved first and restored after waiting the halved time.
			float tweenerDuration = _liveSceneLabels [sceneLabelID].Second.duration;
			_liveSceneLabels [sceneLabelID].Second.duration = _liveSceneLabels [sceneLabelID].Second.duration / 2f;
			// Removed before closing, so the close tween's finish does not call CloseLabel again.
			_liveSceneLabels [sceneLabelID].Second.RemoveOnFinished (eventDelegate);
			_liveSceneLabels [sceneLabelID].First.ClosePanel ();
			yield return new WaitForSeconds (_liveSceneLabels [sceneLabelID].Second.duration);
			_liveSceneLabels [sceneLabelID].Second.duration = tweenerDuration;
			// Cleared only after the close tween's time has passed, so no new label can open over
			// a closing one.
			_isShowingNotification = false;
		}

		// Setters and Getters

		public string GetLabelValue (SceneLabelID sceneLabelID) {
			return _liveSceneLabels [sceneLabelID].Third.text;
		}

		public void SetLabelValue (SceneLabelID sceneLabelID, string text) {
			_liveSceneLabels [sceneLabelID].Third.text = text;
		}

		public bool IsShowingNotification () {
			return _isShowingNotification;
		}
	}
}
