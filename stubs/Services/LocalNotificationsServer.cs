// Stands in for the game's local-notification service (the device's notification scheduler). Scheduled reminders are
// kept in Scheduled until cancelled, and every request is reported on standard error. SetLocalNotifications replaces
// the schedule with one reminder due in 24 hours (when DailyReward has a new reward), in the current language, unless
// the player turned notifications off.
using System;
using System.Collections.Generic;

public class LocalNotificationsServer
{
	public class Notification
	{
		public int Id;
		public DateTime FireDate;
		public string Language;
	}

	private static LocalNotificationsServer _instance;

	public static LocalNotificationsServer SINGLETON
	{
		get
		{
			if (_instance == null)
			{
				_instance = new LocalNotificationsServer();
			}
			return _instance;
		}
	}

	public const double REMINDER_HOURS = 24;

	public readonly List<Notification> Scheduled = new List<Notification>();

	private int _nextId = 1;

	public void SetLocalNotifications()
	{
		Scheduled.Clear();
		if (ProfileServer.SINGLETON != null && !ProfileServer.SINGLETON.GameProgressInfo.NotificationsOn)
		{
			Console.Error.WriteLine("[Notifications] notifications are off: nothing scheduled");
			return;
		}
		Notification reminder = new Notification { Id = _nextId++, FireDate = DateTime.Now.AddHours(REMINDER_HOURS), Language = I2.Loc.LocalizationManager.CurrentLanguage };
		Scheduled.Add(reminder);
		Console.Error.WriteLine("[Notifications] scheduled reminder " + reminder.Id + " for " + reminder.FireDate.ToString("yyyy-MM-dd HH:mm") + " in " + reminder.Language);
	}

	public void CancelAllScheduledLocalNotifications()
	{
		Console.Error.WriteLine("[Notifications] cancelled " + Scheduled.Count + " scheduled");
		Scheduled.Clear();
	}

	// Scheduled reminders are made again (so in the current language); none are added if none were scheduled.
	public void ResetAllNotifications()
	{
		Console.Error.WriteLine("[Notifications] reset " + Scheduled.Count + " scheduled");
		if (Scheduled.Count > 0)
		{
			SetLocalNotifications();
		}
	}
}
