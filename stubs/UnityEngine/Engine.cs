// Stand-in for Unity's engine (Unity does not run here): the frame loop that Unity's player runs, with scenes
// registered by the host, and Application, Time and Input.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// The host's side of the engine: scenes by name and the frame loop, one frame 0.02 s.
    /// </summary>
    public static class Engine
    {
        public const float FrameTime = 0.02f;

        internal static readonly List<GameObject> objects = new List<GameObject>();

        private static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        private static readonly List<MonoBehaviour> waitingForStart = new List<MonoBehaviour>();
        private static readonly List<Routine> routines = new List<Routine>();
        private static readonly List<GameObject> destroyAtEnd = new List<GameObject>();
        private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        private static string sceneToLoad;
        private static bool building;
        private static int frameCount;

        /// <summary>
        /// The name of the scene now loaded.
        /// </summary>
        public static string SceneName { get; private set; }

        /// <summary>
        /// Registers the code that lays out a scene's objects.
        /// </summary>
        public static void AddScene(string name, Action build)
        {
            scenes[name] = build;
        }

        /// <summary>
        /// Destroys every object not kept, builds the scene, then wakes its behaviours.
        /// </summary>
        public static void LoadScene(string name)
        {
            foreach (GameObject go in objects.Where(go => !go.kept && go.transform.parent == null).ToList())
            {
                DestroyNow(go);
            }
            SceneName = name;
            building = true;
            try
            {
                scenes[name]();
            }
            finally
            {
                building = false;
            }
            foreach (GameObject go in objects.Where(go => go.transform.parent == null).ToList())
            {
                Awaken(go);
            }
        }

        /// <summary>
        /// Forgets every object, kept ones too, and every timer: a fresh start.
        /// </summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.ToList())
            {
                DestroyNow(go);
            }
            routines.Clear();
            waitingForStart.Clear();
            destroyAtEnd.Clear();
            sceneToLoad = null;
            Time.timeScale = 1;
            Physics2D.Reset();
        }

        /// <summary>
        /// Runs frames for that many seconds.
        /// </summary>
        public static void Run(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds / FrameTime); i++)
            {
                Frame();
            }
        }

        /// <summary>
        /// One frame: FixedUpdate and physics (when time runs), Update, coroutines, animation events,
        /// destroys, then a pending scene load.
        /// </summary>
        public static void Frame()
        {
            frameCount++;
            Time.now += FrameTime * Time.timeScale;
            if (Time.timeScale > 0)
            {
                Time.deltaTime = FrameTime;
                Send("FixedUpdate");
                Physics2D.Step();
            }
            Time.deltaTime = FrameTime * Time.timeScale;
            Send("Update");
            foreach (Routine routine in routines.ToList())
            {
                // Only destruction ends an owner's coroutines in this stub. Unity also stops them
                // when the owner's GameObject is deactivated.
                if (routine.owner.destroyed)
                {
                    routines.Remove(routine);
                }
                else if (routine.Ready(frameCount))
                {
                    Advance(routine);
                }
            }
            foreach (Animator animator in ActiveObjects().SelectMany(go => go.components.OfType<Animator>()).ToList())
            {
                animator.Tick(FrameTime);
            }
            Input.EndFrame();
            foreach (GameObject go in destroyAtEnd.ToList())
            {
                DestroyNow(go);
            }
            destroyAtEnd.Clear();
            if (sceneToLoad != null)
            {
                string name = sceneToLoad;
                sceneToLoad = null;
                LoadScene(name);
            }
        }

        /// <summary>
        /// Every active object, in the order they were made.
        /// </summary>
        public static IEnumerable<GameObject> ActiveObjects()
        {
            return objects.Where(go => go.activeInHierarchy).ToList();
        }

        internal static void RequestScene(string name)
        {
            sceneToLoad = name;
        }

        internal static void DestroyLater(GameObject go)
        {
            destroyAtEnd.Add(go);
        }

        private static void DestroyNow(GameObject go)
        {
            foreach (Transform child in go.transform.children.ToList())
            {
                DestroyNow(child.gameObject);
            }
            go.transform.SetParent(null);
            go.destroyed = true;
            go.components.ForEach(component => component.destroyed = true);
            objects.Remove(go);
        }

        /// <summary>
        /// Calls Awake on the behaviours of an active object and its children that have not had it.
        /// </summary>
        internal static void Awaken(GameObject go)
        {
            if (building || !go.activeInHierarchy)
            {
                return;
            }
            foreach (MonoBehaviour behaviour in go.components.OfType<MonoBehaviour>().Where(b => !b.awoken).ToList())
            {
                behaviour.awoken = true;
                waitingForStart.Add(behaviour);
                Call(behaviour, "Awake");
            }
            foreach (Transform child in go.transform.children.ToList())
            {
                Awaken(child.gameObject);
            }
        }

        /// <summary>
        /// Runs Start on the behaviours that wait for it, then the message on every enabled behaviour.
        /// </summary>
        private static void Send(string message)
        {
            foreach (MonoBehaviour behaviour in waitingForStart.ToList())
            {
                if (behaviour.destroyed)
                {
                    waitingForStart.Remove(behaviour);
                }
                else if (behaviour.enabled && behaviour.gameObject.activeInHierarchy)
                {
                    waitingForStart.Remove(behaviour);
                    Call(behaviour, "Start");
                }
            }
            foreach (MonoBehaviour behaviour in ActiveObjects().SelectMany(go => go.components.OfType<MonoBehaviour>()).ToList())
            {
                if (behaviour.enabled && !behaviour.destroyed && !waitingForStart.Contains(behaviour))
                {
                    Call(behaviour, message);
                }
            }
        }

        /// <summary>
        /// Sends a message to every behaviour of an object.
        /// </summary>
        internal static void SendTo(GameObject go, string message, object argument)
        {
            foreach (MonoBehaviour behaviour in go.components.OfType<MonoBehaviour>().ToList())
            {
                Call(behaviour, message, argument);
            }
        }

        /// <summary>
        /// Calls a method by name, private ones too; an exception is printed and the frame goes on.
        /// </summary>
        internal static object Call(MonoBehaviour target, string name, params object[] arguments)
        {
            if (!methods.TryGetValue((target.GetType(), name), out MethodInfo method))
            {
                for (Type type = target.GetType(); method == null && type != null; type = type.BaseType)
                {
                    method = type.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic
                        | BindingFlags.DeclaredOnly);
                }
                methods[(target.GetType(), name)] = method;
            }
            try
            {
                return method?.Invoke(target, method.GetParameters().Length == 0 ? null : arguments);
            }
            catch (TargetInvocationException e)
            {
                Report(e.InnerException);
                return null;
            }
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body, string name = null)
        {
            Routine routine = new Routine { owner = owner, body = body, name = name };
            routines.Add(routine);
            Advance(routine);
        }

        internal static void StopCoroutine(MonoBehaviour owner, string name)
        {
            routines.RemoveAll(routine => routine.owner == owner && routine.name == name);
        }

        private static void Advance(Routine routine)
        {
            try
            {
                if (routine.body.MoveNext())
                {
                    routine.Wait(routine.body.Current, frameCount);
                    return;
                }
            }
            catch (Exception e)
            {
                Report(e);
            }
            routines.Remove(routine);
        }

        private static void Report(Exception e)
        {
            Console.WriteLine(e.GetType().Name + ": " + e.Message + " " + e.StackTrace?.Split('\n')[0].Trim());
        }

        private sealed class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public string name;
            private object instruction;
            private double resumeAt;
            private int frame;

            public void Wait(object yielded, int frameNow)
            {
                instruction = yielded;
                frame = frameNow;
                if (yielded is WaitForSeconds wait)
                {
                    resumeAt = Time.now + wait.seconds;
                }
            }

            public bool Ready(int frameNow)
            {
                if (frameNow == frame)
                {
                    return false;
                }
                if (instruction is WaitForSeconds)
                {
                    return Time.now >= resumeAt - 1e-6;
                }
                return !(instruction is CustomYieldInstruction custom && custom.keepWaiting);
            }
        }
    }

    public static class Application
    {
        /// <summary>
        /// Loads the scene at the end of the frame.
        /// </summary>
        public static void LoadLevel(string name)
        {
            Engine.RequestScene(name);
        }
    }

    public static class Time
    {
        internal static double now;

        public static float deltaTime = Engine.FrameTime;

        /// <summary>
        /// Survives scene loads.
        /// </summary>
        public static float timeScale = 1;

        public static float time
        {
            get { return (float)now; }
        }
    }

    /// <summary>
    /// The mouse, set by the host for one frame.
    /// </summary>
    public static class Input
    {
        private static bool down, up;

        public static Vector3 mousePosition;

        public static bool GetMouseButtonDown(int button)
        {
            // Only the left button (0) is ever reported here. Unity also reports buttons 1 and 2.
            return button == 0 && down;
        }

        public static bool GetMouseButtonUp(int button)
        {
            return button == 0 && up;
        }

        /// <summary>
        /// The host presses (or releases) the mouse at a point for the next frame.
        /// </summary>
        public static void SetMouse(Vector3 position, bool press)
        {
            mousePosition = position;
            down = press;
            up = !press;
        }

        internal static void EndFrame()
        {
            down = false;
            up = false;
        }
    }
}
