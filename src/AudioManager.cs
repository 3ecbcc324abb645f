/*
 * Keeps a list of named sounds, each with its own AudioSource, and plays, rescales or mutes them.
 * Awake creates the sources, so Play, Volume and Mute only work after it has run. Start keeps one
 * instance across scene loads and starts the "Theme" sound.
 */
using UnityEngine.Audio;
using System;
using UnityEngine;

public class AudioManager : MonoBehaviour
{

	public Sound[] sounds;
	/// <summary>
	/// This array runs parallel to sounds: entry i is the source made for sounds[i], and Volume
	/// relies on that pairing.
	/// </summary>
	AudioSource[] audioSources;

	private static AudioManager _audioInstance;
	public static AudioManager AudioInstance
	{
		get
		{
			if (_audioInstance == null)
			{
				_audioInstance = FindObjectOfType<AudioManager>();
			}
			return _audioInstance;
		}

	}

	void Awake()
	{
		int i=0;
		audioSources = new AudioSource[sounds.Length];
		foreach (Sound s in sounds)
		{
			s.source = gameObject.AddComponent<AudioSource>();
			s.source.clip = s.clip;


			s.source.volume =s.volume;
			s.source.pitch = s.pitch;
			s.source.loop = s.loop;
			s.source.mute = s.mute;
			audioSources[i++] = s.source;
		}

	}

	void Start()
	{
		if (_audioInstance == null || _audioInstance == this)
		{
			DontDestroyOnLoad(this.gameObject);
			_audioInstance = this;
		}
		else
		{
			Destroy(this.gameObject);
		}
		Play("Theme");
	}


	public void Play(string name)
	{
		// If no sound has the given name, the call does nothing.
		Sound s = Array.Find(sounds, sound => sound.name == name);
		if (s == null)
		{
			return;
		}
		s.source.Play();
	}

	public void Volume(float volume)
	{
		int i = 0;
		foreach (AudioSource audioS in audioSources)
		{
			// Scales each sound's base volume rather than its current one, so repeated calls don't
			// stack: base 0.8 with volume 0.5 gives 0.4 every time.
			audioS.volume = sounds[i].volume*volume;
			i++;
		
		}
	}

	public void Mute(bool mute)
	{
		foreach (AudioSource audioS in audioSources)
		{
			audioS.mute = mute;
		}
	}
}
