public static class NotificationSystem {

	private const int INVITE_NOTIFICATION_ID = 1;

	/// <summary>
	/// Moves the invite notification invite-notification-delay seconds ahead of now.
	/// </summary>
	public static void ReschedulePermanentInvite () {
		LocalNotification.Cancel(INVITE_NOTIFICATION_ID);
		LocalNotification.Schedule(INVITE_NOTIFICATION_ID, Game.GetIntValue("invite-notification-delay"), Lang.get("notification-invite-title"), Lang.get("notification-invite-text"));
	}
}
