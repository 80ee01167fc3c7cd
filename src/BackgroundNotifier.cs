/// <summary>
/// Passes the native side's app-state changes on to whatever registered for them.
/// </summary>
public static class BackgroundNotifier
{
	public static event BackgroundDelegate BecameActive;
	public static event BackgroundDelegate EnteredBackground;

	public static void DidBecomeActive()
	{
		BackgroundDelegate d = BecameActive;
		if (d != null)
			d();
	}

	public static void DidEnterBackground()
	{
		BackgroundDelegate d = EnteredBackground;
		if (d != null)
			d();
	}
}
