// Stands in for the phone's local notifications: scheduled and cancelled by id, kept and printed.
using System;
using System.Collections.Generic;

public class LocalNotification
{
	public int id;
	public DateTime fireTime;
	public string title;
	public string text;

	public static List<LocalNotification> pending = new List<LocalNotification>();

	public static void Schedule(int id, long delaySeconds, string title, string text)
	{
		pending.Add(new LocalNotification { id = id, fireTime = DateTime.Now.AddSeconds(delaySeconds), title = title, text = text });
		Console.WriteLine("[notifications] scheduled " + id + " at " + pending[pending.Count - 1].fireTime + ": " + title + " / " + text);
	}

	public static void Cancel(int id)
	{
		if (pending.RemoveAll(n => n.id == id) > 0)
			Console.WriteLine("[notifications] cancelled " + id);
	}
}
