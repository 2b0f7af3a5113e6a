/*
 * Plays looping menu music from one AudioSource on an object that is created on first use and
 * survives scene loads. Coroutines started by name fade it in over two seconds and out over half a
 * second. GameManager.menuMusicIsFading is set while a fade-out runs and cleared when it ends or
 * is cut short.
 */
using UnityEngine;
using System.Collections;

public class MusicManager : MonoBehaviour
{
	private static MusicManager instance;
	
	public static MusicManager Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new GameObject("0. MusicManager").AddComponent<MusicManager>();
				DontDestroyOnLoad(instance.gameObject);
				instance.Setup();
			}
			return instance;
		}
	}
	
	private AudioSource music;
	private float musicVolume = 1.0f;
	
	public bool menuMusicIsPlaying
	{
		get { return music.isPlaying; }
	}
	
	void Setup()
	{
		music = gameObject.AddComponent<AudioSource>();
		music.clip = (AudioClip)Resources.Load("Menu Music", typeof(AudioClip));
		music.loop = true;
	}
	
	// Start the menu music unless the sound option is SFX only or mute, or it is already playing
	public void CheckThenPlayMenuMusic()
	{
		// Missing keys read as 0, so music is allowed until sfxToggled or muteToggled is 1;
		// sfxAndAudioToggled at 1 allows it whatever the other two hold.
		bool musicAllowed = PlayerPrefs.GetInt("sfxAndAudioToggled") == 1
			|| (PlayerPrefs.GetInt("sfxToggled") != 1 && PlayerPrefs.GetInt("muteToggled") != 1);
		
		if (musicAllowed && !menuMusicIsPlaying)
		{
			FadeInMenuMusic();
		}
	}
	
	public void FadeInMenuMusic()
	{
		StopCoroutine("FadeOut");
		GameManager.Instance.menuMusicIsFading = false;
		StartCoroutine("FadeIn");
	}
	
	// Fades out; the Loading Scene waits while menuMusicIsFading
	public void StopMenuMusic()
	{
		if (menuMusicIsPlaying)
		{
			StopCoroutine("FadeIn");
			GameManager.Instance.menuMusicIsFading = true;
			StartCoroutine("FadeOut");
		}
	}
	
	public void StopMenuMusicImmediate()
	{
		StopAllCoroutines();
		music.Stop();
		GameManager.Instance.menuMusicIsFading = false;
	}
	
	private IEnumerator FadeIn()
	{
		Debug.Log("Menu music - fade in");
		music.volume = 0;
		music.Play();
		
		float t = 0.0f;
		while (t < musicVolume)
		{
			// Adds half of each frame's time, so volume 1 is reached after two seconds of frames.
			t += Time.deltaTime / 2;
			
			music.volume = t < musicVolume ? t : musicVolume;
			yield return null;
		}
	}
	
	private IEnumerator FadeOut()
	{
		Debug.Log("Menu music - fade out");
		// Scales from the current volume, so a fade-out started mid fade-in continues down from
		// that level.
		float initMusicVol = music.volume;
		float t = 1.0f;
		while (t > 0.0f)
		{
			t -= Time.deltaTime * 2;
			
			music.volume = t > 0.0f ? initMusicVol * t : 0.0f;
			yield return null;
		}
		
		music.Stop();
		GameManager.Instance.menuMusicIsFading = false;
		Debug.Log("Menu music - stopped");
	}
}
