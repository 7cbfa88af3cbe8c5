/*
 * Feeds the Car's speed and smoothed steering into Animator parameters on each physics step. It
 * also raises a short "impact" flag on hits or on landing after a long jump.
 */
using UnityEngine;
using System.Collections;

public class animationsController : MonoBehaviour
{

		public Animator animator;
		private Car car;
		private float velocity;
		private float steer;
		private bool inAir;
		private bool airProcessing;
		private float timeCount;
		public float turnSpeed = 0.5f;
		public float InAirTime = 0.8f;

		// Use this for initialization
		void Start ()
		{		
				car = GetComponent<Car> ();
		}
		
		void FixedUpdate ()
		{
				if (car == null) {
						return;
				}
				velocity = car.CurrentVelocity;
				inAir = car.InAir;
				// Smooths the steering toward the car's value at turnSpeed per second instead of
				// snapping to it.
				steer = Mathf.Lerp (steer, car.Steer, turnSpeed * Time.deltaTime);
				animator.SetFloat ("velocity", velocity);
				animator.SetFloat ("turning", steer);
				// Airtime past InAirTime starts the landing routine once. airProcessing blocks a
				// second start until it finishes.
				if (inAir && !airProcessing) {
						timeCount += Time.deltaTime;
						if (timeCount > InAirTime) {
								airProcessing = true;								
								StartCoroutine ("processInAir");
								timeCount = 0;
						}
				} else if (!inAir) {
						timeCount = 0;
				}

		}

		public void playImpact ()
		{
				// Hits are ignored while the jump_impact state is already playing.
				if (animator.GetCurrentAnimatorStateInfo (0).IsName ("jump_impact")) {
						return;
				}
				
				StartCoroutine ("processImpact");
		}

		IEnumerator processImpact ()
		{
				animator.SetBool ("impact", true);
				// The yielded bool is not a wait instruction, so the coroutine resumes next frame
				// and clears the flag.
				yield return animator.GetCurrentAnimatorStateInfo (0).IsName ("jump_impact");
				animator.SetBool ("impact", false);
		}

		IEnumerator processInAir ()
		{
				// Waits until FixedUpdate reports the car is grounded.
				while (inAir) {
						yield return null;
				}
				animator.SetBool ("impact", true);
				yield return animator.GetCurrentAnimatorStateInfo (0).IsName ("jump_impact");
				animator.SetBool ("impact", false);
				airProcessing = false;
		}
	

}
