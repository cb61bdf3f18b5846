// Stands in for Stan's Assets Android Native AndroidMessage: a native message box with one button. It is reported on
// standard error and stays open until someone presses its button through AndroidMessage.Answer (host or test).
using System;
using System.Collections.Generic;

public class AndroidMessage
{
	public event Action OnComplete = delegate {};

	public string Title, Message, Ok;

	// Messages shown and not yet closed; the last one is on top.
	public static readonly List<AndroidMessage> Open = new List<AndroidMessage>();

	public static AndroidMessage Create(string title, string message, string ok)
	{
		AndroidMessage box = new AndroidMessage { Title = title, Message = message, Ok = ok };
		Open.Add(box);
		Console.Error.WriteLine("[AndroidNative] message shown: \"" + title + "\" \"" + message + "\" [" + ok + "]");
		return box;
	}

	// The player presses the button of the message on top; false when no message is open.
	public static bool Answer()
	{
		if (Open.Count == 0)
		{
			Console.Error.WriteLine("[AndroidNative] no message open to close");
			return false;
		}
		AndroidMessage box = Open[Open.Count - 1];
		Open.RemoveAt(Open.Count - 1);
		Console.Error.WriteLine("[AndroidNative] message \"" + box.Title + "\" closed");
		box.OnComplete();
		return true;
	}
}
