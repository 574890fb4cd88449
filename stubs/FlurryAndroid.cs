// Stand-in for the Prime31 FlurryAndroid plugin (Flurry analytics): nothing is sent; each call prints
// one line to standard output with the event and its parameters.
using System;
using System.Collections.Generic;

public static class FlurryAndroid
{
	public static void onStartSession(string apiKey, bool initializeAds, bool initializeWalletModule, bool enableTestAds)
	{
		Print("session started");
	}

	public static void setLogEnabled(bool enable) { Print("log enabled: " + enable); }

	public static void logEvent(string eventName) { Print("event: " + eventName); }

	public static void logEvent(string eventName, Dictionary<string, string> parameters)
	{
		List<string> pairs = new List<string>();
		foreach (KeyValuePair<string, string> p in parameters)
			pairs.Add(p.Key + "=" + p.Value);
		Print("event: " + eventName + " {" + string.Join(", ", pairs) + "}");
	}

	private static void Print(string line) { Console.WriteLine("[FlurryAndroid] " + line); }
}
