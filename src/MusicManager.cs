/*
 * Persistent music player that plays the tracks in order, wrapping to the first, and silences them
 * by zeroing the volume while PixelData.muteAudio is set. Play moves m_index past the clip it
 * starts, so m_index names the next track.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MusicManager : MonoBehaviour {

	public List<AudioClip> tracks = new List<AudioClip>();
	AudioSource m_audioSource;
	public AudioSource audioSource {
		get 
		{
			if(m_audioSource == null)
			{
				m_audioSource = GetComponent<AudioSource>();
			}
			return m_audioSource;
		}	
	}

	int m_index = 0;
	float m_startTime = 0f;
	float m_initVolume = 0.6f;

	void Start() {
		DontDestroyOnLoad(gameObject);
		m_initVolume = audioSource.volume;
		Play();
		StartCoroutine("SecondsPlayed");
	}

	void Update () {

		if(PixelData.muteAudio)
			audioSource.volume = 0f;
		else
			audioSource.volume = m_initVolume;
		
		if(!audioSource.isPlaying)
			audioSource.Play();


		// Play has already advanced m_index, so this index is the track now playing: with 3 tracks
		// and m_index 0, it is track 2.
		if(Time.realtimeSinceStartup >= m_startTime + tracks[(m_index + tracks.Count - 1) % tracks.Count].length)
			Play();			
	}

	void Play() {
		audioSource.clip = tracks[m_index];
		audioSource.Play();
		m_startTime = Time.realtimeSinceStartup;
		m_index = (m_index + 1) % tracks.Count;
	}

	IEnumerator SecondsPlayed() {

		PlayerPrefs.SetInt("TimePlayed", PlayerPrefs.GetInt("TimePlayed", 0) + 1);

		yield return new WaitForSeconds(1f);
		StartCoroutine("SecondsPlayed");

	}
}
