using UnityEngine;

/// <summary>
/// Clips: 0 spin, 1 the crossing note, 2 game over, 3 unlock or gift, 4 gold, 5 click. Silent while the sound is off.
/// </summary>
public class SoundManager : MonoBehaviour {

	public AudioClip[] clips;
	public AudioSource audioSource;

	// Semitones of a major scale: each crossing plays the next note.
	static readonly float[] SCALE = { 0, 2, 4, 5, 7, 9, 11, 12 };
	static SoundManager instance;

	void Awake () {
		instance = this;
	}

	public static void PlaySound (int _clip, float _volume)
	{
		Play (_clip, _volume, 1f);
	}

	public static void BGMPlay (float _note)
	{
		Play (1, 1f, Mathf.Pow (2f, SCALE [(int)_note % SCALE.Length] / 12f));
	}

	static void Play (int _clip, float _volume, float _pitch)
	{
		if (!PlayerInfo.GetSoundOn ()) {
			return;
		}
		instance.audioSource.pitch = _pitch;
		instance.audioSource.PlayOneShot (instance.clips [_clip], _volume);
	}
}
