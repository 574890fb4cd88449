using UnityEngine;

/// <summary>
/// Sound effects and music, on the scene object "AudioLayer". Cues are ints (UIAudio, Sfx);
/// tracks 0-5 are the modes, 6 the main menu, 7 the ending and 8 the story.
/// </summary>
public class AudioLayer : MonoBehaviour {
	public bool music_enabled;
	/// <summary>
	/// Effects volume, 0 or 1 from the sound option.
	/// </summary>
	public float volume_fx;
	
	public void InitAudio() {
	}
	
	public void PlayCue(int cue, Vector2 pos) {
	}
	
	public void PlayCueUI(int cue) {
	}
	
	public void PlayMusic(int track, bool hyper) {
	}
	
	public void PlayCurrentTrack(bool hyper) {
	}
	
	public void PauseMusic() {
	}
	
	public void UnPauseMusic() {
	}
	
	public void StopMusic() {
	}
	
	/// <summary>
	/// amount 0 is no filter; the time bomb passes 0.75 down to -0.25.
	/// </summary>
	public void AdjustMusicFilter(float amount, bool hyper) {
	}
	
	public void AdjustMusicVolume(float vol) {
	}
	
	public void CustomFilter(float f) {
	}
	
	public void CustomPitch(float p) {
	}
	
	public void FastForwardMusic(float seconds) {
	}
	
	public void RewindMusic(float seconds) {
	}
	
	public string GetTrackName(int track) {
		return string.Empty;
	}
}
