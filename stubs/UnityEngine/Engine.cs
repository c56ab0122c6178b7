// Stand-in for the Unity engine: the frame loop, script messages, coroutines and scene loading.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
    internal static class Engine
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<Object> pendingDestroy = new List<Object>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly FrameContext context = new FrameContext();
        internal static bool constructing;
        internal static int frame;

        private static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>Calls a script message such as Awake by name, private ones too; an exception is logged.</summary>
        internal static void Send(MonoBehaviour behaviour, string message)
        {
            Type type = behaviour.GetType();
            if (!messages.TryGetValue((type, message), out MethodInfo method))
            {
                for (Type current = type; method == null && current != typeof(MonoBehaviour); current = current.BaseType)
                    method = current.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, Type.EmptyTypes);
                messages[(type, message)] = method;
            }
            if (method == null)
                return;
            try
            {
                method.Invoke(behaviour, null);
            }
            catch (TargetInvocationException exception)
            {
                Debug.LogException(exception.InnerException);
            }
        }

        /// <summary>Awake (the first time) and OnEnable for every behaviour that is now active under gameObject.</summary>
        internal static void Activate(GameObject gameObject)
        {
            foreach (GameObject current in gameObject.SelfAndDescendants().ToList())
            {
                foreach (MonoBehaviour behaviour in current.components.OfType<MonoBehaviour>().ToList())
                {
                    if (!current.activeInHierarchy || behaviour.destroyed)
                        continue;
                    if (!behaviour.awoken)
                    {
                        behaviour.awoken = true;
                        Send(behaviour, "Awake");
                    }
                    if (behaviour.enabled && !behaviour.enableSent && current.activeInHierarchy)
                    {
                        behaviour.enableSent = true;
                        Send(behaviour, "OnEnable");
                    }
                }
            }
        }

        /// <summary>OnDisable for every behaviour under gameObject that had been enabled; their coroutines stop.</summary>
        internal static void Deactivate(GameObject gameObject)
        {
            foreach (MonoBehaviour behaviour in gameObject.GetComponentsInChildren<MonoBehaviour>(true))
                Disable(behaviour);
        }

        private static void Disable(MonoBehaviour behaviour)
        {
            if (behaviour.enableSent)
            {
                behaviour.enableSent = false;
                coroutines.RemoveAll(coroutine => coroutine.owner == behaviour);
                Send(behaviour, "OnDisable");
            }
        }

        /// <summary>
        /// No OnDestroy message is sent to a destroyed behaviour in this stub, unlike Unity, which
        /// sends it.
        /// </summary>
        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed)
                return;
            if (obj is GameObject gameObject)
            {
                if (gameObject.activeInHierarchy)
                    Deactivate(gameObject);
                gameObject.transform.parent = null;
                roots.Remove(gameObject);
                foreach (GameObject current in gameObject.SelfAndDescendants().ToList())
                {
                    current.destroyed = true;
                    current.components.ForEach(component => component.destroyed = true);
                }
            }
            else if (obj is Component component)
            {
                if (component is MonoBehaviour behaviour)
                    Disable(behaviour);
                component.gameObject.components.Remove(component);
                component.destroyed = true;
            }
            coroutines.RemoveAll(coroutine => coroutine.owner.destroyed);
        }

        /// <summary>Copies a hierarchy; references between its own objects point to the copies, events start empty.</summary>
        internal static GameObject Clone(GameObject original, Transform parent)
        {
            var copies = new Dictionary<Object, Object>();
            GameObject copy = CloneTree(original, parent, copies);
            foreach (Object clone in copies.Values.Where(clone => clone is Component))
            {
                for (Type type = clone.GetType(); type != typeof(Component); type = type.BaseType)
                {
                    foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        object value = field.GetValue(clone);
                        if (value is Object reference && copies.TryGetValue(reference, out Object mapped))
                            field.SetValue(clone, mapped);
                        else if (value is Events.UnityEvent)
                            field.SetValue(clone, Activator.CreateInstance(value.GetType()));
                    }
                }
            }
            return copy;
        }

        private static GameObject CloneTree(GameObject original, Transform parent, Dictionary<Object, Object> copies)
        {
            // The copy keeps the original's name, unlike Unity, which appends (Clone) to the name
            // of an instantiated root object.
            var copy = new GameObject(original.name);
            copies[original] = copy;
            copy.transform.parent = parent;
            copy.SetActive(original.activeSelf);
            var rect = (RectTransform)copy.transform;
            var originalRect = (RectTransform)original.transform;
            rect.localScale = originalRect.localScale;
            rect.sizeDelta = originalRect.sizeDelta;
            rect.anchoredPosition = originalRect.anchoredPosition;
            rect.anchorMin = originalRect.anchorMin;
            rect.anchorMax = originalRect.anchorMax;
            rect.pivot = originalRect.pivot;
            copies[original.transform] = copy.transform;
            foreach (Component component in original.components.Skip(1))
            {
                // Every field of the component is copied, private and unserialized ones too,
                // unlike Unity, which copies only serialized fields.
                var clone = (Component)component.Copy();
                clone.gameObject = copy;
                if (clone is MonoBehaviour behaviour)
                    behaviour.awoken = behaviour.started = behaviour.enableSent = false;
                copy.components.Add(clone);
                copies[component] = clone;
            }
            foreach (Transform child in original.transform.children.ToList())
                CloneTree(child.gameObject, copy.transform, copies);
            return copy;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var coroutine = new Coroutine { owner = owner, routine = routine };
            if (Advance(coroutine))
                coroutines.Add(coroutine);
            return coroutine;
        }

        private static bool Advance(Coroutine coroutine)
        {
            coroutine.waited = 0;
            coroutine.frame = frame;
            try
            {
                return coroutine.routine.MoveNext();
            }
            catch (Exception exception)
            {
                Debug.LogException(exception);
                return false;
            }
        }

        internal static void StepCoroutines(float deltaTime)
        {
            foreach (Coroutine coroutine in coroutines.ToList())
            {
                if (!coroutines.Contains(coroutine) || coroutine.frame == frame)
                    continue;
                // Only WaitForSeconds delays a coroutine here. Any other yielded value resumes it
                // on the next frame, including a nested Coroutine or IEnumerator. Unity, unlike
                // this stub, waits for a yielded coroutine to finish.
                if (coroutine.routine.Current is WaitForSeconds wait)
                {
                    coroutine.waited += deltaTime;
                    if (coroutine.waited < wait.seconds)
                        continue;
                }
                if (!Advance(coroutine))
                    coroutines.Remove(coroutine);
            }
        }
    }

    /// <summary>Runs posted continuations, such as those of await Task.Yield(), on the next frame.</summary>
    internal sealed class FrameContext : SynchronizationContext
    {
        private List<(SendOrPostCallback, object)> posted = new List<(SendOrPostCallback, object)>();

        public override void Post(SendOrPostCallback callback, object state)
        {
            lock (this)
                posted.Add((callback, state));
        }

        public override void Send(SendOrPostCallback callback, object state) => callback(state);

        public override SynchronizationContext CreateCopy() => this;

        internal List<(SendOrPostCallback, object)> Take()
        {
            lock (this)
            {
                var taken = posted;
                posted = new List<(SendOrPostCallback, object)>();
                return taken;
            }
        }
    }

    /// <summary>The host's side of the engine: one call per frame, and a clean start.</summary>
    public static class PlayerLoop
    {
        /// <summary>The root objects, in hierarchy order.</summary>
        public static IReadOnlyList<GameObject> Roots => Engine.roots;

        public static void RunFrame(float deltaTime)
        {
            SynchronizationContext previous = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(Engine.context);
            try
            {
                Time.deltaTime = deltaTime;
                var continuations = Engine.context.Take();
                SceneManagement.SceneManager.LoadPending();
                foreach (MonoBehaviour behaviour in Object.FindObjectsOfType<MonoBehaviour>(true))
                {
                    if (Runs(behaviour) && !behaviour.started)
                    {
                        behaviour.started = true;
                        Engine.Send(behaviour, "Start");
                    }
                }
                // Only Start and Update are sent each frame in this stub. Unity also sends
                // FixedUpdate and LateUpdate.
                foreach (MonoBehaviour behaviour in Object.FindObjectsOfType<MonoBehaviour>(true))
                {
                    if (Runs(behaviour) && behaviour.started)
                        Engine.Send(behaviour, "Update");
                }
                Engine.StepCoroutines(deltaTime);
                DG.Tweening.DOTween.Step(deltaTime);
                foreach (var (callback, state) in continuations)
                {
                    try
                    {
                        callback(state);
                    }
                    catch (Exception exception)
                    {
                        Debug.LogException(exception);
                    }
                }
                foreach (Object obj in Engine.pendingDestroy.ToList())
                    Engine.DestroyNow(obj);
                Engine.pendingDestroy.Clear();
                Engine.frame++;
            }
            finally
            {
                SynchronizationContext.SetSynchronizationContext(previous);
            }
        }

        /// <summary>Destroys every object, kept ones too, and forgets all pending work.</summary>
        public static void Reset()
        {
            foreach (GameObject root in Engine.roots.ToList())
                Engine.DestroyNow(root);
            Engine.pendingDestroy.Clear();
            Engine.coroutines.Clear();
            Engine.context.Take();
            DG.Tweening.DOTween.active.Clear();
            SceneManagement.SceneManager.pending = null;
        }

        private static bool Runs(MonoBehaviour behaviour) => !behaviour.destroyed && behaviour.enabled && behaviour.gameObject.activeInHierarchy;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        private static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static string pending;

        /// <summary>The host registers how each scene is built.</summary>
        public static void RegisterScene(string sceneName, Action build) => scenes[sceneName] = build;

        /// <summary>Takes effect at the start of the next frame.</summary>
        public static void LoadScene(string sceneName) => pending = sceneName;

        /// <summary>Destroys the scene's objects but kept ones, builds the new scene whole, then wakes it in hierarchy order.</summary>
        internal static void LoadPending()
        {
            if (pending == null)
                return;
            string sceneName = pending;
            pending = null;
            foreach (GameObject root in Engine.roots.Where(root => !root.dontDestroyOnLoad).ToList())
                Engine.DestroyNow(root);
            Engine.constructing = true;
            try
            {
                // A name that was never registered throws KeyNotFoundException here. Unity, by
                // contrast, logs an error and loads nothing.
                scenes[sceneName]();
            }
            finally
            {
                Engine.constructing = false;
            }
            foreach (GameObject root in Engine.roots.ToList())
            {
                if (root.activeInHierarchy)
                    Engine.Activate(root);
            }
        }
    }
}
