// A stand-in for the Unity engine: physics bodies and contacts, input, time, the camera, sound,
// particles, animation and UI text. It draws nothing and detects no collisions: the host side
// (Host.cs) steps the bodies and sends the contacts.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ForceMode2D { Force, Impulse }

    public enum ForceMode { Force, Impulse }

    public class Rigidbody2D : Component
    {
        internal Vector2 force, impulse;
        internal float torque;

        public Vector2 velocity { get; set; }
        /// <summary>
        /// Degrees per second about z.
        /// </summary>
        public float angularVelocity { get; set; }
        public bool isKinematic { get; set; }

        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
        {
            if (mode == ForceMode2D.Force) this.force += force;
            else impulse += force;
        }

        public void AddTorque(float torque) => this.torque += torque;
    }

    public class Rigidbody : Component
    {
        internal Vector3 force, impulse;

        public Vector3 velocity { get; set; }
        public bool isKinematic { get; set; }

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            if (mode == ForceMode.Force) this.force += force;
            else impulse += force;
        }
    }

    public static class Physics2D
    {
        public static Vector2 gravity { get; set; } = new Vector2(0, -9.81f);
    }

    public static class Physics
    {
        public static Vector3 gravity { get; set; } = new Vector3(0, -9.81f, 0);
    }

    public class Collider2D : Component
    {
        /// <summary>
        /// A disabled collider touches nothing: the host sends no 2D contact with its object.
        /// </summary>
        public bool enabled { get; set; } = true;
    }

    public class Collider : Component
    {
    }

    public class CharacterController : Collider
    {
    }

    public class Collision2D
    {
        internal Collision2D(GameObject other)
        {
            gameObject = other;
        }

        public GameObject gameObject { get; }
    }

    public class Collision
    {
        internal Collision(GameObject other)
        {
            gameObject = other;
        }

        public GameObject gameObject { get; }
    }

    public enum KeyCode { Space, A, D, W, S, I, K, J, L, U, O, UpArrow, DownArrow, LeftArrow, RightArrow, Alpha1, Alpha2 }

    /// <summary>
    /// Reads the keys and the mouse that the host set for this frame.
    /// </summary>
    public static class Input
    {
        internal static HashSet<KeyCode> held = new HashSet<KeyCode>(), heldBefore = new HashSet<KeyCode>();
        internal static Vector3 mouse, mouseBefore;

        public static Vector3 mousePosition => mouse;

        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => held.Contains(key) && !heldBefore.Contains(key);
        public static bool GetKeyUp(KeyCode key) => !held.Contains(key) && heldBefore.Contains(key);
        public static bool GetKey(string name) => GetKey(Code(name));
        public static bool GetKeyDown(string name) => GetKeyDown(Code(name));
        public static bool GetKeyUp(string name) => GetKeyUp(Code(name));

        static KeyCode Code(string name) => Enum.Parse<KeyCode>(char.IsDigit(name[0]) ? "Alpha" + name : name, true);

        /// <summary>
        /// "Horizontal" is +1 for D or the right arrow and -1 for A or the left arrow; "Mouse Y" is
        /// the mouse's upward movement since the frame before.
        /// </summary>
        public static float GetAxis(string axisName)
        {
            if (axisName == "Mouse Y") return mouse.y - mouseBefore.y;
            return (GetKey(KeyCode.D) || GetKey(KeyCode.RightArrow) ? 1 : 0) - (GetKey(KeyCode.A) || GetKey(KeyCode.LeftArrow) ? 1 : 0);
        }
    }

    public static class Time
    {
        public static float timeScale { get; set; } = 1;
        public static float deltaTime => 0.02f * timeScale;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public enum CursorLockMode { None, Locked }

    public static class Cursor
    {
        public static CursorLockMode lockState { get; set; }
        public static bool visible { get; set; } = true;
    }

    /// <summary>
    /// An orthographic camera of size 5 on a 1920x1080 screen.
    /// </summary>
    public class Camera : Behaviour
    {
        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 centre = transform.position;
            return new Vector3(centre.x + (position.x - 960) * 5 / 540, centre.y + (position.y - 540) * 5 / 540, centre.z + position.z);
        }
    }

    /// <summary>
    /// Keeps the values set, so the host can read them.
    /// </summary>
    public class Animator : Behaviour
    {
        public readonly Dictionary<string, bool> values = new Dictionary<string, bool>();

        public void SetBool(string name, bool value) => values[name] = value;
        public void SetTrigger(string name) => values[name] = true;
    }

    public class AudioClip : Object
    {
    }

    /// <summary>
    /// Keeps the clips played, so the host can read them.
    /// </summary>
    public class AudioSource : Behaviour
    {
        public readonly List<AudioClip> played = new List<AudioClip>();

        public void PlayOneShot(AudioClip clip) => played.Add(clip);
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class Canvas : Behaviour
    {
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text { get; set; }
        public int fontSize { get; set; }
    }
}
