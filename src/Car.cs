using UnityEngine;

/// <summary>
/// Drives the car from a CarInput: the player's keys, touch or tilt, or an NPC car's NpcInput.
/// Throttle pushes along the car's forward up to its top speed, which nitro raises while it burns.
/// </summary>
[AddComponentMenu("Car/Car")]
public class Car : MonoBehaviour {
    public enum Driver {
        Player,
        Npc
    }

    public static Car PlayerCar;

    public Driver carDriver = Driver.Player;
    public float topSpeed = 30;
    public float acceleration = 15;
    public float brakeDeceleration = 30;
    /// <summary>Degrees a second at full steer.</summary>
    public float steerSpeed = 90;
    /// <summary>0 to 1: the share of speed a dynamic object's hit leaves to the car.</summary>
    public float resistance = 0.5f;
    public Nitro Nitro = new Nitro();
    public Shield Shield = new Shield();

    CarInput input;
    float stearMult = 1;
    float steer;
    int contacts;
    Vector3 startPosition;
    Quaternion startRotation;

    public float StearMult { get { return stearMult; } set { stearMult = value; } }
    public float CurrentVelocity { get { return rigidbody.velocity.magnitude; } }
    public float GetSpeedFactor { get { return Mathf.Clamp01(CurrentVelocity / topSpeed); } }
    public float Steer { get { return steer; } }
    public bool InAir { get { return contacts == 0; } }
    public float GetResistance { get { return resistance; } }

    void Awake() {
        if (carDriver == Driver.Player) {
            input = new PlayerCarInput();
            PlayerCar = this;
        } else {
            input = new NpcInput();
        }
        Nitro.SetCar(this);
    }

    void Start() {
        startPosition = transform.position;
        startRotation = transform.rotation;
    }

    void FixedUpdate() {
        Nitro.Burn(Time.deltaTime);
        float top = Nitro.IsActive ? topSpeed * Nitro.speedMultiplier : topSpeed;
        float forwardSpeed = Vector3.Dot(rigidbody.velocity, transform.forward);
        bool brake = input.NeedBrake();
        float change = brake ? brakeDeceleration : acceleration;
        float target = brake ? 0 : input.GetThrottle() * top;
        // Eases the forward speed toward the target, at most change per second.
        rigidbody.AddForce(transform.forward * Mathf.Clamp(target - forwardSpeed, -1, 1) * change * rigidbody.mass);

        steer = input.GetSteer() * stearMult;
        Quaternion turn = Quaternion.AngleAxis(steer * steerSpeed * Time.deltaTime, Vector3.up);
        transform.rotation = turn * transform.rotation;
        rigidbody.velocity = turn * rigidbody.velocity;
    }

    void OnCollisionEnter(Collision collision) {
        contacts++;
    }

    void OnCollisionExit(Collision collision) {
        contacts--;
    }

    public Car getPlayer() {
        return PlayerCar;
    }

    /// <summary>Back at rest on the pose the car started from.</summary>
    public void resetPosition() {
        transform.position = startPosition;
        transform.rotation = startRotation;
        rigidbody.velocity = Vector3.zero;
    }
}
