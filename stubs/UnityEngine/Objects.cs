// Stand-in for the Unity engine's objects: Object, GameObject, Component, Behaviour, MonoBehaviour
// and Transform. Destroy takes an object out at once; Instantiate copies an object with its children
// and components and points references inside the copy at the copy's own parts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }
        internal virtual bool isDead => false;

        // As in Unity, a destroyed object is equal to null
        public static bool operator ==(Object a, Object b)
        {
            return Alive(a) || Alive(b) ? ReferenceEquals(a, b) : true;
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return ReferenceEquals(this, other);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        static bool Alive(Object o)
        {
            return !ReferenceEquals(o, null) && !o.isDead;
        }

        public static void Destroy(Object obj)
        {
            // Only a GameObject can be passed here: a component makes this cast throw, while
            // Unity's Destroy on a component removes just that component.
            GameObject go = (GameObject)obj;
            foreach (GameObject g in go.Tree())
            {
                g.dead = true;
                Engine.scene.Remove(g);
            }
            go.StopCoroutines();
            go.transform.parent?.children.Remove(go.transform);
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            Component component = original as Component;
            GameObject copy = GameObject.Copy(component != null ? component.gameObject : (GameObject)(Object)original);
            Engine.Wake(copy);
            if (component == null)
            {
                return (T)(Object)copy;
            }
            return (T)(Object)copy.components[component.gameObject.components.IndexOf(component)];
        }

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = GameObject.Copy(original);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            Engine.Wake(copy);
            return copy;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        public Transform transform;
        internal List<Component> components = new List<Component>();
        internal bool active = true;
        internal bool dead;

        public GameObject(string name)
        {
            this.name = name;
            transform = Attach(new Transform());
            Engine.scene.Add(this);
        }

        internal override bool isDead => dead;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (value == active)
            {
                return;
            }
            active = value;
            Engine.Show(name + (value ? " shown" : " hidden"));
            if (value)
            {
                Engine.Wake(this);
                return;
            }
            StopCoroutines();
        }

        // Coroutines end when their object is deactivated or destroyed
        internal void StopCoroutines()
        {
            foreach (MonoBehaviour b in Tree().SelectMany(go => go.components.OfType<MonoBehaviour>()))
            {
                Engine.Stop(b);
            }
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = Attach(new T());
            Engine.Wake(this);
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T GetComponentInParent<T>()
        {
            // Inactive objects on the way up are searched too, while Unity's GetComponentInParent
            // without arguments skips inactive ones.
            for (Transform t = transform; t != null; t = t.parent)
            {
                T found = t.gameObject.GetComponent<T>();
                if (found != null)
                {
                    return found;
                }
            }
            return default;
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            // A tag that no object uses gives an empty array here, while Unity throws for a tag
            // that is not defined.
            return Engine.scene.Where(go => go.tag == tag && go.activeInHierarchy).ToArray();
        }

        internal T Attach<T>(T component) where T : Component
        {
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        internal IEnumerable<GameObject> Tree()
        {
            return new[] { this }.Concat(transform.children.SelectMany(child => child.gameObject.Tree()));
        }

        internal static GameObject Copy(GameObject original)
        {
            Dictionary<object, object> copies = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject copy = CopyTree(original, null, copies);
            copy.name = original.name + "(Clone)";
            foreach (KeyValuePair<object, object> pair in copies.Where(p => p.Key is Component && !(p.Key is Transform)).ToArray())
            {
                // The fields Unity keeps: public or [SerializeField]
                for (Type t = pair.Key.GetType(); t != typeof(Component); t = t.BaseType)
                {
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (f.IsPublic || f.IsDefined(typeof(SerializeField)))
                        {
                            f.SetValue(pair.Value, Remap(f.GetValue(pair.Key), copies));
                        }
                    }
                }
                if (pair.Key is Behaviour b)
                {
                    ((Behaviour)pair.Value).on = b.on;
                }
            }
            return copy;
        }

        static GameObject CopyTree(GameObject original, Transform parent, Dictionary<object, object> copies)
        {
            GameObject copy = new GameObject(original.name) { tag = original.tag, layer = original.layer, active = original.active };
            copies[original] = copy;
            copies[original.transform] = copy.transform;
            copy.transform.SetParent(parent);
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localRotation = original.transform.localRotation;
            foreach (Component c in original.components.Where(c => !(c is Transform)))
            {
                copies[c] = copy.Attach((Component)Activator.CreateInstance(c.GetType()));
            }
            foreach (Transform child in original.transform.children)
            {
                CopyTree(child.gameObject, copy.transform, copies);
            }
            return copy;
        }

        static object Remap(object value, Dictionary<object, object> copies)
        {
            if (value is Array array)
            {
                Array copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++)
                {
                    copy.SetValue(Remap(copy.GetValue(i), copies), i);
                }
                return copy;
            }
            return value != null && copies.TryGetValue(value, out object mapped) ? mapped : value;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        internal override bool isDead => gameObject.dead;

        public override string name
        {
            get => gameObject.name;
            set => gameObject.name = value;
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
        internal bool on = true;

        // What a player sees of it, named in the line printed when it is shown or hidden
        internal virtual string shows => null;

        public bool enabled
        {
            get => on;
            set
            {
                if (value != on && shows != null)
                {
                    Engine.Show(name + " " + shows + (value ? " shown" : " hidden"));
                }
                on = value;
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Engine.Run(this, routine);
        }

        public void StopAllCoroutines()
        {
            Engine.Stop(this);
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }
    }

    public class Transform : Component
    {
        Transform parentTransform;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;

        public Transform parent => parentTransform;
        public Transform root => parentTransform == null ? this : parentTransform.root;
        public Vector3 forward => rotation * Vector3.forward;

        public Vector3 position
        {
            // This Transform keeps no scale, so the world position is the parent's position plus
            // the rotated local offset, while Unity also scales that offset by the parent's scale.
            get => parentTransform == null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition;
            set => localPosition = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position);
        }

        public Quaternion rotation
        {
            get => parentTransform == null ? localRotation : parentTransform.rotation * localRotation;
            set => localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value;
        }

        public Transform Find(string name)
        {
            // Only a direct child with exactly this name is found, while Unity's Find also takes a
            // slash-separated path to reach deeper children.
            return children.FirstOrDefault(child => child.name == name);
        }

        // Keeps the world position and rotation, as Unity does
        public void SetParent(Transform newParent)
        {
            Vector3 worldPosition = position;
            Quaternion worldRotation = rotation;
            parentTransform?.children.Remove(this);
            parentTransform = newParent;
            newParent?.children.Add(this);
            position = worldPosition;
            rotation = worldRotation;
        }

        // The old form: turns about the world axis through the object's own position, angle in radians
        public void RotateAround(Vector3 axis, float angle)
        {
            rotation = Quaternion.Radians(axis, angle) * rotation;
        }
    }
}
