// A stand-in for the Unity engine: the host side, what Unity's player does. It holds the scene,
// ticks frames, steps the bodies, sends the contacts and loads a new scene. Nothing in src/ calls it;
// the example and the tests do.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal static readonly List<Object> destroyed = new List<Object>();
        internal static readonly List<(MonoBehaviour owner, IEnumerator routine, double until)> routines = new List<(MonoBehaviour, IEnumerator, double)>();
        static readonly List<(string message, GameObject a, GameObject b)> contacts = new List<(string, GameObject, GameObject)>();
        static double time;

        /// <summary>
        /// The cursor in pixels from the next frame on.
        /// </summary>
        public static Vector3 mouse;

        /// <summary>
        /// Queues a contact for the next frame's physics step. Both objects get the message, each with
        /// the other's collider (triggers) or a collision holding the other object.
        /// </summary>
        public static void Contact(string message, GameObject a, GameObject b) => contacts.Add((message, a, b));

        /// <summary>
        /// One frame of 0.02 s times Time.timeScale, with these keys held.
        /// </summary>
        public static void Frame(params KeyCode[] keys)
        {
            time += Time.deltaTime;
            Input.heldBefore = Input.held;
            Input.held = new HashSet<KeyCode>(keys);
            Input.mouseBefore = Input.mouse;
            Input.mouse = mouse;

            foreach (var behaviour in Behaviours().Where(b => !b.awoken))
            {
                behaviour.awoken = true;
                Call(behaviour, "Awake");
            }
            foreach (var behaviour in Behaviours().Where(b => !b.started))
            {
                behaviour.started = true;
                Call(behaviour, "Start");
            }
            foreach (var behaviour in Behaviours()) Call(behaviour, "FixedUpdate");
            Step(Time.deltaTime);
            foreach (var (message, a, b) in contacts.ToArray())
            {
                if (message.EndsWith("2D") && (Disabled(a) || Disabled(b))) continue;
                a.SendMessage(message, With(message, b));
                b.SendMessage(message, With(message, a));
            }
            contacts.Clear();
            foreach (var behaviour in Behaviours()) Call(behaviour, "Update");
            foreach (var entry in routines.ToArray())
            {
                if (time < entry.until - 1e-4) continue;
                routines.Remove(entry);
                if (scene.Contains(entry.owner.gameObject)) Run(entry.owner, entry.routine);
            }
            foreach (var obj in destroyed)
            {
                if (obj is GameObject gameObject) scene.RemoveAll(o => IsUnder(o, gameObject));
                else ((Component)obj).gameObject.components.Remove((Component)obj);
            }
            destroyed.Clear();
        }

        /// <summary>
        /// A new scene: every object goes but those given to DontDestroyOnLoad and their children.
        /// </summary>
        public static void LoadScene()
        {
            scene.RemoveAll(o => !IsKept(o));
            routines.RemoveAll(r => !scene.Contains(r.owner.gameObject));
            contacts.Clear();
            destroyed.Clear();
        }

        static bool IsUnder(GameObject o, GameObject root) => o == root || o.transform.parent != null && IsUnder(o.transform.parent.gameObject, root);
        static bool IsKept(GameObject o) => o.kept || o.transform.parent != null && IsKept(o.transform.parent.gameObject);

        static bool Disabled(GameObject o) => o.GetComponent<Collider2D>() is { enabled: false };

        static MonoBehaviour[] Behaviours() => scene.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToArray();

        static object With(string message, GameObject other)
        {
            bool is2D = message.EndsWith("2D");
            if (message.Contains("Trigger")) return is2D ? other.GetComponent<Collider2D>() : other.GetComponent<Collider>();
            return is2D ? new Collision2D(other) : new Collision(other);
        }

        /// <summary>
        /// Gravity and the frame's forces grow the velocity of each body that is not kinematic, and
        /// the velocity moves it; a kinematic body stays where it is. Mass is 1.
        /// </summary>
        static void Step(float dt)
        {
            foreach (var body in scene.Select(o => o.GetComponent<Rigidbody2D>()).Where(b => b != null))
            {
                if (!body.isKinematic)
                {
                    body.velocity += Physics2D.gravity * dt + body.force * dt + body.impulse;
                    body.transform.position += (Vector3)(body.velocity * dt);
                    body.angularVelocity += body.torque * dt;
                    body.transform.rotation = Quaternion.AngleAxis(body.angularVelocity * dt, Vector3.forward) * body.transform.rotation;
                }
                body.force = body.impulse = new Vector2();
                body.torque = 0;
            }
            foreach (var body in scene.Select(o => o.GetComponent<Rigidbody>()).Where(b => b != null))
            {
                if (!body.isKinematic)
                {
                    body.velocity += Physics.gravity * dt + body.force * dt + body.impulse;
                    body.transform.position += body.velocity * dt;
                }
                body.force = body.impulse = new Vector3();
            }
        }

        /// <summary>
        /// Runs a coroutine up to its next wait, then keeps it until that much game time has passed.
        /// </summary>
        internal static void Run(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext()) routines.Add((owner, routine, time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
        }

        internal static void Call(MonoBehaviour behaviour, string methodName, object value = null)
        {
            var method = behaviour.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            method?.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : new[] { value }, null);
        }
    }
}
