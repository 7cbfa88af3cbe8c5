/*
 * Creates a child "audioTransform" holding a looping engine source and a one-shot crash source.
 * Both volumes are scaled by data_exchange.SoundVolume, and the engine pitch follows the car's
 * speed.
 */
using UnityEngine;

public class carAudioController : MonoBehaviour
{
		public AudioClip engineClip;
		public float engineVolume = 1.0f;
		public float pitchMin = 0.1f;
		public float pitchMax = 1.2f;

		public AudioClip crashClip;
		public float crashVolume = 1.0f;
		public float minDistance = 5.0f;

		private Car thisCar;
		private float speeFactor;
		private AudioSource audioEngine;
		private AudioSource audioCrash;
		private GameObject audioTransform;	

		// Use this for initialization
		void Start ()
		{
				createAudioEngine ();
				// Must run after createAudioEngine, which creates the audioTransform the crash
				// source is added to.
				createAudioCrash ();
		}
	
		// Update is called once per frame
		void Update ()
		{
				speeFactor = thisCar.GetSpeedFactor;
				// Lerp clamps the factor. With the defaults, 0.5 gives 0.1 + 0.5*1.1 = 0.65.
				audioEngine.pitch = Mathf.Lerp (pitchMin, pitchMax, speeFactor);		
		}
	
		private void createAudioEngine(){
				thisCar = gameObject.GetComponent<Car> ();
				audioTransform = new GameObject ("audioTransform");
				audioTransform.transform.parent = transform;
				audioTransform.transform.localPosition = new Vector3 (0, 0, 0);
				audioTransform.transform.localRotation = Quaternion.identity;
				audioEngine = audioTransform.AddComponent<AudioSource> ();
				audioEngine.clip = engineClip;
				audioEngine.loop = true;
				audioEngine.volume = engineVolume * FindObjectOfType<data_exchange>().SoundVolume;
				audioEngine.minDistance = minDistance;
				// The engine loop plays only when a clip is set and the car's player object is
				// tagged "Player".
				if (engineClip && thisCar.getPlayer ().transform.tag == "Player") {
						audioEngine.Play ();
				}
		}

		private void createAudioCrash ()
		{
				thisCar = gameObject.GetComponent<Car> ();
				audioCrash = audioTransform.AddComponent<AudioSource> ();
				audioCrash.clip = crashClip;
				audioCrash.loop = false;
				audioCrash.volume = crashVolume * FindObjectOfType<data_exchange>().SoundVolume;
				audioCrash.minDistance = minDistance;
		}

		public void playCrash ()
		{
				// Relies on Start having created audioCrash.
				if (crashClip) {
						audioCrash.Play ();
				}
		}


}
