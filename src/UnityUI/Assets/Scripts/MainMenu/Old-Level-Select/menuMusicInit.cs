/*
 * Asks the music manager, when the scene starts, to check and play menu music.
 */
using UnityEngine;

public class menuMusicInit : MonoBehaviour {

	void Start()
	{
		MusicManager.Instance.CheckThenPlayMenuMusic();
	}
}
