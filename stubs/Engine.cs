// Stand-in for the Unity engine, written from what src/ calls: the scene, its objects and
// components, and the frames that send them Unity's messages.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public record struct Vector3(float x, float y, float z);

    public record struct Vector2(float x, float y);

    public record struct Quaternion(float x, float y, float z, float w);

    public class Object
    {
        /// <summary>
        /// Copies the original's GameObject to the scene root, components and field values with it,
        /// and returns the copy, or the copy's matching component.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject source = original as GameObject ?? (original as Component).gameObject;
            GameObject copy = new GameObject();
            copy.components.Clear();
            foreach (Component each in source.components)
            {
                Component clone = (Component)each.MemberwiseClone();
                clone.gameObject = copy;
                clone.awake = clone.started = false;
                copy.components.Add(clone);
            }
            copy.transform.parent = null;
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            copy.activeSelf = source.activeSelf;
            return original is Component component ? copy.components[source.components.IndexOf(component)] as T : copy as T;
        }

        public static void Destroy(Component component)
        {
            component.gameObject.components.Remove(component);
            component.destroyed = true;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public bool activeSelf { get; internal set; } = true;
        public GameObject gameObject => this;
        public Transform transform => (Transform)components[0];

        public GameObject()
        {
            AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public void SetActive(bool value)
        {
            if (activeSelf && !value)
            {
                foreach (MonoBehaviour behaviour in GetComponents<MonoBehaviour>())
                {
                    if (behaviour.awake)
                    {
                        Engine.Send(behaviour, "OnDisable");
                    }
                }
            }
            activeSelf = value;
        }

        /// <summary>
        /// A Transform added in place of the first one replaces it, as a UI object's RectTransform does.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            if (component is Transform && components.Count > 0)
            {
                components[0] = component;
            }
            else
            {
                components.Add(component);
            }
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T[] GetComponents<T>() => components.OfType<T>().ToArray();
    }

    public class Component : Object
    {
        internal bool awake, started, destroyed;
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T[] GetComponents<T>() => gameObject.GetComponents<T>();
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Transform parent;

        public void SetParent(Transform value)
        {
            parent = value;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
    }

    public class MonoBehaviour : Component
    {
        /// <summary>
        /// Calls the named method once, when that much game time has passed.
        /// </summary>
        public void Invoke(string methodName, float time)
        {
            Engine.invokes.Add((this, methodName, Engine.gameTime + time));
        }
    }

    /// <summary>
    /// The host's side of the stand-in: what Unity's player does between the scripts' calls.
    /// </summary>
    public static class Engine
    {
        public static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(MonoBehaviour target, string method, float due)> invokes = new List<(MonoBehaviour, string, float)>();
        internal static float gameTime;

        /// <summary>
        /// Drops the objects of the scene before, as a scene load does.
        /// </summary>
        public static void NewScene()
        {
            objects.Clear();
            invokes.Clear();
            SceneManagement.SceneManager.lastRequested = null;
        }

        /// <summary>
        /// Runs one frame of the given length: Awake, then Start, then Update on active objects,
        /// then the Invokes that are due.
        /// </summary>
        public static void RunFrame(float seconds)
        {
            gameTime += seconds * Time.timeScale;
            foreach (MonoBehaviour behaviour in Behaviours(b => !b.awake))
            {
                behaviour.awake = true;
                Send(behaviour, "Awake");
            }
            foreach (MonoBehaviour behaviour in Behaviours(b => b.awake && !b.started))
            {
                behaviour.started = true;
                Send(behaviour, "Start");
            }
            foreach (MonoBehaviour behaviour in Behaviours(b => b.started))
            {
                Send(behaviour, "Update");
            }
            foreach (var invoke in invokes.FindAll(i => i.due <= gameTime))
            {
                invokes.Remove(invoke);
                Send(invoke.target, invoke.method);
            }
        }

        static List<MonoBehaviour> Behaviours(Predicate<MonoBehaviour> match)
        {
            List<MonoBehaviour> found = new List<MonoBehaviour>();
            foreach (GameObject gameObject in objects.ToArray())
            {
                if (gameObject.activeSelf)
                {
                    found.AddRange(Array.FindAll(gameObject.GetComponents<MonoBehaviour>(), match));
                }
            }
            return found;
        }

        internal static void Send(MonoBehaviour behaviour, string message)
        {
            if (!behaviour.destroyed && behaviour.gameObject.activeSelf)
            {
                behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(behaviour, null);
            }
        }
    }
}
