using UnityEngine;

/// <summary>
/// Fires the player's missiles: each one spends a held missile and flies from in front of the car
/// along its forward.
/// </summary>
public class WeaponController : MonoBehaviour {
    public GameObject missilePrefab;
    public float missileSpeed = 60;
    public float spawnDistance = 3;

    public void Trigger() {
        CollectableMissileCounter.Instance.RemoveMissile(1);
        Transform car = Car.PlayerCar.transform;
        GameObject missile = Instantiate(missilePrefab, car.position + car.forward * spawnDistance, car.rotation) as GameObject;
        missile.rigidbody.velocity = car.forward * missileSpeed;
    }
}
