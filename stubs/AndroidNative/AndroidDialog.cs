// Stands in for Stan's Assets Android Native AndroidDialog: a native yes/no dialog. There is no screen, so a dialog is
// reported on standard error and stays open until someone answers it through AndroidDialog.Answer (the host or a test,
// as the player pressing a button would); nobody answering leaves it open, as an unanswered dialog would be.
using System;
using System.Collections.Generic;

public class AndroidDialog
{
	public event Action<AndroidDialogResult> ActionComplete = delegate {};

	public string Title, Message, Yes, No;

	// Dialogs shown and not yet answered; the last one is on top.
	public static readonly List<AndroidDialog> Open = new List<AndroidDialog>();

	public static AndroidDialog Create(string title, string message, string yes, string no)
	{
		AndroidDialog dialog = new AndroidDialog { Title = title, Message = message, Yes = yes, No = no };
		Open.Add(dialog);
		Console.Error.WriteLine("[AndroidNative] dialog shown: \"" + title + "\" \"" + message + "\" [" + yes + "] [" + no + "]");
		return dialog;
	}

	// The player answers the dialog on top; false when no dialog is open.
	public static bool Answer(AndroidDialogResult result)
	{
		if (Open.Count == 0)
		{
			Console.Error.WriteLine("[AndroidNative] no dialog open to answer " + result);
			return false;
		}
		AndroidDialog dialog = Open[Open.Count - 1];
		Open.RemoveAt(Open.Count - 1);
		Console.Error.WriteLine("[AndroidNative] dialog \"" + dialog.Title + "\" answered " + result);
		dialog.ActionComplete(result);
		return true;
	}
}
