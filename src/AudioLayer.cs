using UnityEngine;

/// <summary>
/// Sound effects and music, on the scene object "AudioLayer". Cues are ints (UIAudio, Sfx);
/// tracks 0-5 are the modes, 6 the main menu, 7 the ending and 8 the story.
/// There is no sound device here: the layer keeps what would be playing as state.
/// </summary>
public class AudioLayer : MonoBehaviour {
	public const int MUSIC_TRACKS = 9;
	
	public bool music_enabled;
	/// <summary>
	/// Effects volume, 0 or 1 from the sound option.
	/// </summary>
	public float volume_fx;
	
	/// <summary>
	/// The track last asked for; PlayCurrentTrack restarts it.
	/// </summary>
	public int music_track;
	/// <summary>
	/// Whether the track plays the hyper (dark mode) way.
	/// </summary>
	public bool music_hyper;
	/// <summary>
	/// A track is started: set by PlayMusic while music is enabled, cleared by StopMusic.
	/// </summary>
	public bool music_playing;
	public bool music_paused;
	/// <summary>
	/// Seconds into the track; runs at music_pitch while playing and unpaused.
	/// </summary>
	public float music_time;
	public float music_volume;
	/// <summary>
	/// Low-pass filter on the slider's scale: 2 is open, 0 fully muffled.
	/// </summary>
	public float music_filter;
	/// <summary>
	/// Playback speed: 1 is normal, 0..2 on the slider.
	/// </summary>
	public float music_pitch;
	/// <summary>
	/// The last cue played and how many have played; cues are silent while volume_fx is 0.
	/// </summary>
	public int last_cue;
	public int cue_count;
	/// <summary>
	/// Track titles: not in the repository, blank placeholders.
	/// </summary>
	public string[] track_names;
	
	public void InitAudio() {
		music_enabled = true;
		volume_fx = 1f;
		music_track = 0;
		music_playing = false;
		music_paused = false;
		music_time = 0f;
		music_volume = 1f;
		music_filter = 2f;
		music_pitch = 1f;
		last_cue = -1;
		cue_count = 0;
		track_names = new string[MUSIC_TRACKS];
		for (int i = 0; i < MUSIC_TRACKS; i++)
			track_names[i] = string.Empty;
	}
	
	void Update() {
		if (music_playing && !music_paused)
			music_time += Time.deltaTime * music_pitch;
	}
	
	/// <summary>
	/// Positional effect; the position would only pan it.
	/// </summary>
	public void PlayCue(int cue, Vector2 pos) {
		PlayCueUI(cue);
	}
	
	public void PlayCueUI(int cue) {
		if (volume_fx <= 0f)
			return;
		last_cue = cue;
		cue_count++;
	}
	
	/// <summary>
	/// Starts the track from its beginning, unpaused. With music disabled the track is only
	/// remembered and any music stops.
	/// </summary>
	public void PlayMusic(int track, bool hyper) {
		music_track = track;
		music_hyper = hyper;
		music_time = 0f;
		music_paused = false;
		music_playing = music_enabled;
	}
	
	public void PlayCurrentTrack(bool hyper) {
		PlayMusic(music_track, hyper);
	}
	
	public void PauseMusic() {
		music_paused = true;
	}
	
	public void UnPauseMusic() {
		music_paused = false;
	}
	
	public void StopMusic() {
		music_playing = false;
		music_time = 0f;
	}
	
	/// <summary>
	/// amount 0 is no filter; the time bomb passes 0.75 down to -0.25. The game's filter takes
	/// the music back to normal pitch; hyper names the variant playing and changes nothing here.
	/// </summary>
	public void AdjustMusicFilter(float amount, bool hyper) {
		music_filter = 2f * (1f - Mathf.Clamp01(amount));
		music_pitch = 1f;
	}
	
	/// <summary>
	/// Fades pass values below 0 and above 1; they are clamped.
	/// </summary>
	public void AdjustMusicVolume(float vol) {
		music_volume = Mathf.Clamp01(vol);
	}
	
	public void CustomFilter(float f) {
		music_filter = Mathf.Clamp(f, 0f, 2f);
	}
	
	public void CustomPitch(float p) {
		music_pitch = Mathf.Clamp(p, 0f, 2f);
	}
	
	public void FastForwardMusic(float seconds) {
		music_time += seconds;
	}
	
	public void RewindMusic(float seconds) {
		music_time = Mathf.Max(0f, music_time - seconds);
	}
	
	public string GetTrackName(int track) {
		return track_names[track];
	}
}
