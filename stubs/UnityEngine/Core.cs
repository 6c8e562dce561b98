// Stand-in for the Unity engine's object model (UnityEngine.Object, GameObject, Component,
// Behaviour, MonoBehaviour, Transform) and its player loop. Engine.Step runs one frame the way the
// Unity player does; the host calls it, as DESIGN.md describes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public class Object
    {
        internal bool m_destroyed;

        public virtual string name { get; set; }

        internal virtual bool IsDestroyed => m_destroyed;

        /// <summary>A destroyed object, like a missing one, tests false.</summary>
        public static implicit operator bool(Object obj) => !ReferenceEquals(obj, null) && !obj.IsDestroyed;

        public static T Instantiate<T>(T original) where T : Object
        {
            // The original is cast to GameObject, so copying a component throws
            // InvalidCastException in this stub, unlike Unity, which copies the component's whole
            // GameObject and returns the copied component.
            return (T)(Object)Engine.Copy((GameObject)(Object)original, null);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject copy = Engine.Copy((GameObject)(Object)original, go =>
            {
                go.transform.position = position;
                go.transform.rotation = rotation;
            });
            return (T)(Object)copy;
        }

        /// <summary>The object leaves at the end of the frame.</summary>
        public static void Destroy(Object obj)
        {
            // The argument is cast to GameObject, so destroying a component throws
            // InvalidCastException here, unlike Unity, which removes just that component.
            Engine.s_destroyQueue.Add((GameObject)obj);
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> m_components = new List<Component>();
        internal bool m_activeSelf = true;
        internal bool m_isPrefab;

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            m_components.Add(transform);
            Engine.s_roots.Add(this);
        }

        public Transform transform { get; }
        public bool activeSelf => m_activeSelf;
        public bool activeInHierarchy => m_activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        internal bool IsPrefab => transform.parent == null ? m_isPrefab : transform.parent.gameObject.IsPrefab;

        public T AddComponent<T>() where T : Component, new()
        {
            // The new script gets Awake and OnEnable at the next Engine.Step, unlike Unity, which
            // calls them inside AddComponent when the object is active.
            T component = new T { gameObject = this };
            m_components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            foreach (Component component in m_components)
            {
                if (component is T found)
                {
                    return found;
                }
            }
            return default(T);
        }

        /// <summary>This object first, then its children depth first.</summary>
        public T GetComponentInChildren<T>()
        {
            T[] all = GetComponentsInChildren<T>();
            return all.Length > 0 ? all[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>()
        {
            List<T> found = new List<T>();
            // Inactive children are searched too, unlike Unity, whose GetComponentsInChildren and
            // GetComponentInChildren skip inactive objects by default.
            foreach (GameObject go in Engine.Tree(this, false))
            {
                foreach (Component component in go.m_components)
                {
                    if (component is T t)
                    {
                        found.Add(t);
                    }
                }
            }
            return found.ToArray();
        }

        public void SetActive(bool value)
        {
            if (m_activeSelf == value)
            {
                return;
            }
            bool wasActive = activeInHierarchy;
            List<MonoBehaviour> leaving = Engine.Behaviours(this, true);
            m_activeSelf = value;
            if (wasActive == activeInHierarchy || !Engine.s_started || IsPrefab)
            {
                return;
            }
            if (value)
            {
                Engine.Wake(this, true);
            }
            else
            {
                foreach (MonoBehaviour behaviour in leaving)
                {
                    if (behaviour.m_awake && behaviour.enabled)
                    {
                        Engine.Send(behaviour, "OnDisable");
                    }
                }
            }
        }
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

        internal override bool IsDestroyed => gameObject.m_destroyed;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
        public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain field, so changing it sends neither OnEnable nor OnDisable, unlike Unity's
        /// enabled property, which does.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool m_awake;
        internal bool m_started;
        private readonly List<Routine> m_routines = new List<Routine>();

        private class Routine
        {
            public IEnumerator Body;
            public float ResumeAt;
            public int Frame;
        }

        /// <summary>Runs the routine to its first yield now, then a step each time its wait is over.</summary>
        public void StartCoroutine(IEnumerator routine)
        {
            Routine running = new Routine { Body = routine };
            m_routines.Add(running);
            Resume(running);
        }

        public void StopAllCoroutines()
        {
            m_routines.Clear();
        }

        private void Resume(Routine routine)
        {
            if (!routine.Body.MoveNext())
            {
                m_routines.Remove(routine);
                return;
            }
            // Only WaitForSeconds sets a delay; any other yielded value waits one frame, and a
            // yielded IEnumerator is not run as a nested routine, unlike Unity.
            WaitForSeconds wait = routine.Body.Current as WaitForSeconds;
            routine.ResumeAt = Time.time + (wait != null ? wait.m_seconds : 0);
            routine.Frame = Time.frameCount;
        }

        internal void StepCoroutines()
        {
            foreach (Routine routine in m_routines.ToArray())
            {
                if (m_routines.Contains(routine) && routine.Frame < Time.frameCount && Time.time >= routine.ResumeAt - 1e-4f)
                {
                    Resume(routine);
                }
            }
        }
    }

    public class Transform : Component
    {
        private Vector3 m_localPosition;
        internal readonly List<Transform> m_children = new List<Transform>();

        public Transform parent { get; private set; }
        public Vector3 localScale { get; set; } = Vector3.one;
        public Quaternion rotation { get; set; }
        public Vector3 forward => Vector3.forward;
        public int childCount => m_children.Count;

        public Vector3 localPosition
        {
            get => m_localPosition;
            set => m_localPosition = value;
        }

        /// <summary>World position: the parent's position plus the local one.</summary>
        public Vector3 position
        {
            // Only the parent's position is added, unlike Unity, which also applies the parent's
            // rotation and scale.
            get => parent == null ? m_localPosition : parent.position + m_localPosition;
            set => m_localPosition = parent == null ? value : value - parent.position;
        }

        public Transform GetChild(int index) => m_children[index];

        public int GetSiblingIndex() => parent == null ? Engine.s_roots.IndexOf(gameObject) : parent.m_children.IndexOf(this);

        public void Rotate(Vector3 eulers)
        {
            // Only the z part of eulers is used, unlike Unity, which rotates about all three axes.
            rotation = new Quaternion { m_angle = rotation.m_angle + eulers.z };
        }

        public void Rotate(Vector3 axis, float angle)
        {
            Rotate(axis * angle);
        }

        /// <summary>Keeps the world position.</summary>
        public void SetParent(Transform newParent)
        {
            Vector3 world = position;
            Attach(newParent);
            position = world;
        }

        internal void Attach(Transform newParent)
        {
            if (parent != null)
            {
                parent.m_children.Remove(this);
            }
            else
            {
                Engine.s_roots.Remove(gameObject);
            }
            parent = newParent;
            if (parent != null)
            {
                parent.m_children.Add(this);
            }
            else
            {
                Engine.s_roots.Add(gameObject);
            }
        }
    }

    /// <summary>
    /// The player loop. The host builds the scene, registers prefabs with Resources and calls Step
    /// once a frame; Reset unloads everything (tests start each case with it).
    /// </summary>
    public static class Engine
    {
        internal static readonly List<GameObject> s_roots = new List<GameObject>();
        internal static readonly List<GameObject> s_destroyQueue = new List<GameObject>();
        internal static readonly List<DG.Tweening.Tween> s_tweens = new List<DG.Tweening.Tween>();
        internal static bool s_started;
        private static readonly Dictionary<(Type, string), MethodInfo> s_methods = new Dictionary<(Type, string), MethodInfo>();

        public static void Step(float deltaTime)
        {
            s_started = true;
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            Time.frameCount++;
            foreach (GameObject root in s_roots.ToArray())
            {
                Wake(root, false);
            }
            foreach (MonoBehaviour behaviour in Running())
            {
                if (!behaviour.m_started && behaviour.enabled)
                {
                    behaviour.m_started = true;
                    Send(behaviour, "Start");
                }
            }
            // Physics steps once per frame with the frame's delta, unlike Unity's fixed timestep;
            // FixedUpdate and LateUpdate are never sent.
            Physics2D.Step(deltaTime);
            foreach (MonoBehaviour behaviour in Running())
            {
                if (behaviour.m_started && behaviour.enabled && behaviour.gameObject.activeInHierarchy && behaviour)
                {
                    Send(behaviour, "Update");
                }
            }
            foreach (MonoBehaviour behaviour in Running())
            {
                // Coroutines of inactive objects are paused and resume on reactivation, unlike
                // Unity, which stops them when the object is deactivated.
                if (behaviour.gameObject.activeInHierarchy && behaviour)
                {
                    behaviour.StepCoroutines();
                }
            }
            foreach (DG.Tweening.Tween tween in s_tweens.ToArray())
            {
                if (tween.m_target is Object target && !target)
                {
                    s_tweens.Remove(tween);
                }
                else if (tween.Advance(deltaTime))
                {
                    s_tweens.Remove(tween);
                    tween.m_onComplete?.Invoke();
                }
            }
            foreach (GameObject go in s_destroyQueue.ToArray())
            {
                Unload(go);
            }
            s_destroyQueue.Clear();
            Input.EndFrame();
        }

        /// <summary>Unloads the scene and every prefab, as between two runs of the player.</summary>
        public static void Reset()
        {
            foreach (GameObject root in s_roots.ToArray())
            {
                Unload(root);
            }
            s_roots.Clear();
            s_destroyQueue.Clear();
            s_tweens.Clear();
            s_started = false;
            Time.time = 0;
            Time.frameCount = 0;
            Resources.s_prefabs.Clear();
            Input.Reset();
            PlayerPrefs.s_values = null;
            Camera.main = null;
            Application.Reset();
            Physics2D.s_contacts.Clear();
        }

        /// <summary>
        /// Awake and OnEnable for the scripts of the active part of the tree that have not woken
        /// yet; OnEnable for the others too when the tree has just been enabled.
        /// </summary>
        internal static void Wake(GameObject go, bool enabling)
        {
            if (!go.activeInHierarchy)
            {
                return;
            }
            foreach (Component component in go.m_components.ToArray())
            {
                if (!(component is MonoBehaviour behaviour) || (behaviour.m_awake && !enabling))
                {
                    continue;
                }
                if (!behaviour.m_awake)
                {
                    behaviour.m_awake = true;
                    Send(behaviour, "Awake");
                }
                if (behaviour.enabled && go.activeInHierarchy)
                {
                    Send(behaviour, "OnEnable");
                }
            }
            foreach (Transform child in go.transform.m_children.ToArray())
            {
                Wake(child.gameObject, enabling);
            }
        }

        internal static IEnumerable<GameObject> Tree(GameObject go, bool activeOnly)
        {
            if (activeOnly && !go.activeInHierarchy)
            {
                yield break;
            }
            yield return go;
            foreach (Transform child in go.transform.m_children.ToArray())
            {
                foreach (GameObject found in Tree(child.gameObject, activeOnly))
                {
                    yield return found;
                }
            }
        }

        internal static List<MonoBehaviour> Behaviours(GameObject go, bool activeOnly)
        {
            List<MonoBehaviour> found = new List<MonoBehaviour>();
            foreach (GameObject member in Tree(go, activeOnly))
            {
                foreach (Component component in member.m_components)
                {
                    if (component is MonoBehaviour behaviour)
                    {
                        found.Add(behaviour);
                    }
                }
            }
            return found;
        }

        /// <summary>The awake scripts of the active objects in the scene.</summary>
        internal static List<MonoBehaviour> Running()
        {
            List<MonoBehaviour> found = new List<MonoBehaviour>();
            foreach (GameObject root in s_roots.ToArray())
            {
                found.AddRange(Behaviours(root, true).FindAll(b => b.m_awake));
            }
            return found;
        }

        /// <summary>Calls a message method by name, private ones too; scripts without it are skipped.</summary>
        internal static void Send(Component component, string message, object argument = null)
        {
            Type type = component.GetType();
            if (!s_methods.TryGetValue((type, message), out MethodInfo method))
            {
                method = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                s_methods[(type, message)] = method;
            }
            if (method == null)
            {
                return;
            }
            try
            {
                method.Invoke(component, method.GetParameters().Length == 0 ? null : new[] { argument });
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }

        internal static void SendToAll(GameObject go, string message, object argument)
        {
            foreach (Component component in go.m_components.ToArray())
            {
                if (component is MonoBehaviour)
                {
                    Send(component, message, argument);
                }
            }
        }

        private static void Unload(GameObject go)
        {
            if (go.m_destroyed)
            {
                return;
            }
            foreach (MonoBehaviour behaviour in Behaviours(go, false))
            {
                if (behaviour.m_awake && behaviour.enabled && behaviour.gameObject.activeInHierarchy)
                {
                    Send(behaviour, "OnDisable");
                }
                if (behaviour.m_awake)
                {
                    Send(behaviour, "OnDestroy");
                }
            }
            foreach (GameObject member in Tree(go, false))
            {
                member.m_destroyed = true;
            }
            go.transform.Attach(null);
            s_roots.Remove(go);
        }

        /// <summary>
        /// Copies the tree with every component. Public non-readonly fields are copied, and those
        /// that point into the tree point at the copies. The copy wakes before this returns.
        /// </summary>
        internal static GameObject Copy(GameObject original, Action<GameObject> place)
        {
            Dictionary<object, object> map = new Dictionary<object, object>();
            GameObject copy = CopyTree(original, map);
            copy.name = original.name + "(Clone)";
            foreach (KeyValuePair<object, object> pair in map)
            {
                if (pair.Key is Component && !(pair.Key is Transform))
                {
                    // Private [SerializeField] fields are not copied, unlike Unity; reference
                    // fields pointing outside the tree, collections included, are shared with the
                    // original rather than cloned.
                    foreach (FieldInfo field in pair.Key.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
                    {
                        if (field.IsInitOnly)
                        {
                            continue;
                        }
                        object value = field.GetValue(pair.Key);
                        field.SetValue(pair.Value, value != null && map.TryGetValue(value, out object mapped) ? mapped : value);
                    }
                }
            }
            place?.Invoke(copy);
            Wake(copy, false);
            return copy;
        }

        private static GameObject CopyTree(GameObject original, Dictionary<object, object> map)
        {
            GameObject copy = new GameObject(original.name) { m_activeSelf = original.m_activeSelf };
            map[original] = copy;
            map[original.transform] = copy.transform;
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localScale = original.transform.localScale;
            copy.transform.rotation = original.transform.rotation;
            foreach (Component component in original.m_components)
            {
                if (component is Transform)
                {
                    continue;
                }
                Component made = (Component)Activator.CreateInstance(component.GetType(), true);
                made.gameObject = copy;
                copy.m_components.Add(made);
                map[component] = made;
            }
            foreach (Transform child in original.transform.m_children)
            {
                CopyTree(child.gameObject, map).transform.Attach(copy.transform);
            }
            return copy;
        }
    }
}
