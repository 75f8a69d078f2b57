/*
 * Plain stand-in for the Unity engine: the frame loop that the host drives one frame at a time,
 * coroutines, time, the immediate-mode GUI, logging and the device the game runs on.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineLoop
    {
        private class Routine
        {
            public MonoBehaviour Owner;
            public readonly Stack<IEnumerator> Stack = new Stack<IEnumerator>();
            public double ResumeAt;
            public long LastFrame;
            public Coroutine WaitingOn;
            public readonly Coroutine Handle = new Coroutine();
        }

        private static readonly List<Routine> Routines = new List<Routine>();
        private static readonly Dictionary<string, MethodInfo> Messages = new Dictionary<string, MethodInfo>();
        private static long _frame;

        /// <summary>
        /// Runs one frame: the scene's new behaviours get OnEnable, then Start once before their
        /// first update, then FixedUpdate, Update, the coroutines that are due, and OnGUI.
        /// </summary>
        public static void Step(float deltaTime)
        {
            _frame++;
            Time.deltaTime = deltaTime;
            Time.Now += deltaTime;
            // No Awake message is ever sent, unlike Unity, which calls Awake before OnEnable.
            foreach (MonoBehaviour behaviour in Behaviours().Where(b => !b.Loaded))
            {
                behaviour.Loaded = true;
                behaviour.EnableIfLoaded();
            }
            foreach (MonoBehaviour behaviour in Running(false))
            {
                behaviour.Started = true;
                Send(behaviour, "Start");
            }
            // FixedUpdate runs exactly once per Step whatever deltaTime is, unlike Unity, which
            // runs it zero or more times a frame on a fixed timestep.
            foreach (MonoBehaviour behaviour in Running(true))
            {
                Send(behaviour, "FixedUpdate");
            }
            foreach (MonoBehaviour behaviour in Running(true))
            {
                Send(behaviour, "Update");
            }
            // No LateUpdate message is sent after Update, unlike Unity.
            foreach (Routine routine in Routines.ToArray())
            {
                bool due = routine.WaitingOn == null ? routine.LastFrame < _frame && Time.Now >= routine.ResumeAt - 1e-6 : routine.WaitingOn.IsDone;
                if (due && !routine.Handle.IsDone)
                {
                    routine.LastFrame = _frame;
                    Advance(routine);
                }
                if (routine.Handle.IsDone)
                {
                    Routines.Remove(routine);
                }
            }
            GUI.BeginPass();
            foreach (MonoBehaviour behaviour in Running(true))
            {
                Send(behaviour, "OnGUI");
            }
            GUI.EndPass();
        }

        /// <summary>
        /// A mouse click at a screen point, for the next OnGUI pass.
        /// </summary>
        public static void Click(float x, float y)
        {
            GUI.PendingClick = new Vector2(x, y);
        }

        /// <summary>
        /// Destroys every object but those kept with DontDestroyOnLoad.
        /// </summary>
        public static void UnloadScene()
        {
            foreach (GameObject gameObject in GameObject.Scene.Where(g => g.transform.parent == null && !g.KeptOnLoad).ToArray())
            {
                Object.Destroy(gameObject);
            }
        }

        /// <summary>
        /// Prints every object: its path, active flag, position, rotation angle and scale, and its
        /// sprite or text.
        /// </summary>
        public static void PrintScene(TextWriter output)
        {
            foreach (GameObject gameObject in GameObject.Scene.ToArray())
            {
                Transform t = gameObject.transform;
                string line = string.Format("{0} active={1} pos={2} rot={3:F1} scale={4}", t.path, gameObject.activeSelf, t.position, t.rotation.zAngle, t.localScale);
                SpriteRenderer renderer = gameObject.GetComponent<SpriteRenderer>();
                if (renderer != null)
                {
                    line += string.Format(" sprite={0} enabled={1} color={2}", renderer.sprite == null ? "none" : renderer.sprite.name, renderer.enabled, renderer.color);
                }
                UI.Text text = gameObject.GetComponent<UI.Text>();
                if (text != null)
                {
                    line += " text=\"" + text.text + "\"";
                }
                output.WriteLine(line);
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var started = new Routine { Owner = owner, LastFrame = _frame };
            started.Stack.Push(routine);
            Advance(started);
            if (!started.Handle.IsDone)
            {
                Routines.Add(started);
            }
            return started.Handle;
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            Routines.RemoveAll(r => r.Owner == owner);
        }

        /// <summary>
        /// Runs a routine up to its next wait: seconds of game time, the end of another coroutine
        /// or, for anything else, the next frame. A nested routine runs inside it.
        /// </summary>
        private static void Advance(Routine routine)
        {
            routine.WaitingOn = null;
            while (routine.Stack.Count > 0)
            {
                IEnumerator top = routine.Stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.Log(e);
                    break;
                }
                if (!more)
                {
                    routine.Stack.Pop();
                    continue;
                }
                object wait = top.Current;
                if (wait is IEnumerator)
                {
                    routine.Stack.Push((IEnumerator)wait);
                    continue;
                }
                if (wait is Coroutine)
                {
                    routine.WaitingOn = (Coroutine)wait;
                    return;
                }
                routine.ResumeAt = Time.Now + (wait is WaitForSeconds ? ((WaitForSeconds)wait).Seconds : 0);
                return;
            }
            routine.Handle.IsDone = true;
        }

        private static IEnumerable<MonoBehaviour> Behaviours()
        {
            return GameObject.Scene.ToArray().SelectMany(g => g.Components.OfType<MonoBehaviour>()).ToArray();
        }

        private static IEnumerable<MonoBehaviour> Running(bool started)
        {
            return Behaviours().Where(b => b.Loaded && b.Started == started && b.enabled && b.gameObject.activeInHierarchy).ToArray();
        }

        /// <summary>
        /// Calls a message method the behaviour declares, if any; an exception is logged and the
        /// frame goes on, as in the engine.
        /// </summary>
        internal static void Send(MonoBehaviour behaviour, string message)
        {
            if (behaviour.gameObject.Destroyed && message != "OnDestroy")
            {
                return;
            }
            MethodInfo method;
            string key = behaviour.GetType().FullName + "." + message;
            if (!Messages.TryGetValue(key, out method))
            {
                for (Type type = behaviour.GetType(); method == null && type != typeof(MonoBehaviour); type = type.BaseType)
                {
                    method = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                }
                Messages[key] = method;
            }
            try
            {
                method?.Invoke(behaviour, null);
            }
            catch (TargetInvocationException e)
            {
                Debug.Log(e.InnerException);
            }
        }
    }

    public static class Time
    {
        internal static double Now;

        public static float deltaTime { get; internal set; }
    }

    public class WaitForSeconds
    {
        internal readonly float Seconds;

        public WaitForSeconds(float seconds)
        {
            Seconds = seconds;
        }
    }

    public class Coroutine
    {
        internal bool IsDone;
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public static class GUI
    {
        internal static Vector2? PendingClick;
        private static Vector2? _passClick;

        public static Color backgroundColor { get; set; }

        /// <summary>
        /// True for the first button of the pass whose rectangle holds the click.
        /// </summary>
        public static bool Button(Rect position, Texture image)
        {
            if (_passClick.HasValue && position.Contains(_passClick.Value))
            {
                _passClick = null;
                return true;
            }
            return false;
        }

        internal static void BeginPass()
        {
            _passClick = PendingClick;
            PendingClick = null;
        }

        internal static void EndPass()
        {
            _passClick = null;
        }
    }

    public enum RuntimePlatform
    {
        LinuxPlayer,
        IPhonePlayer,
        Android
    }

    public static class Application
    {
        /// <summary>
        /// Settable here, unlike Unity, where it is read-only and reports the real device.
        /// </summary>
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.LinuxPlayer;
    }

    public enum DeviceOrientation
    {
        Unknown,
        Portrait,
        PortraitUpsideDown,
        LandscapeLeft,
        LandscapeRight
    }

    public static class Input
    {
        /// <summary>
        /// Settable here, unlike Unity, where it is read-only and read from the device.
        /// </summary>
        public static DeviceOrientation deviceOrientation { get; set; }
    }

    public struct NetworkPlayer
    {
    }

    public static class Network
    {
        /// <summary>
        /// Always an empty array in this stub; Unity lists the players that are connected.
        /// </summary>
        public static NetworkPlayer[] connections { get { return new NetworkPlayer[0]; } }
    }
}
