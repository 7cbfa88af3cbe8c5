using UnityEngine;

/// <summary>
/// Follows the player's car from behind and above, and hands itself to that car's CarCollisions so
/// that its crashes shake it.
/// </summary>
[AddComponentMenu("Car/Camera")]
public class CarCamera : MonoBehaviour {
    public float distance = 8;
    public float height = 3;
    /// <summary>Shake per unit of impact speed, and how fast a shake fades a second.</summary>
    public float shakePerImpact = 0.02f;
    public float shakeFade = 2;

    Car target;
    float shake;

    public float Shake { get { return shake; } }

    void LateUpdate() {
        Car car = Car.PlayerCar;
        if (car == null) {
            return;
        }
        if (car != target) {
            target = car;
            car.GetComponent<CarCollisions>().SetCamera(this);
        }
        Vector3 offset = new Vector3(Random.Range(-shake, shake), Random.Range(-shake, shake), 0);
        transform.position = car.transform.position - car.transform.forward * distance + Vector3.up * height + offset;
        transform.rotation = car.transform.rotation;
        shake = Mathf.MoveTowards(shake, 0, shakeFade * Time.deltaTime);
    }

    public void DoShake(float magnitude) {
        shake = Mathf.Max(shake, magnitude * shakePerImpact);
    }
}
