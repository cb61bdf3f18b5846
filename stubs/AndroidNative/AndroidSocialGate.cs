// Stands in for Stan's Assets Android Native AndroidSocialGate: opens the device's mail composer. There is no mail app,
// so each request is kept in SentMails and reported on standard error.
using System;
using System.Collections.Generic;

public static class AndroidSocialGate
{
	public class Mail { public string Message, Subject, Recipients; }

	public static readonly List<Mail> SentMails = new List<Mail>();

	// The fifth argument is an image to attach (a Texture2D in the plug-in); callers pass null.
	public static void SendMail(string caption, string message, string subject, string recipients, UnityEngine.Object attachment = null)
	{
		SentMails.Add(new Mail { Message = message, Subject = subject, Recipients = recipients });
		Console.Error.WriteLine("[AndroidNative] mail composer: to \"" + recipients + "\" subject \"" + subject + "\"");
	}
}
