// Stand-in for the Unity engine's objects and player loop (Unity can't be had here): simulated
// frames of 1/30 s, lifecycle calls, coroutines, Instantiate and Destroy. Written from its callers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// The host's handle on the engine: starts a scene afresh and runs its frames.
    /// </summary>
    public static class Engine
    {
        internal static List<GameObject> roots = new List<GameObject>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        static List<Tuple<Object, float>> destroys = new List<Tuple<Object, float>>();
        internal static int frame;

        /// <summary>
        /// Drops every object of the scene before and keeps PlayerPrefs in prefsFile.
        /// </summary>
        public static void Reset(string prefsFile)
        {
            roots.Clear();
            coroutines.Clear();
            destroys.Clear();
            DG.Tweening.Tween.all.Clear();
            PlayerPrefs.Open(prefsFile);
        }

        public static void Run(float seconds)
        {
            for (int i = (int)Math.Round(seconds / Time.deltaTime); i > 0; i--)
            {
                Frame();
            }
        }

        static void Frame()
        {
            frame++;
            Time.time = frame * Time.deltaTime;
            foreach (MonoBehaviour b in Live().Where(b => !b.awoken))
            {
                b.awoken = true;
                Call(b, "Awake");
            }
            foreach (MonoBehaviour b in Live().Where(b => !b.started))
            {
                b.started = true;
                Call(b, "Start");
            }
            foreach (MonoBehaviour b in Live())
            {
                Call(b, "Update");
            }
            foreach (Coroutine c in coroutines.ToList())
            {
                if (c.stopped || !c.owner.gameObject.activeInHierarchy)
                {
                    coroutines.Remove(c);
                }
                else if (frame >= c.readyFrame && Time.time >= c.readyTime - 0.0001f && !c.Step())
                {
                    coroutines.Remove(c);
                }
            }
            DG.Tweening.Tween.all.RemoveAll(t => !t.Advance());
            foreach (Tuple<Object, float> d in destroys.Where(d => d.Item2 <= Time.time).ToList())
            {
                destroys.Remove(d);
                Object.DestroyImmediate(d.Item1);
            }
        }

        static List<MonoBehaviour> Live()
        {
            return roots.ToList().SelectMany(Walk).Where(g => g.activeInHierarchy)
                .SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
        }

        static void Call(MonoBehaviour b, string method)
        {
            // enabled is not checked, so a disabled behaviour still gets Start and Update; Unity
            // skips both for it.
            if (!b.destroyed && b.gameObject.activeInHierarchy)
            {
                b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    ?.Invoke(b, BindingFlags.DoNotWrapExceptions, null, null, null);
            }
        }

        internal static IEnumerable<GameObject> Walk(GameObject g)
        {
            return new[] { g }.Concat(g.children.ToList().SelectMany(Walk));
        }

        internal static void DestroyLater(Object obj, float t)
        {
            destroys.Add(Tuple.Create(obj, Time.time + t));
        }
    }

    public class Object
    {
        internal bool destroyed;
        public string name { get; set; }

        /// <summary>
        /// As in Unity, a destroyed object equals null.
        /// </summary>
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed;
            bool bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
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

        /// <summary>
        /// Clones the object's GameObject with its children and components. Fields that refer to
        /// objects inside the original point at their copies.
        /// </summary>
        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
            GameObject clone = CloneTree(source, copies);
            foreach (KeyValuePair<Object, Object> pair in copies.Where(p => p.Key is Component))
            {
                for (Type type = pair.Key.GetType(); type != typeof(Component); type = type.BaseType)
                {
                    // Copies every instance field, private and unserialized ones too, while
                    // Unity's Instantiate carries over only serialized data. The clone's Awake
                    // also waits for the next frame, where Unity runs it during Instantiate.
                    foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        object value = field.GetValue(pair.Key);
                        if (value is Object inside && copies.ContainsKey(inside))
                        {
                            value = copies[inside];
                        }
                        field.SetValue(pair.Value, value);
                    }
                }
            }
            clone.transform.parent = parent;
            return (T)copies[original];
        }

        static GameObject CloneTree(GameObject source, Dictionary<Object, Object> copies)
        {
            GameObject clone = new GameObject(source.name);
            clone.SetActive(source.activeSelf);
            copies[source] = clone;
            copies[source.transform] = clone.transform;
            foreach (Component c in source.components.Where(c => !(c is Transform)))
            {
                Component copy = (Component)Activator.CreateInstance(c.GetType());
                clone.Attach(copy);
                copies[c] = copy;
            }
            foreach (GameObject child in source.children)
            {
                CloneTree(child, copies).transform.parent = clone.transform;
            }
            return clone;
        }

        /// <summary>
        /// Carried out at the end of the frame, or t seconds later.
        /// </summary>
        public static void Destroy(Object obj, float t = 0f)
        {
            Engine.DestroyLater(obj, t);
        }

        public static void DestroyImmediate(Object obj)
        {
            if (obj is GameObject go)
            {
                // No OnDisable or OnDestroy is called on the removed components, unlike Unity.
                go.transform.parent = null;
                Engine.roots.Remove(go);
                foreach (GameObject g in Engine.Walk(go))
                {
                    g.destroyed = true;
                    g.components.ForEach(c => c.destroyed = true);
                }
            }
            else if (obj is Component c)
            {
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
        }
    }

    public sealed class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal List<GameObject> children = new List<GameObject>();
        internal GameObject parentGo;

        public GameObject(string name)
        {
            this.name = name;
            // Every GameObject gets a RectTransform here, while a new GameObject in Unity gets a
            // plain Transform.
            transform = AddComponent<RectTransform>();
            Engine.roots.Add(this);
        }

        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;

        public bool activeInHierarchy
        {
            get { return activeSelf && !destroyed && (parentGo is null || parentGo.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            // Only the flag changes here; Unity calls OnEnable or OnDisable at once, and Awake on
            // first activation.
            activeSelf = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            // Awake waits for the next frame here, while Unity calls Awake inside AddComponent for
            // an active object.
            T c = new T();
            Attach(c);
            return c;
        }

        internal void Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
        }

        public T GetComponent<T>() where T : Component
        {
            return components.OfType<T>().FirstOrDefault();
        }
    }

    public class Component : Object
    {
        internal bool awoken;
        internal bool started;
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>
        /// Runs the routine at once up to its first yield.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine c = new Coroutine { routine = routine, owner = this };
            if (c.Step())
            {
                Engine.coroutines.Add(c);
            }
            return c;
        }

        public void StopCoroutine(Coroutine routine)
        {
            routine.stopped = true;
        }
    }

    public sealed class Coroutine
    {
        internal IEnumerator routine;
        internal MonoBehaviour owner;
        internal int readyFrame;
        internal float readyTime;
        internal bool stopped;

        /// <summary>
        /// Runs to the next yield; false once the routine is done.
        /// </summary>
        internal bool Step()
        {
            if (!routine.MoveNext())
            {
                return false;
            }
            readyFrame = Engine.frame + 1;
            // WaitForEndOfFrame is treated like null and resumes next frame; Unity resumes it at
            // the end of the same frame.
            readyTime = routine.Current is WaitForSeconds wait ? Time.time + wait.seconds : 0f;
            return true;
        }
    }

    public class WaitForEndOfFrame
    {
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    /// <summary>
    /// Position only: the world position is the parent's plus localPosition.
    /// </summary>
    public class Transform : Component
    {
        public Vector3 localPosition;

        public Transform parent
        {
            get { return gameObject.parentGo?.transform; }
            set
            {
                GameObject go = gameObject;
                if (go.parentGo is null)
                {
                    Engine.roots.Remove(go);
                }
                else
                {
                    go.parentGo.children.Remove(go);
                }
                // localPosition is kept, so the world position follows the new parent; Unity's
                // parent setter keeps the world position instead.
                go.parentGo = value?.gameObject;
                (value is null ? Engine.roots : go.parentGo.children).Add(go);
            }
        }

        public Vector3 position
        {
            get { return (parent is null ? Vector3.zero : parent.position) + localPosition; }
            set { localPosition = value - (parent is null ? Vector3.zero : parent.position); }
        }

        public int childCount
        {
            get { return gameObject.children.Count; }
        }

        public Transform GetChild(int index)
        {
            return gameObject.children[index].transform;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 offsetMin;
        public Vector2 offsetMax;
    }
}
