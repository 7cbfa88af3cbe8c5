using System;
using UnityEngine;

/// <summary>
/// The car's nitro tank. Once IsActive is set it burns each fixed step, raising the car's top
/// speed, until the tank is empty.
/// </summary>
[Serializable]
public class Nitro {
    public float capacity = 10;
    public float burnPerSecond = 2;
    public float speedMultiplier = 1.5f;
    public float turboPush = 15;

    float amount;
    bool active;
    [NonSerialized]
    Car car;

    public float CurrentAmountNormalized { get { return amount / capacity; } }
    public bool Ready { get { return amount > 0 && !active; } }
    public bool IsActive { get { return active; } set { active = value; } }

    public void SetCar(Car car) {
        this.car = car;
    }

    public void AddNitro(float nitro) {
        amount = Mathf.Clamp(amount + nitro, 0, capacity);
    }

    public void Burn(float deltaTime) {
        if (!active) {
            return;
        }
        amount = Mathf.Max(amount - burnPerSecond * deltaTime, 0);
        if (amount == 0) {
            active = false;
        }
    }

    /// <summary>A turbo pad's push: forward speed at once, with no nitro spent.</summary>
    public void Turboforce() {
        car.rigidbody.AddForce(car.transform.forward * turboPush, ForceMode.VelocityChange);
    }
}
