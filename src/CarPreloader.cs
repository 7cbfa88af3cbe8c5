using UnityEngine;

/// <summary>
/// Spawns the active character's car, the prefab in Resources named after it, at this object's
/// pose, and hands it to the Boost button.
/// </summary>
public class CarPreloader : MonoBehaviour {
    void Start() {
        data_exchange data = FindObjectOfType<data_exchange>();
        GameObject prefab = Resources.Load(data.CharacterActive.Name) as GameObject;
        GameObject car = Instantiate(prefab, transform.position, transform.rotation) as GameObject;
        Boost boost = FindObjectOfType<Boost>();
        if (boost != null) {
            boost.setCar(car.GetComponent<Car>());
        }
    }
}
