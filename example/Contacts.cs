using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The example's part of the physics: each step it finds the colliders that the player's car has
/// reached along the road (a collider spans 2 either side of it, or up to its child "End") and
/// delivers the trigger and collision messages that Unity's physics would.
/// </summary>
public class Contacts {
    readonly HashSet<Collider> inside = new HashSet<Collider>();

    public void Step() {
        Car car = Car.PlayerCar;
        if (car == null) {
            return;
        }
        float z = car.transform.position.z;
        foreach (Collider other in Object.FindObjectsOfType<Collider>()) {
            if (other.transform.root == car.transform) {
                continue;
            }
            Transform end = other.transform.Find("End");
            float from = other.transform.position.z - (end == null ? 2 : 0);
            float to = end == null ? other.transform.position.z + 2 : end.position.z;
            bool reached = z >= from && z < to;
            if (reached != inside.Contains(other)) {
                Deliver(car, other, reached ? "Enter" : "Exit");
                if (reached) {
                    inside.Add(other);
                } else {
                    inside.Remove(other);
                }
            } else if (reached && Solid(other)) {
                Deliver(car, other, "Stay");
            }
        }
    }

    static bool Solid(Collider other) {
        return other.tag == "walls" || other.tag == "DynamicObject" || other.tag == "Ground";
    }

    /// <summary>Sends OnCollision{when} to the car for a solid collider, and OnTrigger{when} both
    /// ways for anything but a wall or the ground.</summary>
    public static void Deliver(Car car, Collider other, string when) {
        Collider body = car.GetComponentsInChildren<Collider>()[0];
        if (Solid(other)) {
            Vector3 normal = other.tag == "Ground" ? Vector3.up : -car.transform.forward;
            if (other.tag == "walls") {
                normal = new Vector3(-Mathf.Sign(other.transform.position.x - car.transform.position.x), 0, 0);
            }
            Collision hit = new Collision { collider = other, relativeVelocity = car.rigidbody.velocity };
            hit.contacts = new[] { new ContactPoint { otherCollider = other, normal = normal, point = car.transform.position - normal } };
            car.gameObject.SendMessage("OnCollision" + when, hit);
        }
        if (other.tag != "walls" && other.tag != "Ground" && when != "Stay") {
            other.gameObject.SendMessage("OnTrigger" + when, body);
            car.gameObject.SendMessage("OnTrigger" + when, other);
        }
    }
}
