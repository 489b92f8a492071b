// Stand-in for the Unity engine: the frame loop, coroutines, time, input and the console.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; private set; }
        public static float time { get; private set; }

        internal static void Advance(float step) => time += deltaTime = step;
    }

    public enum KeyCode
    {
        A = 97,
        D = 100,
        S = 115,
        W = 119,
    }

    // The host sets the held keys and the mouse's place in screen pixels.
    public static class Input
    {
        public static readonly HashSet<KeyCode> heldKeys = new();

        public static Vector3 mousePosition { get; set; }

        public static bool GetKey(KeyCode key) => heldKeys.Contains(key);
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    // What Unity runs each frame; the host calls Step.
    public static class PlayerLoop
    {
        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public int frame;
            public float resumeAt;
        }

        internal static readonly List<Routine> routines = new();
        static readonly List<Action> endOfFrame = new();
        static int frame;
        static bool running;

        // One frame: Start for new scripts, FixedUpdate, Update, the coroutines that are due, then
        // what waits for the end of the frame (destroying, loading a scene).
        public static void Step(float deltaTime)
        {
            running = true;
            frame++;
            Time.Advance(deltaTime);
            StartNew();
            foreach (var script in Scripts())
                script.Call("FixedUpdate");
            foreach (var script in Scripts())
                script.Call("Update");
            foreach (var routine in routines.ToArray())
                if (routine.frame < frame && Time.time >= routine.resumeAt)
                    Resume(routine);
            running = false;
            var actions = endOfFrame.ToArray();
            endOfFrame.Clear();
            foreach (var action in actions)
                action();
        }

        // Outside a frame (the host's own calls) the action runs at once.
        internal static void AtEndOfFrame(Action action)
        {
            if (running)
                endOfFrame.Add(action);
            else
                action();
        }

        internal static void StartNew()
        {
            foreach (var script in Scripts().Where(script => !script.started))
            {
                script.started = true;
                script.Call("Start");
            }
        }

        // Runs the coroutine to its first yield, as StartCoroutine does.
        internal static void Run(MonoBehaviour owner, IEnumerator body)
        {
            var routine = new Routine { owner = owner, body = body };
            routines.Add(routine);
            Resume(routine);
        }

        static void Resume(Routine routine)
        {
            if (!routine.body.MoveNext())
            {
                routines.Remove(routine);
                return;
            }
            routine.frame = frame;
            routine.resumeAt = routine.body.Current is WaitForSeconds wait ? Time.time + wait.seconds : 0;
        }

        static MonoBehaviour[] Scripts() => GameObject.scene.SelectMany(gameObject => gameObject.GetComponents<MonoBehaviour>()).ToArray();
    }
}
