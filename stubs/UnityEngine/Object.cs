// Stand-in for Unity, written from the scripts' calls: the object tree (Object, GameObject,
// Component, Transform, MonoBehaviour) with Find, components, Instantiate and Destroy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        private string _name;
        public virtual string name { get => _name; set => _name = value; }

        /// <summary>A deep copy of a prefab, named "x(Clone)", placed at the scene's root.</summary>
        public static Object Instantiate(Object original)
        {
            // Only a GameObject is copied here, since the cast throws for a component; Unity would
            // clone the component's whole object and return the copied component.
            GameObject copy = ((GameObject)original).Copy();
            copy.name += "(Clone)";
            copy.transform.SetParent(null, false);
            Host.Wake(copy.transform);
            return copy;
        }

        /// <summary>The object goes, with its children, at the end of the frame.</summary>
        public static void Destroy(Object obj)
        {
            Host.destroyed.Add((GameObject)obj);
        }
    }

    public class GameObject : Object
    {
        /// <summary>
        /// Every object gets a RectTransform here, whereas a GameObject made with new in Unity gets
        /// a plain Transform.
        /// </summary>
        public readonly Transform transform = new RectTransform();
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelf = true, dead;

        public GameObject(string name)
        {
            this.name = name;
            Attach(transform);
        }

        public GameObject gameObject => this;
        public bool activeInHierarchy => activeSelf && !dead && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        internal void Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>
        /// Only the flag changes in this stub, while Unity also runs OnEnable or OnDisable on the
        /// object's behaviours.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;

        /// <summary>By name anywhere, or by a path from a root; active objects only.</summary>
        public static GameObject Find(string name)
        {
            int slash = name.IndexOf('/');
            foreach (Transform root in Host.roots.ToList())
            {
                Transform t = slash < 0 ? root.All().FirstOrDefault(c => c.name == name && c.gameObject.activeInHierarchy)
                    : root.name == name.Substring(0, slash) ? root.Find(name.Substring(slash + 1)) : null;
                if (t != null && t.gameObject.activeInHierarchy)
                    return t.gameObject;
            }
            return null;
        }

        internal GameObject Copy()
        {
            GameObject copy = new GameObject(name) { activeSelf = activeSelf };
            copy.transform.localPosition = transform.localPosition;
            copy.transform.localScale = transform.localScale;
            foreach (Component c in components)
                if (c != transform)
                    copy.Attach(c.Clone());
            foreach (Transform child in transform.children)
                child.gameObject.Copy().transform.SetParent(copy.transform, false);
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        internal virtual Component Clone() => (Component)MemberwiseClone();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class Transform : Component, IEnumerable
    {
        internal Transform parentT;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Quaternion localRotation;

        public Transform parent => parentT;
        public Transform root => parentT == null ? this : parentT.root;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();

        public Vector3 position
        {
            // World position here is just the sum of local positions up the tree, while Unity also
            // applies each parent's rotation and scale.
            get => parentT == null ? localPosition : parentT.position + localPosition;
            set => localPosition = parentT == null ? value : value - parentT.position;
        }

        /// <summary>
        /// worldPositionStays is ignored in this stub, so localPosition is kept and the world
        /// position moves; Unity with true keeps the world position instead.
        /// </summary>
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (parentT != null) parentT.children.Remove(this);
            else Host.roots.Remove(this);
            parentT = p;
            if (p != null) p.children.Add(this);
            else Host.roots.Add(this);
        }

        /// <summary>By a path relative to this object; inactive children are found too.</summary>
        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                t = t.children.FirstOrDefault(c => c.name == part);
                if (t == null) return null;
            }
            return t;
        }

        internal IEnumerable<Transform> All() => new[] { this }.Concat(children.ToList().SelectMany(c => c.All()));
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoke, started;

        public void StartCoroutine(IEnumerator routine) => StartCoroutine(routine, null);

        /// <summary>Started by the method's name, so that StopCoroutine(methodName) stops it.</summary>
        public void StartCoroutine(string methodName, object value) =>
            StartCoroutine((IEnumerator)GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(this, new[] { value }), methodName);

        private void StartCoroutine(IEnumerator routine, string methodName)
        {
            Host.Coroutine co = new Host.Coroutine { owner = this, routine = routine, name = methodName };
            if (Host.Step(co)) Host.coroutines.Add(co);
        }

        public void StopCoroutine(IEnumerator routine) => Host.coroutines.RemoveAll(c => c.routine == routine);

        /// <summary>Stops this behaviour's coroutines that were started by this name.</summary>
        public void StopCoroutine(string methodName) => Host.coroutines.RemoveAll(c => c.owner == this && c.name == methodName);

        public void Invoke(string methodName, float time) => Host.invokes.Add((this, methodName, Host.now + time));

        /// <summary>Unity's log, kept apart from the screen.</summary>
        public static void print(object message) => Console.Error.WriteLine(message);
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }
}
