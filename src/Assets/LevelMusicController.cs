/*
 * Decides at scene start which of the music and ambience sources play, from the scene name and the
 * saved mute and sfx flags, and fades them in with coroutines. The volumes read in Start become
 * the fade-in targets. FadeOutMusic cancels a pending music fade-in and ramps both sources down
 * together, while StartAmbience and StopAmbience switch ambience on demand.
 */
using UnityEngine;
using System.Collections;

public class LevelMusicController : MonoBehaviour
{
    
    public AudioSource music;
    public AudioSource ambience;
    
    private float musicVolume;
    private float ambienceVolume;

    AudioListener audioListener;

    void Start ()
    {
        // Captured before any fade, because each fade-in resets the source to 0 and then climbs
        // back to this value.
        ambienceVolume = ambience.volume;

        
        musicVolume = music.volume;
        
        //If we're in the main menu and mute is not on, don't play the music, only the ambience
        if (Application.loadedLevelName == "Main Menu" && PlayerPrefs.GetInt("muteToggled") != 1)
        {
            music.enabled = false;
            ambience.enabled = true;
            StartCoroutine("FadeInAmbience");
        }
        else if (PlayerPrefs.GetInt("sfxToggled") == 1)
        {
            music.enabled = false;
            ambience.enabled = true;
            StartCoroutine("FadeInAmbience");
        }

        //If mute is enabled, mute everything
        else if (PlayerPrefs.GetInt("muteToggled") == 1)
        {
            // AudioListener.volume is global, so this silences every source in the scene, and this
            // class never raises it again.
            AudioListener.volume = 0;
            music.enabled = false;
            ambience.enabled = false;
        }
        
        else
        {
            music.enabled = true;
            ambience.enabled = true;
            StartCoroutine("FadeInMusic");
            StartCoroutine("FadeInAmbience");
        }
    }
    
    public void StartAmbience()
    {
        if (!ambience.enabled) {
            ambience.enabled = true;
            StartCoroutine ("FadeInAmbience");
        }
    }
    
    public void StopAmbience()
    {
        ambience.Stop();
        ambience.enabled = false;
    }
    
    private IEnumerator FadeInAmbience()
    {
        ambience.volume = 0;
        ambience.Play();
        
        float t = 0.0f;
        while (t < ambienceVolume)
        {
            // Rises 0.5 per second, so a target volume of 1 is reached in about two seconds.
            t += Time.deltaTime / 2;
            
            ambience.volume = t;
            yield return null;
        }
    }
    
    private IEnumerator FadeInMusic()
    {
        yield return new WaitForSeconds(5);
        
        music.volume = 0;
        music.Play();
        
        float t = 0.0f;
        while (t < musicVolume)
        {
            // After the 5-second wait, the volume rises 1/70 per second, so a target of 0.7 takes
            // about 49 more seconds.
            t += Time.deltaTime / 70;
            
            music.volume = t;
            yield return null;
        }
    }
    
    public void FadeOutMusic()
    {
        StartCoroutine("FadeOut");
    }
    
    private IEnumerator FadeOut()
    {
        StopCoroutine("FadeInMusic");
        
        float initMusicVol = music.volume;
        float initAmbienceVol = ambience.volume;
        float t = 1.0f;
        while (t > 0.0f)
        {
            t -= Time.deltaTime * 2;
            
            music.volume = initMusicVol * t;
            ambience.volume = initAmbienceVol * t;
            yield return null;
        }
    }
}
