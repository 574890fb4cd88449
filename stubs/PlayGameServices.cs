// Stand-in for the Prime31 Google Play Game Services plugin (PlayGameServices, GPGManager,
// GPGAchievementMetadata, GPGPlayerInfo). There is no account on this machine: authenticate fails
// and isSignedIn is false. Only a test's own call (PlayGameServices.TestSignIn) signs in; while signed
// in, each player's cloud state data, achievements and scores are kept in memory. Callbacks arrive on
// a later frame.
using System;
using System.Collections.Generic;
using UnityEngine;

public class GPGAchievementMetadata
{
	public string achievementId;
	/// <summary>As in Google Play: 0 unlocked, 1 revealed.</summary>
	public int state;
}

public class GPGPlayerInfo
{
	public string playerId;
	public string name;

	public override string ToString() { return "<GPGPlayerInfo> playerId: " + playerId + ", name: " + name; }
}

public static class GPGManager
{
	public static event Action<string> authenticationSucceededEvent;
	public static event Action<string> authenticationFailedEvent;
	public static event Action<int, string> loadCloudDataForKeySucceededEvent;
	public static event Action<string> loadCloudDataForKeyFailedEvent;
#pragma warning disable 0067, 0414 // subscribed by the game, never raised here
	public static event Action<int, string> updateCloudDataForKeySucceededEvent;
	public static event Action<string> updateCloudDataForKeyFailedEvent;
	public static event Action<string> clearCloudDataForKeySucceededEvent;
	public static event Action<string> clearCloudDataForKeyFailedEvent;
	public static event Action<string> deleteCloudDataForKeySucceededEvent;
	public static event Action<string> deleteCloudDataForKeyFailedEvent;
#pragma warning restore 0067, 0414

	/// <summary>A new start of the app: the last run's subscribers are gone.</summary>
	internal static void Reset()
	{
		authenticationSucceededEvent = null; authenticationFailedEvent = null; loadCloudDataForKeySucceededEvent = null; loadCloudDataForKeyFailedEvent = null;
		updateCloudDataForKeySucceededEvent = null; updateCloudDataForKeyFailedEvent = null; clearCloudDataForKeySucceededEvent = null;
		clearCloudDataForKeyFailedEvent = null; deleteCloudDataForKeySucceededEvent = null; deleteCloudDataForKeyFailedEvent = null;
	}

	internal static void AuthSucceeded(string id) { if (authenticationSucceededEvent != null) authenticationSucceededEvent(id); }
	internal static void AuthFailed(string error) { if (authenticationFailedEvent != null) authenticationFailedEvent(error); }
	internal static void LoadSucceeded(int key, string data) { if (loadCloudDataForKeySucceededEvent != null) loadCloudDataForKeySucceededEvent(key, data); }
	internal static void LoadFailed(string error) { if (loadCloudDataForKeyFailedEvent != null) loadCloudDataForKeyFailedEvent(error); }
}

public static class PlayGameServices
{
	private class Account
	{
		public Dictionary<int, string> state_data = new Dictionary<int, string>();
		public Dictionary<string, GPGAchievementMetadata> achievements = new Dictionary<string, GPGAchievementMetadata>();
		public Dictionary<string, long> scores = new Dictionary<string, long>();
	}

	private static Dictionary<string, Account> accounts = new Dictionary<string, Account>();
	private static string player_id = null;

	private static Account Current { get { return accounts[player_id]; } }

	public static void init(string clientId, bool requestAppStateScope, bool fetchMetadataAfterAuthentication = true, bool pauseUnityWhileShowingFullScreenViews = true) { }

	public static bool isSignedIn() { return player_id != null; }

	public static void authenticate()
	{
		string id = player_id;
		if (id != null)
			FrameDriver.Later(() => GPGManager.AuthSucceeded(id));
		else
			FrameDriver.Later(() => GPGManager.AuthFailed("no Google account on this device"));
	}

	public static void signOut() { player_id = null; }

	public static GPGPlayerInfo getLocalPlayerInfo()
	{
		if (player_id == null)
			return null;
		GPGPlayerInfo info = new GPGPlayerInfo();
		info.playerId = player_id;
		info.name = player_id;
		return info;
	}

	public static void showAchievements() { Console.WriteLine("[PlayGameServices] achievements shown"); }
	public static void showLeaderboards() { Console.WriteLine("[PlayGameServices] leaderboards shown"); }

	public static void unlockAchievement(string achievementId, bool showsCompletionNotification)
	{
		if (player_id != null)
			Achievement(achievementId).state = 0;
	}

	// Steps are not counted: an incremented achievement is listed as revealed until it is unlocked.
	public static void incrementAchievement(string achievementId, int numSteps)
	{
		if (player_id != null)
			Achievement(achievementId);
	}

	public static List<GPGAchievementMetadata> getAllAchievementMetadata()
	{
		return player_id == null ? new List<GPGAchievementMetadata>() : new List<GPGAchievementMetadata>(Current.achievements.Values);
	}

	public static void submitScore(string leaderboardId, long score)
	{
		long best;
		if (player_id != null && (!Current.scores.TryGetValue(leaderboardId, out best) || score > best))
			Current.scores[leaderboardId] = score;
	}

	public static void setStateData(string data, int key)
	{
		if (player_id != null)
			Current.state_data[key] = data;
	}

	public static string stateDataForKey(int key)
	{
		string data;
		return player_id != null && Current.state_data.TryGetValue(key, out data) ? data : "";
	}

	public static void loadCloudDataForKey(int key, bool useRemoteDataForConflictResolution)
	{
		string data;
		if (player_id == null)
			FrameDriver.Later(() => GPGManager.LoadFailed("not signed in"));
		else if (Current.state_data.TryGetValue(key, out data))
			FrameDriver.Later(() => GPGManager.LoadSucceeded(key, data));
		else
			FrameDriver.Later(() => GPGManager.LoadFailed("STATUS_STATE_KEY_NOT_FOUND (2002): no state data for key " + key));
	}

	private static GPGAchievementMetadata Achievement(string id)
	{
		GPGAchievementMetadata a;
		if (!Current.achievements.TryGetValue(id, out a))
		{
			a = new GPGAchievementMetadata();
			a.achievementId = id;
			a.state = 1;
			Current.achievements[id] = a;
		}
		return a;
	}

	/// <summary>TEST ONLY: signs in as playerId (its cloud data, achievements and scores are kept
	/// for the run) and raises authenticationSucceededEvent on the next frame. The given
	/// achievementIds are listed by getAllAchievementMetadata as revealed (not unlocked) until
	/// unlocked. Nothing in the game or the example may call this.</summary>
	public static void TestSignIn(string playerId, params string[] achievementIds)
	{
		player_id = playerId;
		if (!accounts.ContainsKey(playerId))
			accounts[playerId] = new Account();
		foreach (string id in achievementIds)
			Achievement(id);
		FrameDriver.Later(() => GPGManager.AuthSucceeded(playerId));
	}
}
