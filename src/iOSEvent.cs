using UnityEngine;

/// <summary>
/// The game's requests to the phone's native side, each a static call of the natives class by
/// name. Answers that come later (the push token) arrive through UnitySendMessage.
/// </summary>
public static class iOSEvent
{
	const string NATIVES = "com.cyletix.kartriderrush.core.natives";

	static void CallNative(string method, params object[] args)
	{
		AndroidJavaClass nativesClass = new AndroidJavaClass(NATIVES);
		nativesClass.CallStatic(method, args);
	}

	/// <summary>Opens a notice or banner page in the phone's web view.</summary>
	public static void ShowNotice(string url)
	{
		CallNative("ShowNotice", url);
	}

	/// <summary>Hides the phone's busy indicator.</summary>
	public static void HideIndicator()
	{
		CallNative("HideIndicator");
	}

	/// <summary>Shows a native alert with one message.</summary>
	public static void Alert(string message)
	{
		CallNative("Alert", message);
	}

	/// <summary>Asks the player whether to quit, in the phone's own dialog.</summary>
	public static void ShowExitPopup()
	{
		CallNative("ShowExitPopup");
	}

	/// <summary>
	/// Asks the phone for its push registration id; reservedAlarmKey is the stored push consent
	/// (1 accepted). The phone answers with the id through MenuScene.OnRegistPush.
	/// </summary>
	public static void RequestPushToken(int reservedAlarmKey)
	{
		CallNative("RequestPushToken", reservedAlarmKey);
	}
}
