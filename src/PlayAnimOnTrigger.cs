using UnityEngine;

/// <summary>
/// A dynamic object: it plays its Animator's state when something enters its trigger, and
/// ImpactPower, 0 to 1, is the share of speed a car's hit on it takes.
/// </summary>
public class PlayAnimOnTrigger : MonoBehaviour {
    public float ImpactPower = 0.5f;
    public string AnimationName = "hit";

    void OnTriggerEnter(Collider other) {
        GetComponent<Animator>().Play(AnimationName);
    }
}
