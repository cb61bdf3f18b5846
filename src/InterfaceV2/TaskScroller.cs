using UnityEngine;

namespace InterfaceV2
{
	/// <summary>
	/// The task banner of the HUD: the current task with its progress, or a tutorial text.
	/// </summary>
	public class TaskScroller : MonoBehaviour
	{
		public UILabel Label;

		public void UpdateTag()
		{
			string progress = TasksPanel.GetTaskProgress();
			Label.text = TasksPanel.GetTaskDescription() + (progress.Length > 0 ? " (" + progress + ")" : string.Empty);
		}

		public void SetCustomTask(string text)
		{
			Label.text = text;
		}

		public void SetOn(bool on)
		{
			gameObject.SetActive(on);
		}
	}
}
