/*
 * Wraps a native Android yes/no dialog. Create subscribes the new Dialog to the native dialog's
 * completion event, and OnDialogComplete turns the YES result into true for OnComplete.
 */
using UnityEngine;

namespace AlleTro
{
	public class Dialog
	{
		/// <summary>
		/// Starts as an empty delegate, so it can be invoked with no subscribers.
		/// </summary>
		public System.Action<bool> OnComplete = delegate(bool accepted) {};
		
		#region Creation
		
		public static Dialog Create(string title, string message, string yes, string no) {
			Dialog dialog = new Dialog();
		    AndroidDialog dialog_instance = AndroidDialog.Create(title, message, yes, no);
		
		    dialog_instance.ActionComplete += dialog.OnDialogComplete;

		    return dialog;
		}
		
		public void OnDialogComplete(AndroidDialogResult result) {
		    if(result == AndroidDialogResult.YES) {
		        OnComplete(true);
			} else {
				OnComplete(false);
			}
		}
		
		#endregion
	}
}
