/*
 * Supplies throttle, steering and brake values to a car through the abstract CarInput. NpcInput
 * only reports values an AI writes into its properties. PlayerCarInput reads the keyboard axes on
 * desktop, and touches or the accelerometer on Android and iOS. On touch devices the steer value
 * is kept between calls so it can ease toward its target across frames.
 */
using UnityEngine;

public abstract class CarInput {
    public abstract float GetThrottle();
    public abstract float GetSteer();
    public abstract bool NeedBrake();
}

public class NpcInput : CarInput {
    public enum Turn {
        None,
        Left,
        Right
    }

    Turn turning;
    bool breaking;
    float throttle;
    float steer;

    public Turn Turning { get { return turning; } set { turning = value; } }
    public bool Breaking { set { breaking = value; } }
    public float Throttle { get { return throttle; } set { throttle = value; } }

    public override float GetThrottle() {
        return throttle;
    }

    public override float GetSteer() {
        // Left maps to +1 and Right to -1, and anything else centres the wheel.
        if (turning == Turn.Left) {
            steer = 1;
        } else if (turning == Turn.Right) {
            steer = -1;
        } else {
            steer = 0;
        }

        return steer;

    }

    public override bool NeedBrake() {
        return breaking;
    }
}

public class PlayerCarInput : CarInput {
    bool usesAccelerometerControls = false;
    bool enableBrakeButton = false;

    float steer;
    float steeringSensitivity = 5;

    public float SteeringSensitivity { set { steeringSensitivity = value; } }

    public override float GetThrottle() {
        float throttle = 0;

        switch (Application.platform) {
            case RuntimePlatform.Android:
            case RuntimePlatform.IPhonePlayer:

                // With accelerometer controls, no touch gives full throttle and a touch anywhere
                // gives -1.
                if (usesAccelerometerControls) {
                    throttle = Input.touchCount == 0 ? 1 : -1;
                } else {
                    bool brakeApplied = false;
                    for (int i = 0; i < Input.touchCount; ++i) {
                        Vector2 normalizedPos = Vector2.zero;
                        normalizedPos.x = Input.touches[i].position.x / Screen.width;
                        normalizedPos.y = Input.touches[i].position.y / Screen.height;

                        // A touch brakes only if its normalized height is below this range. With
                        // the brake button on, a touch at y=100 on a 1000-pixel-high screen (0.1)
                        // brakes, so throttle becomes -1.
                        float brakeButtonRange = enableBrakeButton ? 0.2f : 0;
                        brakeApplied |= normalizedPos.y < brakeButtonRange;
                    }

                    throttle = !brakeApplied ? 1 : -1;
                }

                break;
            default:
                throttle = Input.GetAxis("Vertical");
                break;
        }

        return throttle;
    }

    public override float GetSteer() {
        switch (Application.platform) {
            case RuntimePlatform.Android:
            case RuntimePlatform.IPhonePlayer:
                if (usesAccelerometerControls) {
                    float accelerometerSensitivityRange = 0.1f;
                    float accelerometerSensitivity = 3f;

                    steer = 0;
                    // Tilt of 0.1 or less is a dead zone. Above it the reading is scaled by 3,
                    // clamped and negated, so an acceleration.y of 0.2 gives a steer of -0.6.
                    if (Mathf.Abs(Input.acceleration.y) > accelerometerSensitivityRange) {
                        steer = -Mathf.Clamp(Input.acceleration.y * accelerometerSensitivity, -1f, 1f);
                    } else {
                        steer = 0;
                    }
                } else {
                    bool steerApplied = false;
                    for (int i = 0; i < Input.touchCount; ++i) {
                        Vector2 normalizedPos = Vector2.zero;
                        normalizedPos.x = Input.touches[i].position.x / Screen.width;
                        normalizedPos.y = Input.touches[i].position.y / Screen.height;

                        // Touches in the left fifth of the screen ease steer toward -1 and touches
                        // in the right fifth ease it toward +1, each by Time.deltaTime times
                        // steeringSensitivity per call.
                        float controlButtonRange = 0.2f;
                        if (normalizedPos.x < controlButtonRange) {
                            steerApplied = true;
                            steer = Mathf.Lerp(steer, -1, Time.deltaTime * steeringSensitivity);
                        } else if (normalizedPos.x > (1 - controlButtonRange)) {
                            steerApplied = true;
                            steer = Mathf.Lerp(steer, 1, Time.deltaTime * steeringSensitivity);
                        }
                    }

                    // With no steering touch, the stored value eases back toward zero at a fixed
                    // rate of 5.
                    if (!steerApplied) {
                        steer = Mathf.Lerp(steer, 0, Time.deltaTime * 5);
                    }
                }

                break;

            default:
                steer = Input.GetAxis("Horizontal");
                break;
        }

        return steer;
    }

    public override bool NeedBrake() {
        // For the player, braking is read only from the space key, on every platform.
        return Input.GetKey(KeyCode.Space);
    }
}
