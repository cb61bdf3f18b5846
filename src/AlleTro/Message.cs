/*
 * Wraps a native Android message box with a single "Ok" button and forwards its completion to
 * OnComplete. OnComplete starts as an empty delegate, so invoking it needs no subscriber.
 */
using UnityEngine;

namespace AlleTro
{
	public class Message
	{
		public System.Action OnComplete = delegate() {};
		
		#region Creation
		
		public static Message Create(string title, string content) {
			Message message = new Message();
			
		    AndroidMessage dialog_instance = AndroidMessage.Create(title, content, "Ok");
		
		    dialog_instance.OnComplete += message.OnMessageComplete;
			
		    return message;
		}
		
		public void OnMessageComplete() {
		    OnComplete();
		}
		
		#endregion
	}
}
