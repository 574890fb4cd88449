/*
 * Keeps a save in Google Play Games cloud slot 0 in step with the local PlayerPrefs store, and
 * batches achievement increments until they are sent. The public entry points (Init, SignIn,
 * SaveToCloud, StartSavingToCloud, LoadDataFromCloud) set loadType, raise the WaitingForSync lock
 * and request the cloud data. The load callbacks then switch on loadType to upload, show an alert,
 * or finish and release the lock. An upload writes a "<binary time>;<serialized prefs>" string and
 * then reloads the slot, so its outcome also arrives through the load callbacks. Alert handlers
 * are subscribed in pairs, and each removes both before acting.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using PlayerPrefs = PreviewLabs.PlayerPrefs;

public class PlayGameServicesConnect
{
	/// <summary>
	/// Raised after cloud data has replaced the local prefs, so listeners can reread their values.
	/// </summary>
	public static event System.Action reloadStatsEvent;
	/// <summary>
	/// Raised when a sign-in started through SignIn fails.
	/// </summary>
	public static event Action reloadGooglePlay;

    /// <summary>
    /// Gates automatic uploads in SaveToCloud; a manual save ignores it. It is set once the cloud
    /// copy is found empty or matching, an upload completes, or the user picks a side.
    /// </summary>
    public static bool shouldWriteToCloud { get; private set; }
	/// <summary>
	/// Stops later NORMAL or SIGN_IN loads from reopening the conflict dialog. SignIn, a
	/// conflict-free load or choosing cloud data clears it.
	/// </summary>
	public static bool hasShownConflictDialog { get; private set; }
	public static bool isConflictDialogOpen { get; private set; }

	/// <summary>
	/// Lock that lets one cloud request run at a time. Reading it acts as a watchdog: a sync
	/// started at 100 s that is still pending when read at 130.5 s calls PanicStopSyncing, which
	/// clears the lock.
	/// </summary>
	private static bool WaitingForSync
	{
		get
		{
			if(waitingForSync && Time.realtimeSinceStartup > syncTime + 30.0f)
			{
				PanicStopSyncing ();
			}
			return waitingForSync;
		}
		set
		{
			// Each assignment of true restarts the 30-second clock, so the alert handlers that set
			// it again before uploading give the upload a fresh window.
			waitingForSync = value;
			if(value)
				syncTime = Time.realtimeSinceStartup;
		}
	}
	/// <summary>
	/// Pending achievement steps per id, summed until syncIncrementals sends them.
	/// </summary>
	private static Dictionary<string, int> achievementsCache;
	/// <summary>
	/// Marks an authentication started by SignIn, so only that attempt shows the failure toast or
	/// starts a sign-in sync.
	/// </summary>
	private static bool waitingForAuth = false;
	/// <summary>
	/// Backing field; PanicStopSyncing reads it directly because going through the property would
	/// call PanicStopSyncing again.
	/// </summary>
	private static bool waitingForSync = false;

	/// <summary>
	/// realtimeSinceStartup value at the moment the lock was last raised.
	/// </summary>
	private static float syncTime = 0f;
	/// <summary>
	/// Tells the load callbacks which request the next result belongs to.
	/// </summary>
	private static LoadType loadType = LoadType.NORMAL;
	/// <summary>
	/// The *_ALERT values mark a dialog that still holds the lock. FORCE_SAVE_PRELOAD is the load
	/// done before a manual save is confirmed.
	/// </summary>
	private enum LoadType
	{
		NORMAL, //normal file checks
		SIGN_IN, //check files when signing in
		SYNC_START, //btn tapped to start syncing
		SYNC_ALERT,
		SYNC_SAVE,
		FORCE_SAVE_PRELOAD,
		FORCE_SAVE,
		FORCE_SAVE_ALERT,
		FORCE_LOAD,
		FORCE_LOAD_ALERT
	}

	/// <summary>
	/// Full month name, day, year and 12-hour time with an AM/PM designator, used in the dialog
	/// texts.
	/// </summary>
	public const string DATE_FORMAT = "MMMM d, yyyy, h:mm:ss tt";

	/// <summary>
	/// Set by each successful load and reused by the conflict dialog text; MinValue stands for "no
	/// timestamp".
	/// </summary>
	private static DateTime remoteTime;
	private static DateTime localTime;

	/// <summary>
	/// On platforms other than Android it returns before any assignment, so the fields keep their
	/// declared defaults.
	/// </summary>
	static PlayGameServicesConnect()
	{
		if (Application.platform != RuntimePlatform.Android)
			return;

		achievementsCache = new Dictionary<string, int>();
		shouldWriteToCloud = false;
		hasShownConflictDialog = false;
		isConflictDialogOpen = false;
		WaitingForSync = false;
		waitingForAuth = false;
	}

	/// <summary>
	/// Each call adds every handler again, so a second call makes each callback run twice.
	/// </summary>
	public static void Init()
	{
		GPGManager.authenticationFailedEvent += authenticationFailedEvent;
		GPGManager.authenticationSucceededEvent += authenticationSucceededEvent;
		GPGManager.loadCloudDataForKeyFailedEvent += loadCloudDataForKeyFailedEvent;
		GPGManager.loadCloudDataForKeySucceededEvent += loadCloudDataForKeySucceededEvent;
		GPGManager.updateCloudDataForKeyFailedEvent += updateCloudDataForKeyFailedEvent;
		GPGManager.updateCloudDataForKeySucceededEvent += updateCloudDataForKeySucceededEvent;
		GPGManager.clearCloudDataForKeyFailedEvent += clearCloudDataForKeyFailedEvent;
		GPGManager.clearCloudDataForKeySucceededEvent += clearCloudDataForKeySucceededEvent;
		GPGManager.deleteCloudDataForKeyFailedEvent += deleteCloudDataForKeyFailedEvent;
		GPGManager.deleteCloudDataForKeySucceededEvent += deleteCloudDataForKeySucceededEvent;

		loadType = LoadType.NORMAL;

		PlayGameServices.init("YOUR_GPG_APP_ID", true, true, true);

		if (Debug.isDebugBuild)
			Debug.LogWarning("GPG: Started");

		// A user still signed in from before never goes through SignIn, so the startup sync is
		// started here instead.
		if (PlayGameServices.isSignedIn ())
			StartSignInSync ();
	}

	/// Increments an achievement whether or not it's unlocked/revealed (works for standard and incremental achievements). Only positive values are allowed.
	public static void incrementAchievement(string achievementId, int numSteps)
	{
		// Only caches the steps; nothing reaches the service until syncIncrementals runs.
		if (!Application.isEditor && PlayGameServices.isSignedIn())
		{
			// Calls of 2 and then 3 steps for one id leave 5 in the cache, which is later sent as
			// a single increment of 5.
			int steps = achievementsCache.ContainsKey (achievementId) ? achievementsCache [achievementId] : 0;
			achievementsCache [achievementId] = steps + numSteps;
		}
	}

	/// Passes along all data gathered through incrementAchievement that was not sent in the case we are offline.
	public static void syncIncrementals()
	{
		// Nothing is sent from the editor, and while signed out the cache is kept for a later
		// call.
		if (Application.isEditor)
			return;
				
		if ( PlayGameServices.isSignedIn())
		{
			if(Debug.isDebugBuild)
				Debug.Log("Syncing Incremental Achievements with GMS");

			foreach(KeyValuePair<string, int> achievement in achievementsCache)
			{
				// Zero totals are skipped rather than sent.
				if(achievement.Value != 0)
					PlayGameServices.incrementAchievement(achievement.Key, achievement.Value);
			}
			// The cache is replaced after the loop instead of being changed inside it, because a
			// dictionary cannot be modified while it is being enumerated.
			achievementsCache = new Dictionary<string, int>();
		}
	}

	#region AUTHENTICATION

	///To be called on button press (see GooglePlay.cs)
	public static void SignIn()
	{
		// Clearing both flags makes the sign-in sync start from scratch and lets the conflict
		// dialog appear again.
		waitingForAuth = true;
		shouldWriteToCloud = false;
		hasShownConflictDialog = false;
		PlayGameServices.authenticate();
	}

	static void authenticationFailedEvent(string error)
	{
		if(Debug.isDebugBuild)
			Debug.Log("GPG: Auth failed! Error: " + error);

		// Failures of authentication attempts not started by SignIn are only logged.
		if(waitingForAuth)
		{
			EtceteraAndroid.showToast("Login failed. Please try again later.", false);
			reloadGooglePlay();
		}

		waitingForAuth = false;
	}

	static void authenticationSucceededEvent(string uid)
	{
		if(Debug.isDebugBuild)
			Debug.Log("GPG: Auth succeeded! User: " + uid);

		// A successful sign-in starts the startup sync only when SignIn asked for it and no other
		// request holds the lock.
		if (!WaitingForSync && waitingForAuth)
		{
			StartSignInSync ();
		}

		waitingForAuth = false;
	}

	#endregion

	#region LOADING

	public static void StartSignInSync()
	{
		if(Debug.isDebugBuild)
			Debug.Log("GPG: loading data from cloud.");

		// Unlike the other entry points, this does not check the lock first.
		WaitingForSync = true;
		syncTime = Time.realtimeSinceStartup;
		loadType = LoadType.SIGN_IN;
		EtceteraAndroid.showProgressDialog("Syncing Data", "Please wait while data is synced with the cloud...");
		// The result arrives in the load callbacks with loadType SIGN_IN.
		PlayGameServices.loadCloudDataForKey(0, true);
	}

	public static void StopSavingToCloud()
	{
		// While a request is pending, its callback decides the flag, so the call is ignored.
		if (!WaitingForSync)
			shouldWriteToCloud = false;
	}

	public static void StartSavingToCloud()
	{
		// Flow: load with SYNC_START; if the cloud timestamp matches the local one, upload at
		// once, otherwise ask the user before overwriting the cloud.
		if (!WaitingForSync)
		{
			WaitingForSync = true;
			EtceteraAndroid.showProgressDialog("Please Wait", "Fetching most recent cloud data...");
			loadType = LoadType.SYNC_START;
			PlayGameServices.loadCloudDataForKey(0, true);
		}
	}

	///To be called on button press
	public static void LoadDataFromCloud()
	{
		//check remote data without allowing upload, then ask the user to confirm the load
		if (WaitingForSync)
		{
			if(Debug.isDebugBuild)
				Debug.Log("GPG: Can't force load right now; sync already in progress...");
			return;
		}
		// Flow: load with FORCE_LOAD, then confirm through an alert before ForceCloudLoadClicked
		// replaces the local prefs.
		WaitingForSync = true;
		syncTime = Time.realtimeSinceStartup;
		if(Debug.isDebugBuild)
			Debug.Log("GPG: Triggering a force load.");
		EtceteraAndroid.showProgressDialog("Please Wait", "Fetching most recent cloud data...");
		loadType = LoadType.FORCE_LOAD;
		PlayGameServices.loadCloudDataForKey(0, true);
	}
	#endregion
	//load data request. Then call SAVE DATA REQUEST or SAVE DATA if appropriate
	#region SAVING

	///To be called on emergency save (exit, crash, save timer, etc.)
	public static void SaveToCloud(bool manual = false)
	{
		// Every branch that skips the upload still serializes the prefs to disk, so local data is
		// written either way.
		if ( PlayGameServices.isSignedIn())
		{
			if (manual || shouldWriteToCloud)
			{
				if(!Application.isEditor)
				{
					if (WaitingForSync)
					{
						if(Debug.isDebugBuild)
							Debug.Log("GPG: Can't upload right now; sync already in progress...");
						// The local copy is saved even when the upload has to be skipped because
						// of a pending request.
						PlayerPrefs.Serialize();
						return;
					}
					WaitingForSync = true;
					syncTime = Time.realtimeSinceStartup;
					// A manual save loads first and asks for confirmation; an automatic save
					// uploads straight away with loadType NORMAL, and the following load only
					// checks the result.
					if (manual)
					{
						loadType = LoadType.FORCE_SAVE_PRELOAD;
						if(Debug.isDebugBuild)
							Debug.Log("GPG: Triggering a force save.");
						EtceteraAndroid.showProgressDialog("Please Wait", "Fetching the most recent cloud data...");
						PlayGameServices.loadCloudDataForKey(0, true);
					}
					else
					{
						SaveAndUpload(LoadType.NORMAL);
					}
				}
				else	//we should write out to disk if in editor
				{	
					PlayerPrefs.Serialize();
				}
			}
			else	//We should write out to disk if we own the cloud or cant write to cloud
			{	
				PlayerPrefs.Serialize();
			}
		}
		else	//We should write out to disk if not signed in
		{	
			PlayerPrefs.Serialize();
		}
	}

	/// <summary>
	/// Upload step shared by every save path. The completion is seen through the load callback
	/// under the given type, because the update callbacks only log.
	/// </summary>
	private static void SaveAndUpload(LoadType type)
	{
		if(Debug.isDebugBuild)
			Debug.Log("GPG: Saving to the cloud");

		// The local time in DateTime binary form; the casts through ulong and back keep the same
		// 64 bits, so the stored and uploaded numbers are identical.
		ulong binaryTime = (ulong)DateTime.Now.ToBinary();
		if(Debug.isDebugBuild)
			Debug.Log("GPG: Upload Time: " + binaryTime);

		// The key is set before Serialize, so the saved local prefs hold the same timestamp as the
		// prefix on the upload. Later loads compare the two to detect a conflict.
		PlayerPrefs.SetLong("CLOUD_UPLOAD_TIME", (long)binaryTime);
		PlayerPrefs.Serialize();

		// With prefix "123" and prefs "abc", the slot holds "123;abc", and the load callbacks
		// split it at the first ';'.
		string dataToWrite = ((long)binaryTime).ToString ()+ ";" + PlayerPrefs.serializedOutput;
		loadType = type;

		PlayGameServices.setStateData(dataToWrite, 0);
		// Reloading the slot after writing it sends control back to
		// loadCloudDataForKeySucceededEvent or loadCloudDataForKeyFailedEvent with the loadType
		// set above.
		PlayGameServices.loadCloudDataForKey(0, false);
	}

	/// <summary>
	/// Releases the lock when callbacks cannot be expected, closing any progress dialog and telling
	/// the user, as fits the request type.
	/// </summary>
	public static void PanicStopSyncing()
	{
		if (!waitingForSync)
			return;
		if (Debug.isDebugBuild)
			Debug.Log ("GPG: Danger! We can't rely on receiving callbacks while paused.");
		
		// The switch covers these request types: FORCE_SAVE_PRELOAD, FORCE_LOAD, SYNC_SAVE,
		// FORCE_SAVE, NORMAL, SYNC_START and SIGN_IN.
		switch (loadType)
		{
			case LoadType.FORCE_SAVE_PRELOAD:
			case LoadType.FORCE_LOAD:
				WaitingForSync = false;
				EtceteraAndroid.hideProgressDialog ();
				EtceteraAndroid.showToast ("Error loading cloud data. Please keep the app open while loading.", false);
				break;
			case LoadType.SYNC_SAVE:
			case LoadType.FORCE_SAVE:
				WaitingForSync = false;
				EtceteraAndroid.hideProgressDialog ();
				EtceteraAndroid.showToast ("Error saving data to the cloud. Please keep the app open while saving.", false);
				break;
			case LoadType.NORMAL:
				WaitingForSync = false;
				break;
			case LoadType.SYNC_START:
				WaitingForSync = false;
				EtceteraAndroid.hideProgressDialog ();
				break;
			case LoadType.SIGN_IN:
				WaitingForSync = false;
				EtceteraAndroid.hideProgressDialog ();
				EtceteraAndroid.showToast ("Error syncing with the cloud. Please keep the app open while syncing.", false);
				break;
		}
	}

	#endregion

	#region LOAD CALLBACKS

	static void loadCloudDataForKeyFailedEvent(string error)
	{
		// Results that arrive after the lock was released, for example after PanicStopSyncing, are
		// ignored. Reading the property here can also trigger the timeout.
		if (!WaitingForSync)
			return;
		if (Debug.isDebugBuild)
			Debug.Log ("loadCloudDataForKeyFailedEvent: " + error);
		switch (loadType)
		{
		case LoadType.NORMAL:	//This is the check of remote files at the beginning of every session
			// The code treats an error containing "2002" as an empty slot; any other error leaves
			// shouldWriteToCloud unchanged for this type.
			if (error.Contains ("2002"))	//no state data for key so we are safe to start saving
			{
				if (Debug.isDebugBuild)
					Debug.Log ("GPG: 2002 means there's no state data, so we can safely start saving.");
				shouldWriteToCloud = true;
				hasShownConflictDialog = false;
			}
			break;
		// An empty slot shows an alert whose handlers release the lock, so this branch returns
		// without releasing it.
		case LoadType.FORCE_LOAD:
			if (error.Contains ("2002"))	//no state data for key so nothing to load
			{
				if (Debug.isDebugBuild)
					Debug.Log ("GPG: 2002 means no state data for key; no data to load.");
				EtceteraAndroidManager.alertCancelledEvent += ForceCloudLoadNoDataCancel;
				EtceteraAndroidManager.alertButtonClickedEvent += ForceCloudLoadNoDataButton;
				loadType = LoadType.FORCE_LOAD_ALERT;
				EtceteraAndroid.hideProgressDialog ();
				EtceteraAndroid.showAlert ("No Data Found", "There is no data that can be loaded from the cloud!", "Okay");
				return;
			}
			else
			{
				EtceteraAndroid.hideProgressDialog ();
				EtceteraAndroid.showToast ("Error loading cloud data. Please check your connection and try again later.", false);
			}
			break;
		// An empty slot means nothing can conflict, so the save goes ahead without confirmation.
		case LoadType.FORCE_SAVE_PRELOAD:	//load failed, need to load first
			if (error.Contains ("2002"))	//no state data for key so we are safe to start saving
			{
				if (Debug.isDebugBuild)
					Debug.Log ("GPG: 2002 means no state data for key; safe to save.");
				EtceteraAndroid.hideProgressDialog ();
				EtceteraAndroid.showProgressDialog ("Saving", "Saving data to the cloud...");
				shouldWriteToCloud = true;
				SaveAndUpload (LoadType.FORCE_SAVE);
				return;
			}
			else
			{
				shouldWriteToCloud = false;
				hasShownConflictDialog = false;
				EtceteraAndroid.hideProgressDialog ();
				EtceteraAndroid.showToast ("Error loading cloud data. Please check your connection and try again later.", false);
			}
			break;
		// A failure while reloading after an upload counts as a failed save and stops automatic
		// uploads.
		case LoadType.SYNC_SAVE:
		case LoadType.FORCE_SAVE:
			EtceteraAndroid.hideProgressDialog ();
			EtceteraAndroid.showToast ("Error saving data to the cloud. Please check your connection and try again later.", false);
			shouldWriteToCloud = false;
			break;
		// An empty slot uploads at once and returns, so the upload's own reload result releases
		// the lock.
		case LoadType.SYNC_START:
			EtceteraAndroid.hideProgressDialog ();
			if (error.Contains ("2002"))	//no state data for key so we are safe to start saving
			{
				if (Debug.isDebugBuild)
					Debug.Log ("GPG: 2002 means there's no state data, so we can safely start saving.");
				shouldWriteToCloud = true;
				EtceteraAndroid.showProgressDialog ("Saving", "Saving data to the cloud...");
				SaveAndUpload (LoadType.SYNC_SAVE);
				return;
			}
			else
			{
				shouldWriteToCloud = false;
				hasShownConflictDialog = false;
				EtceteraAndroid.showToast ("Error loading cloud data. Please check your connection and try again later.", false);
			}
			break;
		// Any error other than an empty slot leaves shouldWriteToCloud as it was.
		case LoadType.SIGN_IN:
			EtceteraAndroid.hideProgressDialog ();
			if (error.Contains ("2002"))	//no state data for key so we are safe to start saving
			{
				if (Debug.isDebugBuild)
					Debug.Log ("GPG: 2002 means there's no state data, so we can safely start saving.");
				shouldWriteToCloud = true;
				hasShownConflictDialog = false;
			}
			break;
		default:
			break;
		}
		// This is reached only by non-returning branches. Alert branches return early and leave
		// the state to their handlers, and upload branches to the callback of the upload's load.
		loadType = LoadType.NORMAL;
		WaitingForSync = false;
	}

	/// <summary>
	/// Parses the cloud timestamp, reads the local one, then branches on loadType. Branches that
	/// show an alert return with the lock still held for their handlers; the rest fall through and
	/// release it.
	/// </summary>
	static void loadCloudDataForKeySucceededEvent(int key, string data)
	{
		if (!WaitingForSync)
			return;
		if (Debug.isDebugBuild)
			Debug.Log ("GPG: Load succeeded for key: " + key +"!");
		long remoteTimestamp;
		// Text without ';' has no timestamp, so remoteTime becomes MinValue.
		int timestampIndex = data.IndexOf (";");	//there is a delimiter, so cloud save has already been set once
		if(timestampIndex != -1)
		{	
			// If the prefix is not a number, TryParse leaves 0, and FromBinary(0) gives
			// DateTime.MinValue, the same as "no timestamp".
			long.TryParse (data.Substring (0, timestampIndex),out remoteTimestamp);
			try
			{
				// FromBinary throws ArgumentException for a value outside the DateTime range,
				// which is also treated as no timestamp.
				remoteTime = DateTime.FromBinary (remoteTimestamp);
			}
			catch (ArgumentException)
			{
				remoteTime = DateTime.MinValue;
			}
		}
		else
		{
			remoteTime = DateTime.MinValue;
		}
		// A device that has never uploaded has no key and compares as MinValue.
		localTime = PlayerPrefs.HasKey ("CLOUD_UPLOAD_TIME") ? DateTime.FromBinary (PlayerPrefs.GetLong ("CLOUD_UPLOAD_TIME")) : DateTime.MinValue;
		if (Debug.isDebugBuild)
			Debug.Log ("GPG: Remote Timestamp: " + remoteTime + " Local Timestamp: " + localTime);
		switch (loadType)
		{
		case LoadType.NORMAL:	//This load was triggered by a commit, or a regular load
			// An empty or unreadable cloud timestamp counts as no conflict here. The == operator
			// compares ticks, so equal stored numbers match.
			if (remoteTime == localTime || remoteTime == DateTime.MinValue)	//no conflict
			{
				shouldWriteToCloud = true;
				hasShownConflictDialog = false;
			}
			else //conflict
			{
				if (!hasShownConflictDialog)
				{
					ShowDialog ();
				}
			}
			break;
		case LoadType.FORCE_LOAD:
			if (Debug.isDebugBuild)
				Debug.Log ("GPG: Got most recent cloud data.");

			// Parsable data without a timestamp is reported as having nothing to load.
			if (remoteTime == DateTime.MinValue)
			{
				EtceteraAndroidManager.alertCancelledEvent += ForceCloudLoadNoDataCancel;
				EtceteraAndroidManager.alertButtonClickedEvent += ForceCloudLoadNoDataButton;
				loadType = LoadType.FORCE_LOAD_ALERT;
				EtceteraAndroid.hideProgressDialog ();
				EtceteraAndroid.showAlert ("No Data Found", "There is no data that can be loaded from the cloud!", "Okay");
			}
			else if (localTime == remoteTime)	//no conflict
			{
				if(Debug.isDebugBuild)
					Debug.Log("GPG: no conflict; asking for confirmation.");

				EtceteraAndroidManager.alertCancelledEvent += ForceCloudLoadCanceled;
				EtceteraAndroidManager.alertButtonClickedEvent += ForceCloudLoadClicked;
				loadType = LoadType.FORCE_LOAD_ALERT;
				EtceteraAndroid.hideProgressDialog ();
				EtceteraAndroid.showAlert ("Overwrite Local Save Data?", "You are in sync with the cloud. " + "\n\n" 
					+ "Are you sure you want to overwrite local data with the data in the cloud?", "Use Cloud Data", "Cancel");
			}
			else //conflict
			{
				if (Debug.isDebugBuild)
					Debug.Log ("GPG: conflict with cloud; confirming local overwrite");
				EtceteraAndroidManager.alertCancelledEvent += ForceCloudLoadCanceled;
				EtceteraAndroidManager.alertButtonClickedEvent += ForceCloudLoadClicked;
				loadType = LoadType.FORCE_LOAD_ALERT;
				EtceteraAndroid.hideProgressDialog ();
				EtceteraAndroid.showAlert ("Overwrite Local Save Data?", "Cloud was last synced: " + 
					(remoteTime == DateTime.MinValue ? "Never" : remoteTime.ToString (DATE_FORMAT)) + "" + "\n\n" 
					+ "Local data was last uploaded: " + 
					(localTime == DateTime.MinValue ? "Never" : localTime.ToString (DATE_FORMAT)) + "" + "\n\n" 
					+ "Are you sure you want to overwrite local data with the data that is currently in the cloud?", 
					"Use Cloud Data", "Cancel");
			}
			// The lock stays held until one of the alert handlers releases it.
			return;
		case LoadType.FORCE_SAVE_PRELOAD:
			if (Debug.isDebugBuild)
				Debug.Log ("GPG: Got most recent cloud data.");

			// The save is confirmed even when the timestamps match.
			if (localTime == remoteTime)	//no conflict
			{
				if(Debug.isDebugBuild)
					Debug.Log("GPG: no conflict; confirming anyway.");

				EtceteraAndroidManager.alertCancelledEvent += ForceCloudSaveCanceled;
				EtceteraAndroidManager.alertButtonClickedEvent += ForceCloudSaveClicked;
				loadType = LoadType.FORCE_SAVE_ALERT;
				EtceteraAndroid.hideProgressDialog ();
				EtceteraAndroid.showAlert ("Overwrite Cloud Save Data?", "You are in sync with the cloud.\n\n" 
					+ "Are you sure you want to overwrite the save data that is currently in the cloud?", "Use Local Data", "Cancel");
			}
			else //conflict
			{
				if (Debug.isDebugBuild)
					Debug.Log ("GPG: confirming cloud overwrite");
				EtceteraAndroidManager.alertCancelledEvent += ForceCloudSaveCanceled;
				EtceteraAndroidManager.alertButtonClickedEvent += ForceCloudSaveClicked;
				loadType = LoadType.FORCE_SAVE_ALERT;
				EtceteraAndroid.hideProgressDialog ();
				//show alert on complete with choice (via dialog) and info on time
				EtceteraAndroid.showAlert ("Overwrite Cloud Save Data?", "Cloud was last synced: " + 
					(remoteTime == DateTime.MinValue ? "Never" : remoteTime.ToString (DATE_FORMAT)) + "" + "\n\n" 
					+ "Local data was last uploaded: " + 
					(localTime == DateTime.MinValue ? "Never" : localTime.ToString (DATE_FORMAT)) + "" + "\n\n" 
					+ "Are you sure you want to overwrite the save data that is currently in the cloud?", 
					"Use Local Data", "Cancel");
			}
			return;
		// Reached by the reload that SaveAndUpload issues after writing.
		case LoadType.SYNC_SAVE:
		case LoadType.FORCE_SAVE:
			shouldWriteToCloud = true;
			if (Debug.isDebugBuild)
				Debug.Log ("GPG: force save complete.");
			EtceteraAndroid.hideProgressDialog();
			EtceteraAndroid.showToast ("Data saved to the cloud.", false);
			break;
		case LoadType.SYNC_START:
			if(Debug.isDebugBuild)
				Debug.Log("GPG: Got most recent cloud data.");
			// If both timestamps are MinValue, the upload starts at once. If this device has a
			// timestamp and the cloud has none, the user is asked first, unlike in NORMAL.
			if (localTime == remoteTime)	//no conflict
			{
				if(Debug.isDebugBuild)
					Debug.Log("GPG: no conflict; begin syncing.");
				shouldWriteToCloud = true;
				EtceteraAndroid.hideProgressDialog();
				EtceteraAndroid.showProgressDialog ("Saving", "Saving data to the cloud...");
				// The lock stays held, and the upload's reload result ends the flow.
				SaveAndUpload (LoadType.SYNC_SAVE);
			}
			else //conflict
			{
				if (Debug.isDebugBuild)
					Debug.Log ("GPG: have to overwrite cloud to sync");
				EtceteraAndroidManager.alertCancelledEvent += SyncStartCanceled;
				EtceteraAndroidManager.alertButtonClickedEvent += SyncStartClicked;
				loadType = LoadType.SYNC_ALERT;
				EtceteraAndroid.hideProgressDialog ();
				//show alert on complete with choice (via dialog) and info on time
				EtceteraAndroid.showAlert ("Resolve Conflict", "You must resolve the conflict between the local and cloud data before data can be synced.\n\n"
					+ "Cloud was last synced: " + 
					(remoteTime == DateTime.MinValue ? "Never" : remoteTime.ToString (DATE_FORMAT)) + "" + "\n\n" 
					+ "Local data was last uploaded: " + 
					(localTime == DateTime.MinValue ? "Never" : localTime.ToString (DATE_FORMAT)) + "" + "\n\n" 
					+ "Are you sure you want to overwrite the save data that is currently in the cloud? "
					+ "You may cancel and use \"LOAD DATA\" to overwrite local data with cloud data instead.", 
					"Use Local Data", "Cancel");
			}
			return;
		case LoadType.SIGN_IN:
			EtceteraAndroid.hideProgressDialog ();
			// Conflict handling is the same as NORMAL, plus closing the progress dialog opened by
			// StartSignInSync.
			if (remoteTime == localTime || remoteTime == DateTime.MinValue)	//no conflict
			{
				shouldWriteToCloud = true;
				hasShownConflictDialog = false;
			}
			else //conflict
			{
				if (!hasShownConflictDialog)
				{
					// The conflict dialog does not hold the lock; the lock is released right after
					// the dialog is shown.
					ShowDialog ();
				}
			}
			break;
		}
		WaitingForSync = false;
	}

	#region FORCE LOADING HANDLERS

	/// <summary>
	/// Shared by both events of the "No Data Found" alert; removes both handlers and releases the
	/// lock.
	/// </summary>
	static void ForceCloudLoadNoDataCancel ()
	{
		EtceteraAndroidManager.alertCancelledEvent -= ForceCloudLoadNoDataCancel;
		EtceteraAndroidManager.alertButtonClickedEvent -= ForceCloudLoadNoDataButton;
		WaitingForSync = false;
	}

	static void ForceCloudLoadNoDataButton (string button)
	{
		ForceCloudLoadNoDataCancel ();
	}

	static void ForceCloudLoadCanceled()
	{
		EtceteraAndroidManager.alertCancelledEvent -= ForceCloudLoadCanceled;
		EtceteraAndroidManager.alertButtonClickedEvent -= ForceCloudLoadClicked;

		if(Debug.isDebugBuild)
			Debug.Log("GPG: Canceled force load from cloud");

		WaitingForSync = false;
	}

	/// <summary>
	/// Buttons are matched by their label, so this text must equal the label given to showAlert.
	/// </summary>
	static void ForceCloudLoadClicked(string button)
	{
		if(button == "Use Cloud Data")
		{
			EtceteraAndroidManager.alertCancelledEvent -= ForceCloudLoadCanceled;
			EtceteraAndroidManager.alertButtonClickedEvent -= ForceCloudLoadClicked;
			shouldWriteToCloud = true;
			hasShownConflictDialog = false;
			isConflictDialogOpen = false;
			string dataFromCloud = PlayGameServices.stateDataForKey(0);
			// Drops the timestamp and the first ';'. Without a ';', IndexOf returns -1, and -1 + 1
			// = 0 passes the whole string.
			PlayerPrefs.Deserialize(dataFromCloud.Substring(dataFromCloud.IndexOf(";") + 1));

			// Listeners reread their values only after the prefs have been replaced.
			reloadStatsEvent();
			EtceteraAndroid.showToast ("Data loaded from cloud.", false);
			WaitingForSync = false;
		}
		else
		{
			ForceCloudLoadCanceled();
		}
	}

	#endregion

	#region FORCE SAVE HANDLERS


	static void ForceCloudSaveCanceled()
	{
		EtceteraAndroidManager.alertCancelledEvent -= ForceCloudSaveCanceled;
		EtceteraAndroidManager.alertButtonClickedEvent -= ForceCloudSaveClicked;

		WaitingForSync = false;
		if(Debug.isDebugBuild)
			Debug.Log("GPG: Canceled force save to cloud");
	}

	/// <summary>
	/// The label must match the one given to showAlert; any other button acts as a cancel.
	/// </summary>
	static void ForceCloudSaveClicked(string button)
	{
		if(button == "Use Local Data")
		{
			EtceteraAndroidManager.alertCancelledEvent -= ForceCloudSaveCanceled;
			EtceteraAndroidManager.alertButtonClickedEvent -= ForceCloudSaveClicked;
			shouldWriteToCloud = true;
			EtceteraAndroid.showProgressDialog ("Saving", "Saving data to the cloud...");
			// The lock is still held from the alert. Setting it again restarts the 30-second clock
			// for the upload.
			WaitingForSync = true;
			SaveAndUpload (LoadType.FORCE_SAVE);
		}
		else
		{
			ForceCloudSaveCanceled();
		}
	}

	#endregion

	#region SYNC START HANDLERS

	static void SyncStartCanceled()
	{
		EtceteraAndroidManager.alertCancelledEvent -= SyncStartCanceled;
		EtceteraAndroidManager.alertButtonClickedEvent -= SyncStartClicked;
		WaitingForSync = false;
	}

	/// <summary>
	/// shouldWriteToCloud is not set here; the SYNC_SAVE success branch sets it when the upload's
	/// reload returns.
	/// </summary>
	static void SyncStartClicked(string button)
	{
		if(button == "Use Local Data")
		{
			EtceteraAndroidManager.alertCancelledEvent -= SyncStartCanceled;
			EtceteraAndroidManager.alertButtonClickedEvent -= SyncStartClicked;
			EtceteraAndroid.showProgressDialog ("Saving", "Saving data to the cloud...");
			WaitingForSync = true;
			SaveAndUpload (LoadType.SYNC_SAVE);
		}
		else
		{
			SyncStartCanceled();
		}
	}

	#endregion

	#region CONFLICT HANDLERS

	/// <summary>
	/// Uses remoteTime and localTime from the load that found the conflict. The dialog stays open
	/// after the lock is released, so later requests can run meanwhile.
	/// </summary>
	private static void ShowDialog ()
	{
		EtceteraAndroidManager.alertCancelledEvent += conflictAlertCanceled;
		EtceteraAndroidManager.alertButtonClickedEvent += conflictAlertClicked;
		// Set before the alert, so later loads skip the dialog even while it is still open.
		hasShownConflictDialog = true;
		isConflictDialogOpen = true;
		EtceteraAndroid.showAlert ("Cloud Sync", "There is different save data in the cloud.\n\n" 
			+ " Cloud was last synced: " + 
			(remoteTime == DateTime.MinValue ? "Never" : remoteTime.ToString (DATE_FORMAT)) + "" + "\n\n" 
			+ " Local data was last uploaded: " + 
			(localTime == DateTime.MinValue ? "Never" : localTime.ToString (DATE_FORMAT)) + "" + "\n\n" 
			+ " Would you like to use the cloud or local save data?", 
			"Use Cloud Data", "Keep Local Data");
	}

	/// <summary>
	/// Keeping local data or dismissing the alert stops automatic uploads, so the differing cloud
	/// copy is not overwritten. hasShownConflictDialog stays set until SignIn or a conflict-free
	/// load clears it.
	/// </summary>
	static void conflictAlertCanceled()
	{
		EtceteraAndroidManager.alertCancelledEvent -= conflictAlertCanceled;
		EtceteraAndroidManager.alertButtonClickedEvent -= conflictAlertClicked;

		shouldWriteToCloud = false;
		isConflictDialogOpen = false;
	}

	/// <summary>
	/// Any button other than "Use Cloud Data", including "Keep Local Data", takes the cancel path.
	/// </summary>
	static void conflictAlertClicked(string button)
	{
		if(button == "Use Cloud Data")
		{
			EtceteraAndroidManager.alertCancelledEvent -= conflictAlertCanceled;
			EtceteraAndroidManager.alertButtonClickedEvent -= conflictAlertClicked;
			string dataFromCloud = PlayGameServices.stateDataForKey(0);
			// The slot is split the same way as in ForceCloudLoadClicked, so the timestamp prefix
			// never reaches the prefs.
			PlayerPrefs.Deserialize(dataFromCloud.Substring(dataFromCloud.IndexOf(";") + 1));
			shouldWriteToCloud = true;
			hasShownConflictDialog = false;
			isConflictDialogOpen = false;
			reloadStatsEvent();
		}
		else
		{
			conflictAlertCanceled();
		}
	}

	#endregion

	#endregion

	/// <summary>
	/// The update, clear and delete callbacks only log. Failures are logged in every build,
	/// successes only in debug builds.
	/// </summary>
	static void updateCloudDataForKeyFailedEvent(string error)
	{
		Debug.Log("updateCloudDataForKeyFailedEvent: " + error);
	}

	static void updateCloudDataForKeySucceededEvent(int key, string data)
	{
		if(Debug.isDebugBuild)
			Debug.Log("updateCloudDataForKeySucceededEvent: " + data);
	}

	static void clearCloudDataForKeyFailedEvent(string error)
	{
		Debug.Log("clearCloudDataForKeyFailedEvent: " + error);
	}

	static void clearCloudDataForKeySucceededEvent(string param)
	{
		if(Debug.isDebugBuild)
			Debug.Log("clearCloudDataForKeySucceededEvent: " + param);
	}

	static void deleteCloudDataForKeyFailedEvent(string error)
	{
		Debug.Log("deleteCloudDataForKeyFailedEvent: " + error);
	}

	static void deleteCloudDataForKeySucceededEvent(string param)
	{
		if(Debug.isDebugBuild)
			Debug.Log("deleteCloudDataForKeySucceededEvent: " + param);
	}

}
