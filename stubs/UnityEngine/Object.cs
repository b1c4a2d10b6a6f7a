// Stand-in for the Unity engine: objects, game objects, components, transforms and behaviours.
// Own code written from the game's calls. A GameObject made while a scene stands belongs to it until
// it is destroyed or made a prefab (Engine.MakePrefab); only scene objects get messages.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }
        internal bool destroyed;

        public static implicit operator bool(Object o) => o is not null && !o.destroyed;

        public static T Instantiate<T>(T original) where T : Object
        {
            // Only a GameObject can be cloned in this stub. Unity's Instantiate also takes a
            // component, cloning its whole game object and returning the matching component of the
            // copy.
            GameObject source = original as GameObject ?? throw new NotSupportedException("Only game objects are cloned");
            var map = new Dictionary<Object, Object>();
            GameObject clone = CloneTree(source, null, map);
            clone.name = source.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                if (pair.Value is Component component && !(component is Transform))
                {
                    Remap(component, map);
                }
            }
            Engine.Enter(clone);
            return (T)(Object)clone;
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            T clone = Instantiate(original);
            ((GameObject)(Object)clone).transform.position = position;
            ((GameObject)(Object)clone).transform.rotation = rotation;
            return clone;
        }

        static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name, false) { tag = source.tag, activeSelf = source.activeSelf };
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.SetParent(parent, false);
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            foreach (Component component in source.components.Where(c => !(c is Transform)))
            {
                var clone = (Component)component.MemberwiseClone();
                clone.gameObject = copy;
                if (clone is MonoBehaviour behaviour)
                {
                    behaviour.awoken = behaviour.started = behaviour.live = false;
                }
                copy.components.Add(clone);
                map[component] = clone;
            }
            foreach (Transform child in source.transform.children)
            {
                CloneTree(child.gameObject, copy.transform, map);
            }
            return copy;
        }

        /// <summary>Points the clone's references into the original hierarchy at their clones.</summary>
        static void Remap(Component component, Dictionary<Object, Object> map)
        {
            for (Type type = component.GetType(); type != typeof(Component); type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object value = field.GetValue(component);
                    if (value is Object reference && map.TryGetValue(reference, out Object inside))
                    {
                        field.SetValue(component, inside);
                    }
                    else if (value is Object[] array && array.Any(o => o != null && map.ContainsKey(o)))
                    {
                        var copy = (Object[])array.Clone();
                        for (int i = 0; i < copy.Length; i++)
                        {
                            if (copy[i] != null && map.TryGetValue(copy[i], out Object element))
                            {
                                copy[i] = element;
                            }
                        }
                        field.SetValue(component, copy);
                    }
                }
            }
        }

        public static void Destroy(Object obj)
        {
            // Passing a component does nothing in this stub, whereas Unity's Destroy removes that
            // component from its game object.
            if (obj is GameObject go)
            {
                go.transform.SetParent(null, true);
                Engine.Remove(go);
            }
        }

        public static T FindObjectOfType<T>() where T : Object => Engine.Find<T>().FirstOrDefault();

        public static Object[] FindObjectsOfType(Type type) => FindObjectsOfType(type, false);

        public static Object[] FindObjectsOfType(Type type, bool includeInactive)
        {
            Object[] found = Engine.Find<Object>(includeInactive).Where(type.IsInstanceOfType).ToArray();
            Array typed = Array.CreateInstance(type, found.Length);
            Array.Copy(found, typed, found.Length);
            return (Object[])typed;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool inScene;

        public GameObject(string name) : this(name, true)
        {
        }

        internal GameObject(string name, bool register)
        {
            this.name = name;
            components.Add(new Transform { gameObject = this });
            if (register)
            {
                Engine.Add(this);
            }
        }

        public string tag { get; set; } = "Untagged";
        public bool activeSelf { get; internal set; } = true;
        public Transform transform => (Transform)components[0];
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            // This stub only sets the game object and adds the component to the list. Unity calls
            // Awake, and OnEnable when enabled, inside AddComponent on an active game object.
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public void SetActive(bool value)
        {
            if (activeSelf == value)
            {
                return;
            }
            activeSelf = value;
            Engine.ActiveChanged(this);
        }

        /// <summary>Calls the method of that name on every behaviour of this object that has it.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList())
            {
                Engine.Send(behaviour, methodName, value);
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        internal Transform()
        {
        }

        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get; set; } = Quaternion.identity;
        public Transform parent => parentTransform;
        public int childCount => children.Count;

        public Transform GetChild(int index) => children[index];

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            Vector3 position = this.position;
            Quaternion rotation = this.rotation;
            parentTransform?.children.Remove(this);
            parentTransform = newParent;
            newParent?.children.Add(this);
            if (worldPositionStays)
            {
                this.position = position;
                this.rotation = rotation;
            }
        }

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
            set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
        }

        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
        }

        public Vector3 eulerAngles => rotation.eulerAngles;

        /// <summary>Turns by the Euler angles given, about the object's own axes.</summary>
        public void Rotate(Vector3 eulers) => localRotation = localRotation * Quaternion.Euler(eulers);

        public void LookAt(Transform target) => rotation = Quaternion.LookRotation(target.position - position);
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;

        public bool enabled
        {
            get => isEnabled;
            set
            {
                if (isEnabled != value)
                {
                    isEnabled = value;
                    Engine.ActiveChanged(gameObject);
                }
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;
        internal bool live;

        public void StartCoroutine(IEnumerator routine) => Engine.StartRoutine(this, routine);

        public void StopCoroutine(IEnumerator routine) => Engine.StopRoutine(routine);

        /// <summary>
        /// GetMethod without binding flags finds only a public method, so a private coroutine name
        /// yields null and the Invoke throws. Unity's StartCoroutine(string) also starts non-public
        /// methods of the behaviour.
        /// </summary>
        public void StartCoroutine(string methodName) =>
            Engine.StartRoutine(this, (IEnumerator)GetType().GetMethod(methodName).Invoke(this, null), methodName);

        public void StopCoroutine(string methodName) => Engine.StopRoutine(this, methodName);

        public void Invoke(string methodName, float time) => Engine.AddCall(this, methodName, time, 0f);

        public void InvokeRepeating(string methodName, float time, float repeatRate) => Engine.AddCall(this, methodName, time, repeatRate);

        public static void print(object message) => Debug.Log(message);
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject, new() => new T { name = typeof(T).Name };
    }
}
