/*
 * Loads audio clips by path from Resources and plays each one on a new AudioSource added to the
 * registered instance's GameObject. Effects come from "sounds/" and music from "music/", and the
 * variation overloads pick a numbered clip at random. Every static method goes through instance,
 * so Awake must have run first.
 */
using UnityEngine;

public class AudioController : MonoBehaviour
{
public static AudioController instance;

// Use this for initialization
void Awake()
{
		// Set in Awake, so other objects' Start can already play sounds.
		instance = this;
}

public AudioSource music;


public static void PlayTap()
{
}

public static AudioSource Play(string soundFX, float volume)
{
		AudioClip soundFXAudio = Resources.Load("sounds/" + soundFX) as AudioClip;
		if (soundFXAudio != null)
		{
				// A fresh source per call lets effects overlap, and the caller gets it back so it
				// can replay or retune the sound; when the clip fails to load, the caller gets
				// null instead.
				AudioSource source = instance.gameObject.AddComponent<AudioSource>();
				source.clip = soundFXAudio;
				source.Play();
				source.volume = volume;
				return source;
		}
		return null;
}

public static AudioSource Play(string soundFX)
{
		return Play(soundFX, 1f);
}

public static AudioSource Play(string soundFX, int variation, float volume)
{
		// Random.Range with ints excludes its upper bound, so variation 3 gives 1..3 and "click"
		// loads "click1", "click2" or "click3".
		int variant = Random.Range(0, variation) + 1;
		return Play(soundFX + variant, volume);
}

public static AudioSource Play(string soundFX, int variation)
{
		return Play(soundFX, variation, 1);
}

public static AudioSource PlayMusic(string music)
{
		AudioClip aud = Resources.Load("music/" + music) as AudioClip;
		if (aud != null)
		{
				// Stops the earlier track before the new source replaces it.
				if (instance.music != null)
						instance.music.Stop();
				// If the track fails to load, the method returns null before this point and the
				// current music keeps playing.
				instance.music = instance.gameObject.AddComponent<AudioSource>();
				instance.music.clip = aud;
				instance.music.loop = true;
				instance.music.volume = 0.25f;
				instance.music.Play();
				return instance.music;
		}
		return null;
}
}
