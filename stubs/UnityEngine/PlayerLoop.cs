// A plain stand-in for the Unity engine: the player's frame loop, time, input, resources and the
// devices (sound, animation and the cursor write or keep what they are told; nothing is rendered).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>The frame loop, which the host drives in place of the Unity player.</summary>
    public static class PlayerLoop
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> doomed = new List<Object>();
        internal static readonly List<(MonoBehaviour owner, IEnumerator routine)> routines = new List<(MonoBehaviour, IEnumerator)>();

        /// <summary>Starts, FixedUpdate, the physics step, Update, coroutines; then the frame ends.</summary>
        public static void RunFrame()
        {
            var waiting = routines.ToList();
            foreach (var behaviour in Live<MonoBehaviour>())
            {
                if (!behaviour.started && Runs(behaviour.gameObject))
                {
                    behaviour.started = true;
                    Call(behaviour, "Start");
                }
            }
            Each("FixedUpdate");
            Physics2D.Step();
            Each("Update");
            foreach (var routine in waiting)
            {
                if (!routine.owner.gameObject)
                    routines.Remove(routine);
                else if (!(routine.routine.Current is WaitForSeconds wait && Time.time < wait.until))
                    Step(routine);
            }

            Time.time += Time.deltaTime;
            foreach (var obj in doomed.ToList())
                Kill(obj);
            doomed.Clear();
            SceneManager.FinishLoading();
            Input.keysDown.Clear();
        }

        internal static bool Runs(GameObject go) => go.activeSelf && go.scene.isLoaded && !SceneManager.building;

        /// <summary>The components of the type on the objects that run now.</summary>
        internal static List<T> Live<T>() => objects.Where(Runs).SelectMany(o => o.components.OfType<T>()).ToList();

        static void Each(string message)
        {
            foreach (var behaviour in Live<MonoBehaviour>())
                if (behaviour.started && Runs(behaviour.gameObject))
                    Call(behaviour, message);
        }

        /// <summary>Awake the first time, then OnEnable, once the object runs in a loaded scene.</summary>
        internal static void Enable(Component component)
        {
            if (component is MonoBehaviour behaviour && Runs(behaviour.gameObject))
            {
                if (!behaviour.awoken)
                {
                    behaviour.awoken = true;
                    Call(behaviour, "Awake");
                }
                Call(behaviour, "OnEnable");
            }
        }

        internal static void Wake(GameObject go)
        {
            foreach (var component in go.components.ToList())
                Enable(component);
        }

        internal static void Step((MonoBehaviour owner, IEnumerator routine) routine)
        {
            if (!routine.routine.MoveNext())
                routines.Remove(routine);
        }

        internal static void Kill(Object obj)
        {
            obj.destroyed = true;
            if (obj is GameObject go)
            {
                objects.Remove(go);
                go.components.ForEach(c => c.destroyed = true);
            }
        }

        /// <summary>Calls a message by name, public or private, with its one parameter or none.</summary>
        internal static void Call(Component component, string message, object argument = null)
        {
            var method = component.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            method?.Invoke(component, BindingFlags.DoNotWrapExceptions, null,
                method.GetParameters().Length == 0 ? null : new[] { argument }, null);
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime => 0.02f;
        public static float fixedDeltaTime => 0.02f;
    }

    public enum KeyCode { W, S, Space }

    /// <summary>Reads what the host fills in: axes held, keys pressed this frame, buttons held.</summary>
    public static class Input
    {
        public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        public static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        public static readonly HashSet<string> buttons = new HashSet<string>();

        public static float GetAxisRaw(string axisName) => axes.TryGetValue(axisName, out var value) ? value : 0;
        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
        public static bool GetButton(string buttonName) => buttons.Contains(buttonName);
    }

    public static class Resources
    {
        /// <summary>The asset named after a file in the build output's Resources folder, or null.</summary>
        public static T Load<T>(string path) where T : Object, new() =>
            File.Exists(Path.Combine(AppContext.BaseDirectory, "Resources", path + ".wav")) ? new T { name = path } : null;

        /// <summary>Every object of the type, inactive ones and prefabs included.</summary>
        public static Object[] FindObjectsOfTypeAll(Type type)
        {
            var found = PlayerLoop.objects.SelectMany(o => o.components.Prepend<Object>(o)).Where(type.IsInstanceOfType).ToArray();
            var typed = (Object[])Array.CreateInstance(type, found.Length);
            Array.Copy(found, typed, found.Length);
            return typed;
        }
    }

    public class AudioClip : Object { }

    public class AudioSource : Component
    {
        public void PlayOneShot(AudioClip clip) => Console.WriteLine("sound: " + clip.name);
    }

    public class Animator : Component
    {
        public void SetTrigger(string name) => Console.WriteLine("animator: " + name);
    }

    public class SpriteRenderer : Component
    {
        public Color color = new Color(1, 1, 1, 1);
    }

    public static class Application
    {
        /// <summary>Set by Quit, for the host to end the game.</summary>
        public static bool quitRequested { get; private set; }

        public static void Quit()
        {
            quitRequested = true;
            Console.WriteLine("quit");
        }
    }

    public enum CursorLockMode { None, Locked, Confined }

    public static class Cursor
    {
        public static CursorLockMode lockState;
    }

    public static class Debug
    {
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }
}
