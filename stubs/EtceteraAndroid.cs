// Stand-in for the Prime31 EtceteraAndroid plugin (EtceteraAndroid, EtceteraAndroidManager): the
// device's native dialogs. Each call prints one line to standard output. An alert stays open until
// the host answers it with one of its button captions (AnswerAlert) or cancels it (CancelAlert); the
// event then arrives on the next frame.
using System;
using UnityEngine;

public static class EtceteraAndroidManager
{
	public static event Action<string> alertButtonClickedEvent;
	public static event Action alertCancelledEvent;

	/// <summary>A new start of the app: the last run's subscribers are gone.</summary>
	internal static void Reset()
	{
		alertButtonClickedEvent = null; alertCancelledEvent = null;
		EtceteraAndroid.open_alert_title = null; EtceteraAndroid.open_alert_buttons = null;
	}

	internal static void ButtonClicked(string caption) { if (alertButtonClickedEvent != null) alertButtonClickedEvent(caption); }
	internal static void Cancelled() { if (alertCancelledEvent != null) alertCancelledEvent(); }
}

public static class EtceteraAndroid
{
	/// <summary>The alert on screen and not yet answered (title and button captions), or null.</summary>
	public static string open_alert_title = null;
	public static string[] open_alert_buttons = null;

	public static bool isAlertOpen { get { return open_alert_buttons != null; } }

	public static void showAlert(string title, string message, string positiveButton)
	{
		ShowAlert(title, message, new string[] { positiveButton });
	}

	public static void showAlert(string title, string message, string positiveButton, string negativeButton)
	{
		ShowAlert(title, message, new string[] { positiveButton, negativeButton });
	}

	private static void ShowAlert(string title, string message, string[] buttons)
	{
		open_alert_title = title;
		open_alert_buttons = buttons;
		Print("alert: " + title + " | " + message + " | " + string.Join(", ", buttons));
	}

	/// <summary>The host presses a button of the open alert. False if no alert is open or it has no
	/// such button.</summary>
	public static bool AnswerAlert(string caption)
	{
		if (!isAlertOpen || Array.IndexOf(open_alert_buttons, caption) < 0)
			return false;
		open_alert_title = null;
		open_alert_buttons = null;
		FrameDriver.Later(() => EtceteraAndroidManager.ButtonClicked(caption));
		return true;
	}

	/// <summary>The host dismisses the open alert (back key). False if no alert is open.</summary>
	public static bool CancelAlert()
	{
		if (!isAlertOpen)
			return false;
		open_alert_title = null;
		open_alert_buttons = null;
		FrameDriver.Later(EtceteraAndroidManager.Cancelled);
		return true;
	}

	public static void showToast(string text, bool useShortDuration) { Print("toast: " + text); }
	public static void showProgressDialog(string title, string message) { Print("progress: " + title + " | " + message); }
	public static void hideProgressDialog() { Print("progress hidden"); }

	public static void askForReviewNow(string title, string message, bool isAmazonAppStore = false)
	{
		Print("review: " + title + " | " + message);
	}

	private static void Print(string line) { Console.WriteLine("[EtceteraAndroid] " + line.Replace("\r", "").Replace("\n", " ")); }
}
