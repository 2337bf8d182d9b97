// Stand-in for the Unity engine's player loop: the host calls Frame() to run one frame of
// simulated time and Press() for the player's keys. Lifecycle methods are found by name.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        // Simulated seconds a frame lasts at Time.timeScale 1
        public static float step = 0.05f;
        public static bool quitting;

        // The loaded scene's objects, in creation order
        internal static List<GameObject> objects = new List<GameObject>();
        internal static HashSet<KeyCode> pressed = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static readonly Dictionary<Type, FieldInfo[]> fields = new Dictionary<Type, FieldInfo[]>();

        public static IEnumerable<GameObject> Objects => objects.Where(go => !go.destroyed);

        // The key counts as down during the next frame
        public static void Press(KeyCode key) => pressed.Add(key);

        public static void Frame()
        {
            Time.frameCount++;
            // Every frame lasts a fixed step here, whereas Unity's deltaTime follows the real time
            // the frame took.
            Time.deltaTime = step * Time.timeScale;
            Time.time += Time.deltaTime;
            (down, pressed) = (pressed, new HashSet<KeyCode>());
            SceneManager.Advance();
            List<MonoBehaviour> scripts = Scripts().ToList();
            foreach (MonoBehaviour script in scripts)
                if (script.live && !script.started)
                {
                    script.started = true;
                    Call(script, "Start");
                }
            foreach (MonoBehaviour script in scripts)
                if (script.live && script.started)
                    Call(script, "Update");
            foreach (Coroutine routine in coroutines.ToList())
                if (!routine.done && routine.Ready())
                    Run(routine);
            down.Clear();
        }

        internal static IEnumerable<MonoBehaviour> Scripts() => Objects.SelectMany(go => go.components.OfType<MonoBehaviour>());

        // Brings each script of the object (and its children) in line with its active state
        internal static void Refresh(GameObject root, bool children = true)
        {
            foreach (GameObject go in children ? root.transform.Hierarchy().ToList() : new List<GameObject> { root })
                foreach (MonoBehaviour script in go.components.OfType<MonoBehaviour>().ToList())
                {
                    if (go.activeInHierarchy && !script.awoken)
                    {
                        script.awoken = true;
                        Call(script, "Awake");
                    }
                    bool live = script.awoken && script.isActiveAndEnabled;
                    if (live == script.live)
                        continue;
                    script.live = live;
                    if (!go.activeInHierarchy)
                        foreach (Coroutine routine in coroutines.Where(r => r.owner == script).ToList())
                            End(routine);
                    Call(script, live ? "OnEnable" : "OnDisable");
                }
        }

        internal static void Call(MonoBehaviour script, string message)
        {
            Type type = script.GetType();
            if (!methods.TryGetValue((type, message), out MethodInfo method))
            {
                for (Type t = type; method == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    method = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                methods[(type, message)] = method;
            }
            try
            {
                method?.Invoke(script, null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }

        // The field values that Instantiate copies: the script's own, not the engine's
        internal static FieldInfo[] Fields(Type type)
        {
            if (!fields.TryGetValue(type, out FieldInfo[] list))
            {
                var found = new List<FieldInfo>();
                // Collects every instance field, private ones included. Unity's Instantiate copies
                // only serialized fields, so a private field without SerializeField is copied here
                // but keeps its initial value in Unity.
                for (Type t = type; t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                    found.AddRange(t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly));
                fields[type] = list = found.ToArray();
            }
            return list;
        }

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
        {
            var coroutine = new Coroutine { owner = owner };
            coroutine.stack.Push(routine);
            coroutines.Add(coroutine);
            Run(coroutine);
            return coroutine;
        }

        // Runs the coroutine to its next yield
        static void Run(Coroutine routine)
        {
            while (routine.stack.Count > 0 && !routine.done)
            {
                IEnumerator top = routine.stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    break;
                }
                if (!more)
                    routine.stack.Pop();
                else if (top.Current is IEnumerator inner)
                    routine.stack.Push(inner);
                else
                {
                    routine.Wait(top.Current);
                    return;
                }
            }
            End(routine);
        }

        static void End(Coroutine routine)
        {
            routine.done = true;
            coroutines.Remove(routine);
        }

        internal static void Unload()
        {
            List<GameObject> old = objects;
            objects = new List<GameObject>();
            foreach (GameObject go in old)
                go.destroyed = true;
            // Sends OnDisable to each live script of the old scene but never OnDestroy, which
            // Unity also sends when a scene unloads.
            foreach (GameObject go in old)
                Refresh(go, false);
        }

        internal static void Quit()
        {
            foreach (MonoBehaviour script in Scripts().Where(s => s.isActiveAndEnabled).ToList())
                Call(script, "OnApplicationQuit");
            quitting = true;
        }
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool done;
        object waitFor;
        int frame;
        float until;

        internal void Wait(object instruction)
        {
            waitFor = instruction;
            frame = Time.frameCount;
            if (instruction is WaitForSeconds wait)
                until = Time.time + wait.seconds;
        }

        // null and anything unknown wait one frame; a small margin absorbs float rounding
        internal bool Ready() => waitFor switch
        {
            WaitForSeconds _ => Time.time >= until - 0.0001f,
            AsyncOperation op => op.isDone,
            Coroutine other => other.done,
            _ => Time.frameCount > frame,
        };
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class Time
    {
        public static float deltaTime, time, timeScale = 1f;
        public static int frameCount;
    }

    public enum KeyCode { Space, Alpha4, Alpha5, Alpha6 }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) => Engine.down.Contains(key);
    }
}
