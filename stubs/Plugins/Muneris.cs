// Stand-in for the Muneris SDK: analytics events and actions are printed, and there is no ad
// network, so a takeover is loaded at once, shown if the listener agrees, and dismissed.
using System;

public static class Muneris
{
	public interface TakeoverListener
	{
		void DidFailedToLoadTakeover();

		void DidFinishedLoadingTakeover();

		void OnDismissTakeover();

		bool ShouldShowTakeover();
	}

	public static void LogEvent(string eventName)
	{
		Console.WriteLine("[analytics] " + eventName);
	}

	public static void CompleteAction(string action)
	{
		Console.WriteLine("[analytics] action " + action);
	}

	public static void LoadTakeover(string zone, TakeoverListener listener)
	{
		listener.DidFinishedLoadingTakeover();
		if (listener.ShouldShowTakeover())
		{
			Console.WriteLine("[ads] takeover " + zone);
			listener.OnDismissTakeover();
		}
	}
}
