// Stand-in for the Unity engine's player loop, not part of the engine's API: the frame loop that
// runs the scripts, and the host's way to clear the scene, hold keys and deliver contacts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// A frame: Start for components that have not started, Update of each enabled behaviour on an
    /// object active in the hierarchy, due invokes, coroutine steps, end-of-frame coroutines, then
    /// objects whose Destroy falls due.
    /// </summary>
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();

        internal static readonly List<Component> components = new List<Component>();

        internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();

        private static readonly List<Invocation> invokes = new List<Invocation>();

        private static readonly List<Routine> routines = new List<Routine>();

        private static readonly List<KeyValuePair<Object, double>> doomed = new List<KeyValuePair<Object, double>>();

        private static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

        private static double time;

        private static int frame;

        private static bool endOfFrame;

        /// <summary>
        /// Set by Application.Quit.
        /// </summary>
        public static bool quit;

        /// <summary>
        /// The live root objects of the scene, in the order they were made (prefabs left out).
        /// </summary>
        public static List<GameObject> Roots()
        {
            List<GameObject> roots = new List<GameObject>();
            foreach (GameObject gameObject in objects)
            {
                if (gameObject.transform.parent == null && !gameObject.template)
                {
                    roots.Add(gameObject);
                }
            }
            return roots;
        }

        /// <summary>
        /// Holds a key for the next frame.
        /// </summary>
        public static void Hold(KeyCode key)
        {
            held.Add(key);
        }

        /// <summary>
        /// Only Start and Update run here: unlike Unity, which also calls FixedUpdate and
        /// LateUpdate every frame, this loop never calls them, so code a script puts in them does
        /// nothing.
        /// </summary>
        public static void Frame()
        {
            time += Time.deltaTime;
            frame++;
            List<Component> snapshot = new List<Component>(components);
            foreach (Component component in snapshot)
            {
                if (Runs(component) && !((MonoBehaviour)component).started)
                {
                    ((MonoBehaviour)component).started = true;
                    Call(component, "Start");
                }
            }
            foreach (Component component in snapshot)
            {
                if (Runs(component) && ((MonoBehaviour)component).started)
                {
                    Call(component, "Update");
                }
            }
            RunInvokes();
            RunRoutines(false);
            endOfFrame = true;
            RunRoutines(true);
            endOfFrame = false;
            foreach (KeyValuePair<Object, double> entry in new List<KeyValuePair<Object, double>>(doomed))
            {
                if (entry.Value <= time + 1e-6)
                {
                    doomed.Remove(entry);
                    Kill(entry.Key);
                }
            }
            // Held keys last one frame: Input.GetKey is true only in the frame that follows Hold,
            // whereas in Unity it stays true for as long as the key is down.
            held.Clear();
        }

        /// <summary>
        /// Destroys every object at once and drops all that is pending, for a new scene.
        /// </summary>
        public static void Clear()
        {
            foreach (GameObject gameObject in new List<GameObject>(objects))
            {
                Kill(gameObject);
            }
            invokes.Clear();
            routines.Clear();
            doomed.Clear();
            held.Clear();
            Resources.prefabs.Clear();
            quit = false;
        }

        /// <summary>
        /// The mover touches the other collider: OnTriggerEnter2D for a trigger, else
        /// OnCollisionEnter2D, sent to the scripts of both objects. False when either collider is
        /// off.
        /// </summary>
        public static bool Touch(GameObject mover, Collider2D other)
        {
            Collider2D own = mover.GetComponent<Collider2D>();
            if (own == null || other == null || !own.enabled || !other.enabled || !mover.activeInHierarchy || !other.gameObject.activeInHierarchy)
            {
                return false;
            }
            if (other.isTrigger)
            {
                Send(mover, "OnTriggerEnter2D", other);
                Send(other.gameObject, "OnTriggerEnter2D", own);
            }
            else
            {
                Send(mover, "OnCollisionEnter2D", new Collision2D(other.gameObject));
                Send(other.gameObject, "OnCollisionEnter2D", new Collision2D(mover));
            }
            return true;
        }

        /// <summary>
        /// Finds a method by name and parameter count, private ones and base classes' too.
        /// </summary>
        internal static MethodInfo Find(Type type, string name, int parameters)
        {
            string key = type.FullName + "." + name + "/" + parameters;
            if (!methods.TryGetValue(key, out MethodInfo found))
            {
                for (Type t = type; t != null && found == null; t = t.BaseType)
                {
                    foreach (MethodInfo method in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (method.Name == name && method.GetParameters().Length == parameters)
                        {
                            found = method;
                            break;
                        }
                    }
                }
                methods[key] = found;
            }
            return found;
        }

        /// <summary>
        /// Calls a script's method; an exception is printed, as the engine logs it, and the frame
        /// goes on.
        /// </summary>
        internal static void Call(Component target, string name, params object[] args)
        {
            MethodInfo method = Find(target.GetType(), name, args.Length);
            if (method == null)
            {
                return;
            }
            try
            {
                method.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Console.WriteLine("Exception in " + target.GetType().Name + "." + name + ": " + e.InnerException);
            }
        }

        private static void Send(GameObject receiver, string name, object arg)
        {
            foreach (Component component in new List<Component>(receiver.components))
            {
                if (component is MonoBehaviour)
                {
                    Call(component, name, arg);
                }
            }
        }

        internal static void Awaken(GameObject gameObject)
        {
            if (!gameObject.activeInHierarchy)
            {
                return;
            }
            foreach (Component component in new List<Component>(gameObject.components))
            {
                Awaken(component);
            }
            for (int i = 0; i < gameObject.transform.childCount; i++)
            {
                Awaken(gameObject.transform.GetChild(i).gameObject);
            }
        }

        internal static void Awaken(Component component)
        {
            // Only Awake is sent here, unlike Unity, which follows Awake with OnEnable on an
            // enabled behaviour and calls OnEnable again when the object is reactivated.
            if (!component.awoken)
            {
                component.awoken = true;
                if (component is MonoBehaviour)
                {
                    Call(component, "Awake");
                }
            }
        }

        internal static void AddInvoke(MonoBehaviour target, string name, float delay, float rate)
        {
            invokes.Add(new Invocation { target = target, name = name, due = time + delay, rate = rate });
        }

        internal static void CancelInvokes(MonoBehaviour target)
        {
            invokes.RemoveAll(invocation => ReferenceEquals(invocation.target, target));
        }

        internal static void StartRoutine(MonoBehaviour owner, IEnumerator routine)
        {
            Routine entry = new Routine { owner = owner, routine = routine };
            routines.Add(entry);
            Step(entry);
        }

        internal static void ScheduleDestroy(Object obj, float delay)
        {
            doomed.Add(new KeyValuePair<Object, double>(obj, time + delay));
        }

        private static bool Runs(Component component)
        {
            return component is MonoBehaviour behaviour && !behaviour.destroyed && behaviour.enabled && behaviour.gameObject.activeInHierarchy;
        }

        /// <summary>
        /// Runs every due invoke, earliest first; a repeating one is due again rate seconds later.
        /// </summary>
        private static void RunInvokes()
        {
            while (true)
            {
                Invocation next = null;
                foreach (Invocation invocation in invokes)
                {
                    if (invocation.due <= time + 1e-6 && (next == null || invocation.due < next.due))
                    {
                        next = invocation;
                    }
                }
                if (next == null)
                {
                    return;
                }
                if (next.rate > 0f && next.target != null)
                {
                    next.due += next.rate;
                }
                else
                {
                    invokes.Remove(next);
                }
                if (next.target != null)
                {
                    Call(next.target, next.name);
                }
            }
        }

        private static void RunRoutines(bool atEnd)
        {
            foreach (Routine entry in new List<Routine>(routines))
            {
                if (entry.owner == null || !entry.owner.gameObject.activeInHierarchy)
                {
                    routines.Remove(entry);
                }
                else if (routines.Contains(entry) && entry.atEnd == atEnd && frame >= entry.frame && time + 1e-6 >= entry.wake)
                {
                    Step(entry);
                }
            }
        }

        /// <summary>
        /// Resumes the routine and reads what it waits for: null means the next frame.
        /// </summary>
        private static void Step(Routine entry)
        {
            try
            {
                if (!entry.routine.MoveNext())
                {
                    routines.Remove(entry);
                    return;
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("Exception in " + entry.owner.GetType().Name + " coroutine: " + e);
                routines.Remove(entry);
                return;
            }
            object wait = entry.routine.Current;
            entry.atEnd = wait is WaitForEndOfFrame;
            entry.frame = entry.atEnd && !endOfFrame ? frame : frame + 1;
            entry.wake = wait is WaitForSeconds seconds ? time + seconds.seconds : 0.0;
        }

        /// <summary>
        /// The object leaves its parent, its components stop, and it compares equal to null.
        /// </summary>
        private static void Kill(Object obj)
        {
            // No OnDisable or OnDestroy reaches the dying scripts, unlike Unity, which calls
            // OnDestroy on each MonoBehaviour of a destroyed object, children included.
            obj.destroyed = true;
            if (obj is GameObject gameObject)
            {
                while (gameObject.transform.childCount > 0)
                {
                    Kill(gameObject.transform.GetChild(0).gameObject);
                }
                gameObject.transform.Adopt(null);
                foreach (Component component in gameObject.components)
                {
                    component.destroyed = true;
                    components.Remove(component);
                }
                objects.Remove(gameObject);
            }
            else if (obj is Component component)
            {
                component.gameObject.components.Remove(component);
                components.Remove(component);
            }
        }

        private class Invocation
        {
            public MonoBehaviour target;

            public string name;

            public double due;

            public float rate;
        }

        private class Routine
        {
            public MonoBehaviour owner;

            public IEnumerator routine;

            public bool atEnd;

            public int frame;

            public double wake;
        }
    }
}
