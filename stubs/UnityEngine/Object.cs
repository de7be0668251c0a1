// Stand-in for the Unity engine (host of the scripts in src/): the object model, with only what they call.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        static bool Alive(Object o) => o is not null && !o.destroyed;

        // A destroyed object compares equal to null, as the scripts' null checks expect.
        public static bool operator ==(Object a, Object b) => Alive(a) || Alive(b) ? ReferenceEquals(a, b) : true;
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => other is Object o && this == o;
        public override int GetHashCode() => base.GetHashCode();

        /// <summary>
        /// Clones the GameObject with its hierarchy and components, re-points the references held
        /// inside the original at their clones, parents the clone and wakes it when active.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Transform parent)
        {
            var clones = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject clone = Copy(original, null, clones);
            clone.name += "(Clone)";
            foreach (Component component in clones.Values.OfType<Component>())
            {
                for (Type type = component.GetType(); type != typeof(Object); type = type.BaseType)
                {
                    foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        // Only fields holding an Object directly are re-pointed, and
                        // MemberwiseClone leaves arrays and lists shared with the original, their
                        // references unchanged, unlike Unity, which copies serialized data and
                        // re-points references inside it.
                        if (field.GetValue(component) is Object value && clones.TryGetValue(value, out Object mapped))
                        {
                            field.SetValue(component, mapped);
                        }
                    }
                }
            }

            clone.transform.parent = parent;
            if (clone.activeInHierarchy)
            {
                clone.Wake();
            }
            return clone;
        }

        static GameObject Copy(GameObject original, Transform parent, Dictionary<Object, Object> clones)
        {
            var copy = new GameObject(original.name, (Transform)original.transform.MemberwiseClone());
            copy.SetActive(original.activeSelf);
            copy.transform.parent = parent;
            clones[original] = copy;
            clones[original.transform] = copy.transform;
            foreach (Component component in original.components.Where(c => c is not Transform))
            {
                var clone = (Component)component.MemberwiseClone();
                clone.awoken = false;
                copy.Attach(clone);
                clones[component] = clone;
            }
            foreach (Transform child in original.transform)
            {
                Copy(child.gameObject, copy.transform, clones);
            }
            return copy;
        }

        /// <summary>Destroys at once; a GameObject takes its children and components with it.</summary>
        public static void Destroy(Object obj)
        {
            if (!Alive(obj))
            {
                return;
            }
            if (obj is GameObject gameObject)
            {
                foreach (Transform child in gameObject.transform.Cast<Transform>().ToList())
                {
                    Destroy(child.gameObject);
                }
                foreach (Component component in gameObject.components.ToList())
                {
                    Destroy(component);
                }
                gameObject.transform.parent = null;
            }
            else if (obj is Component component)
            {
                component.gameObject.components.Remove(component);
                if (component.awoken)
                {
                    // Only OnDestroy is sent here; Unity first sends OnDisable to an enabled
                    // behaviour on an active object.
                    component.Send("OnDestroy");
                }
            }
            // Marked destroyed at once, where Unity waits until the end of the frame.
            obj.destroyed = true;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        bool active = true;

        public Transform transform { get; }
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>Of the component types, only RectTransform is read: it replaces the Transform.</summary>
        public GameObject(string name, params Type[] components)
            : this(name, Array.IndexOf(components, typeof(RectTransform)) >= 0 ? new RectTransform() : new Transform())
        {
        }

        internal GameObject(string name, Transform transform)
        {
            this.name = name;
            this.transform = transform;
            transform.Detach();
            Attach(transform);
        }

        internal void Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T();
            Attach(component);
            if (activeInHierarchy)
            {
                component.Wake();
            }
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>Activating an object wakes what in its hierarchy is now active.</summary>
        public void SetActive(bool value)
        {
            if (active == value)
            {
                return;
            }
            // Deactivating sends nothing here, where Unity sends OnDisable.
            active = value;
            if (activeInHierarchy)
            {
                Wake();
            }
        }

        internal void Wake()
        {
            if (!active)
            {
                return;
            }
            foreach (Component component in components.ToList())
            {
                component.Wake();
            }
            foreach (Transform child in transform.Cast<Transform>().ToList())
            {
                child.gameObject.Wake();
            }
        }
    }

    public class Component : Object
    {
        internal bool awoken;

        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        /// <summary>Awake once, then OnEnable when enabled, as the engine sends them.</summary>
        internal void Wake()
        {
            // Only Awake and OnEnable are ever sent; Unity also sends Start, Update and other
            // messages, which this stub never calls.
            if (!awoken)
            {
                awoken = true;
                Send("Awake");
            }
            if (!destroyed && this is Behaviour { enabled: true })
            {
                Send("OnEnable");
            }
        }

        internal void Send(string message)
        {
            try
            {
                GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes)?.Invoke(this, null);
            }
            catch (TargetInvocationException e)
            {
                // An exception from a message reaches the caller here and stops the remaining
                // wakes; Unity logs it and goes on.
                ExceptionDispatchInfo.Throw(e.InnerException);
            }
        }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;

        public bool enabled
        {
            get => isEnabled;
            set
            {
                bool enabling = value && !isEnabled;
                isEnabled = value;
                if (enabling && awoken && gameObject.activeInHierarchy)
                {
                    Send("OnEnable");
                }
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
    }

    public class ScriptableObject : Object
    {
    }
}
