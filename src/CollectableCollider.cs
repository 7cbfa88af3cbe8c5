/*
 * Base pickup that reacts only to the player car. On the first touch it hides itself, stops the
 * idle particles, plays the collect particles and the sound at the main camera, then calls the
 * Collect hook that subclasses override.
 */
using UnityEngine;

[AddComponentMenu("Collectable/DoNotUse")]
public class CollectableCollider : MonoBehaviour
{
	public ParticleSystem[] particlesBeforeCollect;
	public ParticleSystem[] particlesOnCollect;
	public AudioClip SoundToPlay;
	
	bool triggered = false;
	
	void OnEnable()
	{
		triggered = false;
	}
	
	void Start()
	{
		// Starts the idle particles and stops the collect particles. Awake repeats this so the
		// state holds before and after Start.
		ToggleParticles(false, true);
		ToggleParticles(true, false);
	}
	
	void Awake()
	{
		ToggleParticles(false, true);
		ToggleParticles(true, false);
	}
	
	void ToggleParticles(bool bOnCollect, bool bActive)
	{
		ParticleSystem[] particles = bOnCollect ? particlesOnCollect : particlesBeforeCollect;
		// A missing array logs a warning and leaves those particles alone.
		if(particles == null)
		{
			Debug.LogWarning("CollectableCollider does not have particle system to play.");
			return;
		}
		
		foreach (ParticleSystem particle in particles)
		{
			if(bActive)
			{
				particle.Play();
			}
			else
			{
				particle.Stop();
			}
		}
	}
	
	void OnTriggerEnter(Collider collider)
	{
		// Compares root objects, so any child collider of the player car counts.
		if (collider.gameObject.transform.root.gameObject == Car.PlayerCar.gameObject)
		{
			calledFromTrigger(collider);
		}
	}
		
	void calledFromTrigger(Collider other){
		// The flag blocks repeat collection. OnEnable clears it, so a re-enabled pickup works
		// again.
		if(!triggered)
		{			
			triggered = true;
			gameObject.SetActive(false);
			ToggleParticles(false, false);
			ToggleParticles(true, true);
			AudioSource.PlayClipAtPoint(SoundToPlay, Camera.main.transform.position);
			Collect(other);	
		}
	}
	
	virtual protected void Collect(Collider collider)
	{
		Debug.LogWarning("CollectableCollider::Collide() expect to be overriden.");
	}
}
