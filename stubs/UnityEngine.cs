// Plain stand-in for the Unity engine: what the game's scripts call, a frame loop and a flat world, ground at y = 0.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y) => (this.x, this.y) = (x, y);

        public static Vector2 up => new Vector2(0, 1);
        public static Vector2 zero => default;
        public Vector2 normalized => this * (1 / Math.Max(Distance(this, zero), 1e-5f));

        public static float Distance(Vector2 a, Vector2 b) => MathF.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y));
        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
        public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
        public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
        public static implicit operator Vector3(Vector2 v) => new Vector3 { x = v.x, y = v.y };
    }

    public struct Vector3
    {
        public float x, y, z;
    }

    public static class Mathf
    {
        public static float Abs(float f) => Math.Abs(f);
    }

    public enum KeyCode
    {
        LeftShift
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public class Object
    {
        public string name;
        internal bool destroyed;

        // The object leaves the scene at the end of the frame.
        public static void Destroy(Object obj) => obj.destroyed = true;
    }

    public class GameObject : Object
    {
        public string tag;
        public Transform transform;
        internal readonly List<Component> components = new();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public bool activeSelf { get; private set; } = true;

        public void SetActive(bool value) => activeSelf = value;

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        // Calls the method, public or private, that a script's class declares; false when none has.
        public bool SendMessage(string method, object value = null)
        {
            bool found = false;
            foreach (var script in components.OfType<MonoBehaviour>())
            {
                var m = script.Method(method);
                m?.Invoke(script, value == null ? null : new[] { value });
                found |= m != null;
            }
            return found;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        public static void print(object message) => Console.WriteLine(message);

        internal MethodInfo Method(string name) => GetType().GetMethod(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly);

        /// <summary>
        /// Only WaitForSeconds yields are handled, because Resume casts each yielded value; Unity
        /// also accepts null to wait one frame.
        /// </summary>
        public void StartCoroutine(string methodName) => Engine.Resume((IEnumerator)Method(methodName).Invoke(this, null));

        public void InvokeRepeating(string methodName, float time, float repeatRate) => Engine.Resume(Repeat(methodName, time, repeatRate));

        IEnumerator Repeat(string methodName, float time, float repeatRate)
        {
            yield return new WaitForSeconds(time);
            while (true)
            {
                Method(methodName).Invoke(this, null);
                yield return new WaitForSeconds(repeatRate);
            }
        }
    }

    public class WaitForSeconds
    {
        public readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Vector3 localScale = new Vector3 { x = 1, y = 1, z = 1 };
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1;
        public float drag;

        public Vector2 position { get => transform.position; set => transform.position = value; }

        // One default physics step of 0.02 s at mass 1.
        public void AddForce(Vector2 force) => velocity += force * 0.02f;

        internal void Step(float dt)
        {
            velocity.y -= 9.81f * gravityScale * dt;
            velocity = velocity * (1 / (1 + drag * dt));
            Vector2 next = position + velocity * dt;
            if (next.y < 0)
            {
                next.y = 0;
                velocity.y = 0;
            }
            position = next;
        }
    }

    public class Animator : Component
    {
        public readonly Dictionary<string, bool> parameters = new();

        public void SetBool(string name, bool value) => parameters[name] = value;
        // A trigger stays set.
        public void SetTrigger(string name) => parameters[name] = true;
    }

    public class Collider2D : Component
    {
    }

    public class Collision2D
    {
        public GameObject gameObject;
    }

    public static class Input
    {
        // Held keys and axes, a key as 1; buttons pressed for the next frame.
        public static Dictionary<string, float> held = new();
        public static readonly HashSet<string> pressed = new();

        public static bool GetKey(KeyCode key) => held.ContainsKey(key.ToString());
        public static bool GetButtonDown(string buttonName) => pressed.Contains(buttonName);
        public static float GetAxisRaw(string axisName) => held.GetValueOrDefault(axisName);
    }

    public static class Time
    {
        public static float deltaTime;
        public static float timeScale = 1;
        public static float time;
    }

    public static class Application
    {
        public static event Action quitting;

        public static void LoadLevel(int index) => SceneManagement.SceneManager.LoadScene(index);
        public static void Quit() => quitting?.Invoke();
    }

    public static class Engine
    {
        public static readonly List<GameObject> objects = new();
        internal static readonly List<(IEnumerator routine, float due)> waiting = new();

        // Runs the routine to its next yield, then waits the seconds it yields.
        internal static void Resume(IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                waiting.Add((routine, Time.time + ((WaitForSeconds)routine.Current).seconds));
            }
        }

        // Start, once for each new script; also due before a contact.
        public static void StartScripts()
        {
            foreach (var script in objects.FindAll(o => o.activeSelf).SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(s => !s.started).ToList())
            {
                script.started = true;
                script.Method("Start")?.Invoke(script, null);
            }
        }

        /// <summary>
        /// FixedUpdate is sent once per frame even when timeScale is 0, unlike Unity, which skips
        /// FixedUpdate while time is stopped.
        /// </summary>
        public static void Frame(float seconds)
        {
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            StartScripts();
            var active = objects.FindAll(o => o.activeSelf);
            active.ForEach(o => o.SendMessage("FixedUpdate"));
            active.SelectMany(o => o.components.OfType<Rigidbody2D>()).ToList().ForEach(body => body.Step(Time.deltaTime));
            active.ForEach(o => o.SendMessage("Update"));
            foreach (var wait in waiting.FindAll(w => w.due <= Time.time))
            {
                waiting.Remove(wait);
                Resume(wait.routine);
            }
            active.ForEach(o => o.SendMessage("LateUpdate"));
            objects.RemoveAll(o => o.destroyed);
            Input.pressed.Clear();
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
    }

    public static class SceneManager
    {
        static int active;

        public static event Action<Scene> sceneLoaded;

        public static Scene GetActiveScene() => new Scene { buildIndex = active };

        /// <summary>
        /// Replaces all objects at once inside the call, whereas Unity finishes loading the scene
        /// in the following frame.
        /// </summary>
        public static void LoadScene(int sceneBuildIndex)
        {
            Engine.objects.Clear();
            Engine.waiting.Clear();
            active = sceneBuildIndex;
            sceneLoaded?.Invoke(GetActiveScene());
        }
    }
}
