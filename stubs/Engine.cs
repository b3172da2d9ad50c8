// Stand-in for the Unity engine: objects, components, behaviours and the frame loop that runs the
// scripts. Nothing is rendered; the scripts' messages are found by name, as Unity does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>
    /// Object has no == operator, so a destroyed object does not compare equal to null here, unlike
    /// Unity, where it does.
    /// </summary>
    public class Object
    {
        public string name;

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = Engine.Copy(original, null);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy;
        }

        public static void Destroy(GameObject obj, float t = 0f)
        {
            Engine.destroys.Add((obj, Time.time + t));
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        internal bool destroyed;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            Engine.objects.Add(this);
        }

        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public void SetActive(bool value) => activeSelf = value;

        /// <summary>
        /// The Transform is not in the components list, so GetComponent&lt;Transform&gt;() gives
        /// null here, unlike Unity, which returns the object's transform.
        /// </summary>
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        /// <summary>
        /// AddComponent sends no Awake or OnEnable, unlike Unity, which sends them at once when the
        /// object is active.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public static GameObject FindGameObjectWithTag(string tag) =>
            Engine.objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T found = t.gameObject.GetComponent<T>();
                if (found != null)
                    return found;
            }
            return default;
        }

        internal Component CopyTo(GameObject owner)
        {
            // This is a shallow copy, and the started flag is copied too. References to the
            // original's own objects and components keep pointing at the originals, unlike Unity,
            // whose Instantiate points them at the copies and calls Start on each new instance.
            Component copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            return copy;
        }
    }

    /// <summary>Position is world; localPosition is relative to the parent, so children move with it.</summary>
    public class Transform : Component
    {
        private Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion rotation = Quaternion.identity;

        public Transform parent
        {
            get => parentTransform;
            set
            {
                Vector3 world = position;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = world;
            }
        }

        public Vector3 position
        {
            // World position is the parent's position plus the local offset, ignoring rotation and
            // scale, unlike Unity.
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine(this, routine);
            Engine.coroutines.Add(coroutine);
            coroutine.Step();
            return coroutine;
        }

        public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Time.time + time));
        public void CancelInvoke(string methodName) => Engine.invokes.RemoveAll(i => i.owner == this && i.method == methodName);
    }

    public sealed class Coroutine
    {
        internal readonly MonoBehaviour owner;
        private readonly IEnumerator routine;
        private object waitingFor;
        private float resumeTime;
        private int frame;
        internal bool done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
        }

        internal bool Ready => waitingFor switch
        {
            WaitForSeconds => Time.time >= resumeTime,
            Coroutine nested => nested.done,
            _ => Time.frameCount > frame,
        };

        internal void Step()
        {
            done = !routine.MoveNext();
            waitingFor = routine.Current;
            frame = Time.frameCount;
            if (waitingFor is WaitForSeconds wait)
                resumeTime = Time.time + wait.seconds;
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    /// <summary>
    /// Plays the engine's part: holds the scene's objects and runs frames of 1/60 s. Each frame calls
    /// Start on new behaviours, moves the bodies, sends collision messages, calls Update, resumes
    /// coroutines, fires invokes, then removes destroyed objects and loads a requested scene.
    /// </summary>
    public static class Engine
    {
        public static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<(MonoBehaviour owner, string method, float time)> invokes = new List<(MonoBehaviour, string, float)>();
        internal static readonly List<(GameObject obj, float time)> destroys = new List<(GameObject, float)>();
        private static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
        internal static string sceneToLoad;
        internal static bool inFrame;

        /// <summary>A prefab is kept out of the scene: it gets no Start, Update or collisions.</summary>
        public static GameObject Prefab(GameObject obj)
        {
            objects.Remove(obj);
            obj.transform.children.ForEach(child => Prefab(child.gameObject));
            return obj;
        }

        public static void Run(float seconds)
        {
            for (int i = 0; i < MathF.Round(seconds / Time.deltaTime); i++)
                Frame();
        }

        public static void Frame()
        {
            inFrame = true;
            Time.time = Time.frameCount * Time.deltaTime;
            Input.NextFrame();
            List<GameObject> live = objects.Where(o => o.activeInHierarchy).ToList();
            List<MonoBehaviour> behaviours = live.SelectMany(o => o.GetComponents<MonoBehaviour>()).Where(b => b.enabled).ToList();
            foreach (MonoBehaviour b in behaviours.Where(b => !b.started))
            {
                b.started = true;
                Send(b, "Start");
            }

            foreach (Rigidbody2D body in live.SelectMany(o => o.GetComponents<Rigidbody2D>()))
                body.Step(Time.deltaTime);
            Collide(live.SelectMany(o => o.GetComponents<Collider2D>()).ToList());
            behaviours.ForEach(b => Send(b, "Update"));

            foreach (Coroutine c in coroutines.ToList())
            {
                if (!c.done && c.Ready && !c.owner.gameObject.destroyed)
                    c.Step();
            }
            coroutines.RemoveAll(c => c.done || c.owner.gameObject.destroyed);

            foreach (var due in invokes.Where(i => i.time <= Time.time).ToList())
            {
                invokes.Remove(due);
                if (!due.owner.gameObject.destroyed)
                    Send(due.owner, due.method);
            }

            foreach (var due in destroys.Where(d => d.time <= Time.time).ToList())
            {
                destroys.Remove(due);
                Remove(due.obj);
            }
            Time.frameCount++;
            inFrame = false;
            if (sceneToLoad != null)
                LoadScene();
        }

        internal static void LoadScene()
        {
            objects.ToList().ForEach(Remove);
            coroutines.Clear();
            invokes.Clear();
            destroys.Clear();
            touching.Clear();
            SceneManager.activeScene = sceneToLoad;
            sceneToLoad = null;
            Console.WriteLine("scene " + SceneManager.activeScene);
            SceneManager.scenes[SceneManager.activeScene]();
        }

        internal static GameObject Copy(GameObject original, Transform parent)
        {
            GameObject copy = new GameObject(parent == null ? original.name + "(Clone)" : original.name)
            {
                tag = original.tag,
                layer = original.layer,
            };
            copy.SetActive(original.activeSelf);
            copy.components.AddRange(original.components.Select(c => c.CopyTo(copy)));
            copy.transform.parent = parent;
            copy.transform.localPosition = original.transform.localPosition;
            original.transform.children.ForEach(child => Copy(child.gameObject, copy.transform));
            return copy;
        }

        private static void Remove(GameObject obj)
        {
            obj.destroyed = true;
            objects.Remove(obj);
            obj.transform.children.ToList().ForEach(child => Remove(child.gameObject));
        }

        /// <summary>
        /// Colliders that start to overlap, where at least one of the two objects has a body, send
        /// OnTriggerEnter2D when either is a trigger, else OnCollisionEnter2D, to the scripts on both.
        /// </summary>
        private static void Collide(List<Collider2D> colliders)
        {
            HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    if (!a.Overlaps(b) || (a.GetComponent<Rigidbody2D>() == null && b.GetComponent<Rigidbody2D>() == null))
                        continue;
                    now.Add((a, b));
                    if (touching.Contains((a, b)))
                        continue;
                    bool trigger = a.isTrigger || b.isTrigger;
                    // Only the Enter messages are sent; there is no Stay or Exit message, unlike
                    // Unity.
                    Send(a.gameObject, trigger ? "OnTriggerEnter2D" : "OnCollisionEnter2D", trigger ? b : new Collision2D());
                    Send(b.gameObject, trigger ? "OnTriggerEnter2D" : "OnCollisionEnter2D", trigger ? a : new Collision2D());
                }
            }
            touching = now;
        }

        private static void Send(GameObject obj, string method, object argument)
        {
            foreach (MonoBehaviour b in obj.GetComponents<MonoBehaviour>())
                Send(b, method, argument);
        }

        private static void Send(MonoBehaviour b, string method, params object[] arguments)
        {
            MethodInfo m = b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            m?.Invoke(b, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : arguments, null);
        }
    }
}
