// The host's side of the engine stand-in, not part of the engine's API: scene builders in build
// order, the frame loop that calls the scripts' messages by reflection, Invoke and coroutine
// timing, delayed Destroy, the host's input setters and the trace of what a player sees and hears.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Host
    {
        public static TextWriter Out = Console.Out;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        static readonly List<(Object target, float due)> destroys = new List<(Object, float)>();
        static readonly List<(MonoBehaviour owner, string method, float due)> invokes = new List<(MonoBehaviour, string, float)>();
        static readonly List<Routine> routines = new List<Routine>();
        internal static int frame;
        internal static int activeScene;
        internal static int? pendingScene;
        static bool building;
        static string lastLine;

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public int frame;
            public float due;
        }

        public static void AddScene(string name, Action build) => scenes.Add((name, build));
        internal static int SceneIndex(string name) => scenes.FindIndex(s => s.name == name);
        internal static string SceneName(int index) => scenes[index].name;

        /// <summary>
        /// Drops every object, timer, input and scene, and starts the clock and the seed again.
        /// </summary>
        public static void Reset()
        {
            foreach (GameObject o in objects.ToList())
            {
                Kill(o);
            }
            scenes.Clear();
            destroys.Clear();
            invokes.Clear();
            routines.Clear();
            Input.axes.Clear();
            Input.buttonsDown.Clear();
            Input.touchDelta = 0;
            GUI.drawn.Clear();
            Physics.Reset();
            Random.generator = new System.Random(1);
            frame = 0;
            pendingScene = null;
            lastLine = null;
        }

        /// <summary>
        /// Destroys every object that was not kept by DontDestroyOnLoad, then builds the scene.
        /// </summary>
        public static void Load(string name)
        {
            foreach (GameObject o in objects.ToList())
            {
                Transform root = o.transform;
                while (root.parent is not null)
                {
                    root = root.parent;
                }
                if (!root.gameObject.kept)
                {
                    Kill(o);
                }
            }
            activeScene = SceneIndex(name);
            Trace("scene " + name);
            building = true;
            scenes[activeScene].build();
            building = false;
        }

        public static void Run(float seconds)
        {
            for (int steps = (int)Math.Round(seconds / Time.deltaTime); steps > 0; steps--)
            {
                Step();
            }
        }

        /// <summary>
        /// One frame: Start for scripts not yet started, FixedUpdate, physics, Update, due Invokes
        /// and coroutines, OnGUI; at its end due destroys and a requested scene load.
        /// </summary>
        public static void Step()
        {
            List<MonoBehaviour> scripts = objects.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
            foreach (MonoBehaviour script in scripts.Where(s => !s.started))
            {
                if (Runs(script))
                {
                    script.started = true;
                    Call(script, "Start");
                }
            }
            Send(scripts, "FixedUpdate");
            Physics.Simulate();
            Send(scripts, "Update");
            foreach (var call in invokes.Where(i => Due(frame, i.due)).ToList())
            {
                if (invokes.Remove(call) && !call.owner.destroyed)
                {
                    Call(call.owner, call.method);
                }
            }
            foreach (Routine routine in routines.ToList())
            {
                if (routine.owner.destroyed || !routine.owner.gameObject.activeInHierarchy)
                {
                    routines.Remove(routine);
                }
                else if (Due(routine.frame, routine.due))
                {
                    routines.Remove(routine);
                    Resume(routine);
                }
            }
            Send(scripts, "OnGUI");
            GUI.drawn = GUI.drawing;
            GUI.drawing = new HashSet<string>();
            foreach (var doomed in destroys.Where(d => Due(frame, d.due)).ToList())
            {
                destroys.Remove(doomed);
                DestroyNow(doomed.target);
            }
            Input.buttonsDown.Clear();
            frame++;
            if (pendingScene is int index)
            {
                pendingScene = null;
                Load(SceneName(index));
            }
        }

        static bool Due(int dueFrame, float due) => frame >= dueFrame && Time.time >= due - 0.001f;

        public static void SetAxis(string name, float value) => Input.axes[name] = value;

        /// <summary>
        /// The button is down for one step, which runs at once.
        /// </summary>
        public static void PressButton(string name)
        {
            Input.buttonsDown.Add(name);
            Step();
        }

        // A finger drags dx pixels along x each step; 0 lifts it.
        public static void SetTouch(float dx) => Input.touchDelta = dx;

        public static void Click(string name) => Safely(() => GameObject.Find(name).GetComponent<Button>().onClick.Invoke());

        internal static IEnumerable<Component> ActiveComponents() => objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components);

        internal static bool Runs(MonoBehaviour script) => !script.destroyed && script.enabled && script.gameObject.activeInHierarchy;

        static void Send(List<MonoBehaviour> scripts, string message)
        {
            foreach (MonoBehaviour script in scripts)
            {
                if (script.started && Runs(script))
                {
                    Call(script, message);
                }
            }
        }

        /// <summary>
        /// Calls a script's method by name, private or public; what it throws is logged, as the
        /// engine's console does, and the loop goes on.
        /// </summary>
        internal static void Call(MonoBehaviour script, string method, params object[] args)
        {
            MethodInfo info = script.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (info is not null)
            {
                Safely(() => info.Invoke(script, info.GetParameters().Length == 0 ? null : args));
            }
        }

        static void Safely(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                Exception cause = e is TargetInvocationException ? e.InnerException : e;
                Trace("log " + cause.GetType().Name + ": " + cause.Message);
            }
        }

        internal static void Invoke(MonoBehaviour owner, string method, float delay) => invokes.Add((owner, method, Time.time + delay));

        internal static void CancelInvoke(MonoBehaviour owner, string method) => invokes.RemoveAll(i => ReferenceEquals(i.owner, owner) && i.method == method);

        // Runs to the first yield at once, as the engine does.
        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body) => Resume(new Routine { owner = owner, body = body });

        static void Resume(Routine routine)
        {
            bool more = false;
            Safely(() => more = routine.body.MoveNext());
            if (more)
            {
                routine.frame = frame + 1;
                routine.due = routine.body.Current is WaitForSeconds wait ? Time.time + wait.seconds : 0;
                routines.Add(routine);
            }
        }

        internal static void Destroy(Object obj, float delay)
        {
            if (obj is not null)
            {
                destroys.Add((obj, Time.time + delay));
            }
        }

        static void DestroyNow(Object obj)
        {
            if (obj.destroyed)
            {
                return;
            }
            if (obj is Component component)
            {
                Trace("destroy " + component.name + " " + component.GetType().Name);
                component.gameObject.components.Remove(component);
                component.destroyed = true;
            }
            else
            {
                Trace("destroy " + obj.name);
                Kill((GameObject)obj);
            }
        }

        // Removes the object with its children and components.
        static void Kill(GameObject gameObject)
        {
            foreach (GameObject child in objects.Where(o => ReferenceEquals(o.transform.parent?.gameObject, gameObject)).ToList())
            {
                Kill(child);
            }
            objects.Remove(gameObject);
            gameObject.destroyed = true;
            gameObject.components.ForEach(c => c.destroyed = true);
        }

        /// <summary>
        /// One line for each thing a player would see or hear, prefixed by the game time. A log
        /// line equal to the line before it is collapsed; nothing is traced while a scene builds.
        /// </summary>
        internal static void Trace(string line)
        {
            if (building || (line == lastLine && line.StartsWith("log ")))
            {
                return;
            }
            lastLine = line;
            Out.WriteLine(string.Format(CultureInfo.InvariantCulture, "[{0:0.00}] {1}", Time.time, line));
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }
}
