using UnityEngine;

public class FlurryConnect : MonoBehaviour {
	
	private const string API_KEY = "YOUR_FLURRY_API_KEY";
	
	private bool eligible = false;
	
	// number of levels attempted this session
	private int levels = 0;
	
	// number of sessions since last rating prompt
	private int sessions = 0;
	
	private static FlurryConnect instance = null;
	
	// call this when the player starts a new level
	public static void IncrementLevels() {
		if (Debug.isDebugBuild) Debug.Log ("Etcetera: incrementing levels");
		// Start() must have set instance before any static method is called, or this throws.
		instance.levels += 1;
	}
	
	// call this when the player has attained the next high score
	public static void MakeEligible() {
		if (!instance.eligible) {
			
			// do this only once
			if (Debug.isDebugBuild) Debug.Log ("Etcetera: Eligible for rating!");
			instance.eligible = true;
			// Setting both counters to 3 lets the next ShowRatePrompt() call pass at once.
			instance.sessions = 3;
			instance.levels = 3;
			
			// in case the user doesn't quit right away
			PreviewLabs.PlayerPrefs.SetInt ("RateNumSessions", 0);
			PreviewLabs.PlayerPrefs.SetBool ("RateEligible", true);
			PreviewLabs.PlayerPrefs.Flush();
			
		}
	}
	
	// call this in the main menu's update() - popup won't show unless eligible
	public static bool ShowRatePrompt() {
		// Both counters must be multiples of 3. A levels value of 0 also passes this check.
		if (instance.eligible && instance.sessions%3 == 0 && instance.levels%3 == 0) {
			if (Debug.isDebugBuild) Debug.Log ("Etcetera: asking for rating");
			EtceteraAndroid.askForReviewNow("Rate us?",
				"If you are enjoying Super Crossfire, would you mind taking a minute to rate it?",
				false);
			instance.sessions = 0;
			PreviewLabs.PlayerPrefs.SetInt("RateNumSessions",0);
			PreviewLabs.PlayerPrefs.Flush();
			return true;
		}
		return false;
	}
	
	// call this for Application.Quit() to record proper sequence of events with Flurry
	public static void ShutDown() {
		instance.shutDown();
	}
	
	/* Used internally by Flurry Connect - call ShutDown() instead if you need to end the session
	 * before the app exits.
	 */
	public void shutDown() {
		if (Debug.isDebugBuild) Debug.LogWarning("Flurry: ended!");
		// quitting counts as an extra session unless no levels have been attempted (i.e. pause/resume)
		if (this.sessions%3==0 && this.levels<3) {
			this.sessions -= 1;
		}
		this.sessions += 1;
		PreviewLabs.PlayerPrefs.SetInt("RateNumSessions",sessions);
		PreviewLabs.PlayerPrefs.SetBool("RateEligible",eligible);
		PreviewLabs.PlayerPrefs.Flush();
	}
	
    // Use this for initialization
    void Start () {
		
		/* This object persists across scenes, so only the first instance is kept; it starts
		 * the Flurry session and loads the rating state.
		 * 
		 * A Destroy() on a game object won't execute until the end of the frame, so duplicates
		 * created by DontDestroyOnLoad are detected through #instance and removed.
		 */
		if (instance != null) {
			Destroy (gameObject); // kill duplicates
		} else {
			instance = this; // store the instance
			DontDestroyOnLoad (gameObject);
			FlurryAndroid.onStartSession (API_KEY, false, false, false);
			FlurryAndroid.setLogEnabled (true);
			if (Debug.isDebugBuild) Debug.LogWarning("Flurry: started!");
			eligible = PreviewLabs.PlayerPrefs.GetBool("RateEligible", false);
			sessions = PreviewLabs.PlayerPrefs.GetInt("RateNumSessions", 0);
			if (Debug.isDebugBuild) Debug.Log ("Etcetera: eligible for popup: "+eligible);
			if (Debug.isDebugBuild) Debug.Log ("Etcetera: sessions since last popup: "+sessions);
			// Levels are never saved, so each launch counts from zero.
			levels = 0;
		}
		
    }
	
	// Called when the application is focused or unfocused, aka paused or resumed
	void OnApplicationPause(bool paused) {
		
		// Stop counting the session when we leave the application
		if (paused) {
			if (Debug.isDebugBuild) Debug.LogWarning("Flurry: application pausing, ended session");
			// quitting counts as an extra session unless no levels have been attempted (i.e. pause/resume)
			if (this.sessions%3==0 && this.levels<3) {
				this.sessions -= 1;
			}
			this.sessions += 1;
			PreviewLabs.PlayerPrefs.SetInt("RateNumSessions",sessions);
			PreviewLabs.PlayerPrefs.SetBool("RateEligible",eligible);
			PreviewLabs.PlayerPrefs.Flush();
		}
		// Re-count the session if we return to this app
		else {
			FlurryAndroid.onStartSession (API_KEY, false, false, false);
			if (Debug.isDebugBuild) Debug.LogWarning("Flurry: applicaiton resuming, started new session");
			levels = 0;
		}
	}
	
}
