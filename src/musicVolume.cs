/*
 * Plays this object's AudioSource at the music volume stored on the data_exchange object, setting
 * the volume before Play.
 */
using UnityEngine;

public class musicVolume : MonoBehaviour {
	new AudioSource audio;
	data_exchange data;
	// Use this for initialization
	void Awake () {
		audio = gameObject.GetComponent<AudioSource> ();
	}
	void Start () {


		data = GameObject.Find ("data_exchange").GetComponent<data_exchange> ();
		audio.volume = data.MusicVolume;
		audio.Play ();

	}
}
