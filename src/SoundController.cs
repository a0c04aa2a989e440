using UnityEngine;

/// <summary>
/// Persistent singleton that plays sound effects on one AudioSource and the music on another.
/// </summary>
public class SoundController : MonoBehaviour {

	public static SoundController instance;

	public AudioSource effects;
	public AudioSource music;

	public void OnApplicationQuit() {
		instance = null;
	}

	public void Awake() {
		if (instance != null) {
			Destroy(gameObject);
		} else {
			instance = this;
			DontDestroyOnLoad(gameObject);
		}
	}

	public void Play(AudioClip clip) {
		Play(clip, 1f, 1f);
	}

	public void Play(AudioClip clip, float volume, float pitch) {
		effects.pitch = pitch;
		effects.PlayOneShot(clip, volume);
	}

	/// <summary>
	/// The same clip already playing goes on; another clip starts from the beginning.
	/// </summary>
	public void PlayMusic(AudioClip clip, float volume, float pitch, bool loop) {
		music.volume = volume;
		music.pitch = pitch;
		music.loop = loop;
		if (music.clip != clip || !music.isPlaying) {
			music.clip = clip;
			music.Play();
		}
	}

	/// <summary>
	/// Stops the music; with all set, the effects too.
	/// </summary>
	public void StopMusic(bool all) {
		music.Stop();
		if (all) {
			effects.Stop();
		}
	}
}
