// Stand-in for the Unity engine (not the engine itself): game objects, components, transforms,
// Awake/Start/Update and coroutines, run by Engine's frame loop on virtual time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>
        /// Unlike Unity, which keeps the original's active state and copies every serialized field,
        /// this stub always activates the clone and copies only public instance fields, sharing any
        /// other referenced object with the original.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Transform parent)
        {
            var map = new Dictionary<object, object>();
            var clone = original.CloneTree(map);
            foreach (var pair in map.ToList())
            {
                if (pair.Key is Component source)
                {
                    Engine.CopyFields(source, (Component)pair.Value, map);
                }
            }
            clone.transform.SetParent(parent);
            clone.SetActive(true);
            return clone;
        }

        /// <summary>Detaches and deactivates at once; Unity does it at the end of the frame.</summary>
        public static void Destroy(Object obj)
        {
            var go = obj as GameObject ?? (obj as Component)?.gameObject;
            if (go == null || go.destroyed) return;
            go.SetActive(false);
            go.destroyed = true;
            go.transform.SetParent(null);
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfFlag = true;
        internal bool destroyed;
        public RectTransform transform { get; }

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            transform = new RectTransform();
            transform.gameObject = this;
            components.Add(transform);
        }

        public bool activeSelf => activeSelfFlag;
        public bool activeInHierarchy => activeSelfFlag && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Activation runs Awake where it has not yet run and deactivation runs OnDisable, but
        /// OnEnable is never called here, unlike Unity.
        /// </summary>
        public void SetActive(bool value)
        {
            if (activeSelfFlag == value) return;
            var wasActive = Engine.Tree(this).Where(n => n.activeInHierarchy).ToList();
            activeSelfFlag = value;
            if (value && activeInHierarchy) Engine.AwakeTree(this);
            foreach (var node in wasActive.Where(n => !n.activeInHierarchy))
            {
                foreach (var behaviour in node.components.OfType<MonoBehaviour>().Where(b => b.awoken)) behaviour.Invoke("OnDisable");
            }
        }

        public T GetComponent<T>() where T : class => components.OfType<T>().FirstOrDefault();
        public IEnumerable<Component> GetComponents() => components;

        public Component AddComponent(Type type)
        {
            if (type == typeof(Transform) || type == typeof(RectTransform)) return transform;
            var component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            if (activeInHierarchy) Engine.AwakeTree(this);
            return component;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        internal GameObject CloneTree(Dictionary<object, object> map)
        {
            var clone = new GameObject(name + "(Clone)") { activeSelfFlag = false };
            map[this] = clone;
            map[transform] = clone.transform;
            clone.transform.localPosition = transform.localPosition;
            clone.transform.localScale = transform.localScale;
            clone.transform.sizeDelta = transform.sizeDelta;
            foreach (var component in components.Where(c => c != transform))
            {
                var copy = (Component)Activator.CreateInstance(component.GetType());
                copy.gameObject = clone;
                clone.components.Add(copy);
                map[component] = copy;
            }
            foreach (var child in transform.children)
            {
                var childClone = child.gameObject.CloneTree(map);
                childClone.activeSelfFlag = child.gameObject.activeSelfFlag;
                childClone.transform.SetParent(clone.transform);
            }
            return clone;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public RectTransform transform => gameObject.transform;
        public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;

        public Transform parent
        {
            get => parentTransform;
            set => SetParent(value);
        }

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        /// <summary>
        /// Only the parent and child lists change and localPosition is kept, whereas Unity's
        /// SetParent by default keeps the world position and alters the local one.
        /// </summary>
        public void SetParent(Transform newParent)
        {
            bool wasActive = gameObject.activeInHierarchy;
            parentTransform?.children.Remove(this);
            parentTransform = newParent;
            newParent?.children.Add(this);
            if (!wasActive && gameObject.activeInHierarchy) Engine.AwakeTree(gameObject);
        }

        public void SetAsLastSibling()
        {
            if (parentTransform == null) return;
            parentTransform.children.Remove(this);
            parentTransform.children.Add(this);
        }

        public void SetAsFirstSibling()
        {
            if (parentTransform == null) return;
            parentTransform.children.Remove(this);
            parentTransform.children.Insert(0, this);
        }
    }

    public class RectTransform : Transform
    {
        public enum Axis { Horizontal, Vertical }
        public Vector2 sizeDelta;

        public void SetSizeWithCurrentAnchors(Axis axis, float size)
        {
            if (axis == Axis.Horizontal) sizeDelta.x = size; else sizeDelta.y = size;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    /// <summary>Plays nothing: there is no audio device.</summary>
    public class AudioSource : Behaviour
    {
        public bool mute;
        public void Play() { }
    }

    public class Coroutine
    {
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator routine;
        internal object waitingFor;
        internal float resumeTime;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
        }
    }

    public class YieldInstruction { }

    public class WaitForEndOfFrame : YieldInstruction { }

    public class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var coroutine = new Coroutine(this, routine);
            Engine.coroutines.Add(coroutine);
            Engine.Step(coroutine);
            return coroutine;
        }

        public void StopCoroutine(Coroutine coroutine)
        {
            Engine.coroutines.Remove(coroutine);
        }

        internal void Invoke(string method)
        {
            GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null)?.Invoke(this, null);
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute { }

    public static class Time
    {
        public static float time;
        public static float deltaTime;
        public static float timeScale = 1;
    }

    public static class Engine
    {
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<GameObject> roots = new List<GameObject>();
        public const float FrameSeconds = 0.1f;

        public static IReadOnlyList<GameObject> Roots => roots;

        internal static void AddRoot(GameObject go) => roots.Add(go);

        public static IEnumerable<GameObject> Tree(GameObject go)
        {
            yield return go;
            foreach (var child in go.transform.children.ToList())
            {
                foreach (var descendant in Tree(child.gameObject)) yield return descendant;
            }
        }

        internal static void AwakeTree(GameObject go)
        {
            foreach (var node in Tree(go).Where(n => n.activeInHierarchy).ToList())
            {
                foreach (var behaviour in node.components.OfType<MonoBehaviour>().Where(b => !b.awoken).ToList())
                {
                    behaviour.awoken = true;
                    behaviour.Invoke("Awake");
                }
            }
        }

        /// <summary>Runs one frame: Start, Update, then the coroutines whose wait is over.</summary>
        public static void Frame()
        {
            // Every frame advances a fixed 0.1 second times timeScale, not real elapsed time as in
            // Unity.
            Time.deltaTime = FrameSeconds * Time.timeScale;
            Time.time += Time.deltaTime;
            var behaviours = roots.Where(r => r.activeInHierarchy).SelectMany(Tree).Distinct().Where(n => n.activeInHierarchy)
                .SelectMany(n => n.components.OfType<MonoBehaviour>()).ToList();
            foreach (var behaviour in behaviours.Where(b => !b.started))
            {
                behaviour.started = true;
                behaviour.Invoke("Start");
            }
            foreach (var behaviour in behaviours.Where(b => b.gameObject.activeInHierarchy))
            {
                behaviour.Invoke("Update");
            }
            foreach (var coroutine in coroutines.ToList())
            {
                if (!coroutines.Contains(coroutine)) continue;
                // Only WaitForSeconds delays a coroutine; any other yielded value, including
                // another coroutine, resumes on the next frame, whereas Unity waits for a yielded
                // coroutine to finish.
                if (coroutine.waitingFor is WaitForSeconds && Time.time < coroutine.resumeTime) continue;
                Step(coroutine);
            }
            PlayerPrefs.Flush();
        }

        /// <summary>Runs frames until the given virtual seconds have passed.</summary>
        public static void Run(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds / FrameSeconds); i++) Frame();
        }

        internal static void Step(Coroutine coroutine)
        {
            if (!coroutine.owner.gameObject.activeInHierarchy || !coroutine.routine.MoveNext())
            {
                coroutines.Remove(coroutine);
                return;
            }
            coroutine.waitingFor = coroutine.routine.Current;
            if (coroutine.waitingFor is WaitForSeconds wait) coroutine.resumeTime = Time.time + wait.seconds;
        }

        /// <summary>Copies the public fields, pointing references inside the cloned tree at their clones.</summary>
        internal static void CopyFields(Component source, Component target, Dictionary<object, object> map)
        {
            foreach (var field in source.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                var value = field.GetValue(source);
                if (value is IList list && value.GetType().IsGenericType && !(value is Array))
                {
                    var copy = (IList)Activator.CreateInstance(value.GetType());
                    foreach (var element in list) copy.Add(element != null && map.TryGetValue(element, out var mapped) ? mapped : element);
                    value = copy;
                }
                else if (value != null && map.TryGetValue(value, out var mapped))
                {
                    value = mapped;
                }
                field.SetValue(target, value);
            }
        }
    }
}
