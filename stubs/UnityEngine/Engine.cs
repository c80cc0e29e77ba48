// A stand-in for the Unity engine: objects, components, behaviours and transforms. The host side
// (Host.cs) builds the scene from these and sends the messages.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        public override string ToString() => name + " (" + GetType().FullName + ")";

        /// <summary>
        /// The object leaves the scene at the end of the frame.
        /// </summary>
        public static void Destroy(Object obj) => Host.destroyed.Add(obj);

        public static void DontDestroyOnLoad(Object target) => ((target as Component)?.gameObject ?? (GameObject)target).kept = true;
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Host.scene.Add(this);
        }

        public string tag { get; set; } = "Untagged";
        public Transform transform { get; }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type componentType)
        {
            var component = (Component)Activator.CreateInstance(componentType);
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : class => components.OfType<T>().FirstOrDefault();
        public T GetComponentInChildren<T>() where T : class => transform.GetComponentInChildren<T>();

        /// <summary>
        /// Calls the method of that name, private or public, on every script of this object.
        /// </summary>
        public void SendMessage(string methodName, object value)
        {
            // An object with no script that has the method gets no error here, whereas Unity's
            // SendMessage by default logs an error when no receiver is found.
            foreach (var behaviour in components.OfType<MonoBehaviour>().ToArray())
            {
                Host.Call(behaviour, methodName, value);
            }
        }

        public static GameObject Find(string name) => Host.scene.Find(o => o.name == name);
        public static GameObject FindGameObjectWithTag(string tag) => Host.scene.Find(o => o.tag == tag);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public override string name
        {
            get => gameObject.name;
            set => gameObject.name = value;
        }

        public bool CompareTag(string tag) => gameObject.tag == tag;
        public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();

        public T GetComponentInChildren<T>() where T : class =>
            GetComponent<T>() ?? transform.children.Select(c => c.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);

        public T GetComponentInParent<T>() where T : class => GetComponent<T>() ?? transform.parent?.GetComponentInParent<T>();
    }

    public class Behaviour : Component
    {
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        /// <summary>
        /// Returns nothing, unlike Unity, whose StartCoroutine returns a Coroutine.
        /// </summary>
        public void StartCoroutine(IEnumerator routine) => Host.Run(this, routine);
        public void StopAllCoroutines() => Host.routines.RemoveAll(r => r.owner == this);
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class RangeAttribute : Attribute
    {
        /// <summary>
        /// The limits are dropped, unlike Unity's RangeAttribute, which keeps them as min and max.
        /// </summary>
        public RangeAttribute(float min, float max)
        {
        }
    }

    /// <summary>
    /// Keeps its position and rotation relative to its parent, so children move with it.
    /// </summary>
    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;
        Vector3 localPosition;

        public Quaternion localRotation { get; set; } = Quaternion.identity;

        Vector3 parentPosition => parent == null ? new Vector3() : parent.position;
        Quaternion parentRotation => parent == null ? Quaternion.identity : parent.rotation;

        public Vector3 position
        {
            get => parentPosition + parentRotation * localPosition;
            set => localPosition = Quaternion.Inverse(parentRotation) * (value - parentPosition);
        }

        public Quaternion rotation
        {
            get => parentRotation * localRotation;
            set => localRotation = Quaternion.Inverse(parentRotation) * value;
        }

        public Vector3 eulerAngles
        {
            // Only a setter exists here; in Unity, eulerAngles can also be read.
            set => rotation = Quaternion.Euler(value.x, value.y, value.z);
        }

        public Vector3 right => rotation * Vector3.right;
        public Vector3 forward => rotation * Vector3.forward;

        /// <summary>
        /// Setting it turns the object the shortest way so that its up points there.
        /// </summary>
        public Vector3 up
        {
            get => rotation * Vector3.up;
            set
            {
                // The turn starts from the current up and keeps any spin about it. Unity's setter
                // instead sets the rotation to FromToRotation(Vector3.up, value).
                var axis = Vector3.Cross(up, value);
                float angle = MathF.Atan2(axis.magnitude, Vector3.Dot(up, value)) * 180 / MathF.PI;
                rotation = Quaternion.AngleAxis(angle, axis.magnitude < 1e-6f ? forward : axis) * rotation;
            }
        }

        /// <summary>
        /// Setting it keeps the world position and rotation.
        /// </summary>
        public Transform parent
        {
            get => parentTransform;
            set
            {
                Vector3 worldPosition = position;
                Quaternion worldRotation = rotation;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = worldPosition;
                rotation = worldRotation;
            }
        }

        public void Rotate(float xAngle, float yAngle, float zAngle) => localRotation = localRotation * Quaternion.Euler(xAngle, yAngle, zAngle);
        public void Rotate(Vector3 eulers) => Rotate(eulers.x, eulers.y, eulers.z);
        public void Translate(float x, float y, float z) => Translate(new Vector3(x, y, z));
        public void Translate(Vector3 translation) => position = position + rotation * translation;
    }
}
