// Stand-in for Unity's engine: the built-in components and assets the scripts use. Physics moves
// rigidbodies only; collisions are delivered by the host's caller. Audio, particles, animation,
// rendering and lightmaps keep state only.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
    public enum ForceMode { Force, VelocityChange }

    public class Rigidbody : Component {
        public Vector3 velocity;
        public float mass = 1;
        public float angularDrag = 0.05f;
        Vector3 force, velocityChange;

        public void AddForce(Vector3 f) { force += f; }
        public void AddForce(Vector3 f, ForceMode mode) {
            if (mode == ForceMode.VelocityChange) {
                velocityChange += f;
            } else {
                force += f;
            }
        }

        /// <summary>The fixed step: forces change the velocity, the velocity moves the transform.</summary>
        internal void Step(float deltaTime) {
            // Only the added forces and velocity changes move the body, and no gravity is applied.
            // Unity, unlike this stub, pulls a rigidbody down under gravity by default.
            velocity += force / mass * deltaTime + velocityChange;
            force = velocityChange = Vector3.zero;
            transform.position += velocity * deltaTime;
        }
    }

    public class Collider : Component {
    }

    public struct ContactPoint {
        public Collider otherCollider;
        public Vector3 normal;
        public Vector3 point;
    }

    public class Collision {
        public Collider collider;
        public Vector3 relativeVelocity;
        public ContactPoint[] contacts = new ContactPoint[0];
    }

    public class Renderer : Component {
        public int lightmapIndex;
    }

    public class Camera : Behaviour {
        /// <summary>The first active camera tagged MainCamera.</summary>
        public static Camera main { get { return Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.CompareTag("MainCamera")); } }
    }

    public class Material : Object {
    }

    public class Texture2D : Object {
    }

    public class Skybox : Behaviour {
        public Material material;
    }

    public class LightmapData {
        public Texture2D lightmapFar;
    }

    public static class LightmapSettings {
        public static LightmapData[] lightmaps = new LightmapData[0];
    }

    public class AudioClip : Object {
    }

    public class AudioSource : Behaviour {
        public AudioClip clip;
        public bool loop;
        public float volume = 1, pitch = 1, minDistance = 1;
        public bool isPlaying { get; private set; }
        /// <summary>
        /// isPlaying stays true from here on. In Unity it turns false once a clip that does not
        /// loop has ended.
        /// </summary>
        public void Play() { isPlaying = true; }
        /// <summary>A one-shot sound: nothing to keep.</summary>
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { }
    }

    public class ParticleSystem : Component {
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public struct AnimatorStateInfo {
        internal string state;
        public bool IsName(string name) { return state == name; }
    }

    public class Animator : Behaviour {
        Dictionary<string, object> parameters;
        string state;

        Dictionary<string, object> Parameters { get { return parameters ?? (parameters = new Dictionary<string, object>()); } }
        public void SetFloat(string name, float value) { Parameters[name] = value; }
        public float GetFloat(string name) { return Parameters.TryGetValue(name, out object v) ? (float)v : 0; }
        public void SetBool(string name, bool value) { Parameters[name] = value; }
        public bool GetBool(string name) { return Parameters.TryGetValue(name, out object v) && (bool)v; }
        /// <summary>
        /// The state changes at once here. Unity switches it on the animator's next update.
        /// </summary>
        public void Play(string stateName) { state = stateName; }
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo { state = state }; }
    }

    public class AddComponentMenu : Attribute {
        public AddComponentMenu(string menuName) { }
    }

    public class SerializeField : Attribute {
    }

    public class HideInInspector : Attribute {
    }
}
