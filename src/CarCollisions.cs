/*
 * Handles the car's physics contacts. Wall hits push the car back, add drag and blend its heading
 * toward a deflection angle for a short time. Hits on dynamic objects slow the car unless a shield
 * absorbs them. OnCollisionEnter acts only after SetCamera has supplied a camera. The wall handler
 * raises collisionEvent and impactEvent, which FixedUpdate reads on each physics step.
 */
using UnityEngine;

public class CarCollisions : MonoBehaviour
{
		public float maxAngle;
		public GameObject collision_fx;
		public float maxDuration = 1f;
		public float bounceImpulse = 2f;
		public float impactDrag = 1f;
		public float stearFactor = 0.4f;
		public float maxImpactVelocity = 30.0f;
		public float minImpactVelocity = 10.0f;

		private CarCamera playerCamera;
		private Car car;
		private bool updateRotation;
		private float timer;
		private Vector3 ContactNormal;
		private Quaternion TargetRot;
		private Quaternion Rot;
		private Vector3 impactVelocity;
		private float impactFactor;
		private bool collisionEvent;
		private bool impactEvent;
		private float stear;
		private animationsController animCtrl;
		private Vector3 dragImpact;
		private Vector3 drag;
		private float time;
		private carAudioController audioController;
		// Use this for initialization
		void Awake ()
		{
				car = GetComponent<Car> ();
				animCtrl = GetComponent<animationsController> ();
				audioController = GetComponent<carAudioController> ();
		}

		void FixedUpdate ()
		{
				if (collisionEvent) {
						// While collisionEvent is up, this pushes against the forward axis in
						// proportion to speed squared and mass. For example, mass 1000 at 20 m/s
						// with impactDrag 1 gives 400*1000*0.05 = 20000.
						dragImpact = -1f * transform.forward * rigidbody.velocity.sqrMagnitude * rigidbody.mass * 0.05f * impactDrag;
						dragImpact -= Vector3.up * rigidbody.mass;
						rigidbody.AddForce (dragImpact);
				}

				if (impactEvent) {
						// The recovery window scales with impact strength. With impactFactor 0
						// this test fails at once, and the else branch only restores steering.
						if (timer < maxDuration * impactFactor) {
								timer += Time.deltaTime;
								float t = Mathf.Clamp01 (timer / (maxDuration * impactFactor));
								Rot = Quaternion.Slerp (Rot, TargetRot, 10.0f * impactFactor * Time.deltaTime);
								// At t 0 the car takes the deflected rotation Rot. As t nears 1 it
								// keeps its own physics rotation, so the override fades out.
								transform.rotation = Quaternion.Slerp (Rot, transform.rotation, t);
								stear = Mathf.Lerp (stear, 1.0f, t);
								car.StearMult = stear;
						} else {
								stear = 1.0f;
								car.StearMult = stear;
								timer = 0.0f;
								impactEvent = false;
						}
				}
		}

		void OnCollisionEnter (Collision collision)
		{
				// This is applied on every collision, before the camera check.
				rigidbody.angularDrag = 50.0f;
				// Cars that never received a camera through SetCamera get no impact handling.
				if (playerCamera == null) {
						return;
				}
				foreach (ContactPoint contact in collision.contacts) {
						// The wall handler sets collisionEvent, so later contacts in the same
						// collision are skipped. Dynamic hits do not set it and can run once per
						// contact.
						if (contact.otherCollider.tag == "walls" && !collisionEvent) {
								calculateWallCollision (collision, contact);
								if (audioController) {
										audioController.playCrash ();
								}
						}
						if (contact.otherCollider.tag == "DynamicObject" && !collisionEvent) {
								calculateDynamicObjectCollision (collision, contact);
								if (audioController) {
										audioController.playCrash ();
								}
						}
				}


		}

		void calculateWallCollision (Collision collision, ContactPoint contact)
		{
				impactVelocity = collision.relativeVelocity;
				playerCamera.DoShake (impactVelocity.magnitude);
				// Maps the hit speed onto 0..1 between the min and max impact velocities. With
				// defaults 10 and 30, a speed of 20 gives 0.5 and anything at or below 10 gives 0.
				impactFactor = Mathf.Clamp01 ((impactVelocity.magnitude - minImpactVelocity) / (maxImpactVelocity - minImpactVelocity));
				ContactNormal = (contact.normal - Vector3.Project (contact.normal, Vector3.up)).normalized;
				Vector3 forwardFlat = transform.forward - Vector3.Project (transform.forward, Vector3.up);
				// The sign of the vertical cross product shows which side the flattened wall
				// normal lies on, and it picks the turn direction.
				float sign = Mathf.Sign (Vector3.Cross (forwardFlat, ContactNormal).y);
				Vector3 tangent = Quaternion.AngleAxis (-90 * sign, Vector3.up) * ContactNormal;
				float collisionAngle = Vector3.Angle (forwardFlat, tangent);
				// Strength widens the turn: angle 20, maxAngle 1 and impactFactor 0.5 give 30
				// degrees.
				collisionAngle += maxAngle * collisionAngle * impactFactor;
				TargetRot = transform.rotation * Quaternion.AngleAxis (sign * collisionAngle, transform.up);
				Rot = transform.rotation;
				// Clamp01 of the speed is 1 at any speed of 1 or more. A backward push of the same
				// size is added next.
				Vector3 bouncePower = contact.normal * bounceImpulse * Mathf.Clamp01 (impactVelocity.magnitude) * impactFactor;
				bouncePower += -transform.forward * bouncePower.magnitude;
				GameObject instance = Instantiate (collision_fx, contact.point + ContactNormal * 0.5f, Quaternion.identity) as GameObject;
				instance.transform.parent = transform;
				rigidbody.AddForce (bouncePower, ForceMode.VelocityChange);
				stear = stearFactor;
				updateRotation = true;

				collisionEvent = true;
				impactEvent = true;
				if(animCtrl!=null){
					animCtrl.playImpact();
				}
		}
		
		void calculateDynamicObjectCollision (Collision collision, ContactPoint contact)
		{
				PlayAnimOnTrigger triggerAnim = collision.collider.gameObject.GetComponent<PlayAnimOnTrigger> ();
				// A charged shield takes the hit instead: no effect and no slowdown, though the
				// caller still plays the crash sound.
				if (car.Shield.shieldCount > 0) {
						car.Shield.ShieldImpact ();
						return;
				}
				ContactNormal = (contact.normal - Vector3.Project (contact.normal, Vector3.up)).normalized;
				GameObject instance = Instantiate (collision_fx, contact.point + -ContactNormal * 0.25f, Quaternion.identity) as GameObject;
				instance.transform.parent = transform;
				if (triggerAnim != null) {
						float playerResistance = car.GetResistance;
						float resistance = 1.0f - triggerAnim.ImpactPower;
						// Higher player resistance keeps more speed. ImpactPower 0.4 with
						// resistance 0.5 gives Lerp(0.6, 1, 0.5) = 0.8 of the current velocity.
						float resultResistance = Mathf.Lerp (resistance, 1.0f, playerResistance);
						rigidbody.velocity = rigidbody.velocity * resultResistance;

						if(animCtrl!=null){
							animCtrl.playImpact();
						}
				}
				
		}
		/// <summary>
		/// Keeps collisionEvent true while touching walls and clears it on contact with anything
		/// else. This is the only place that clears it.
		/// </summary>
		void OnCollisionStay (Collision collision)
		{
				if (playerCamera != null) {
						if (collision.collider.tag == "walls") {
								collisionEvent = true;
						} else {
								collisionEvent = false;
						}
				}
		}

		public void SetCamera (CarCamera playerCamera)
		{
				this.playerCamera = playerCamera;
		}
		
		void OnTriggerEnter (Collider other)
		{
				if (other.tag == "turbo") {
						car.Nitro.Turboforce ();
				}
		}
		
}
