// A plain stand-in for the Unity engine, not the engine itself: only the members that src/ calls,
// and the small frame loop (Engine.Frame) with which the example program runs the scripts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        // The object leaves at the end of the frame and stays readable until then.
        public static void Destroy(Object obj)
        {
            Engine.destroyed.Add(obj);
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        internal List<Component> components = new();

        public GameObject()
        {
            Engine.objects.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        public void Invoke(string methodName, float time)
        {
            Engine.Later(time, () => Call(methodName));
        }

        // Runs the routine up to its first yield; a WaitForSeconds resumes it when its time comes.
        public void StartCoroutine(IEnumerator routine)
        {
            // Unlike Unity, where a coroutine yielding null resumes on the next frame, a yield
            // other than WaitForSeconds is due at once here, so one yielded from Start or Update
            // resumes after Update in the same frame.
            if (routine.MoveNext())
            {
                Engine.Later((routine.Current as WaitForSeconds)?.seconds ?? 0, () => StartCoroutine(routine));
            }
        }

        // Calls a message such as Start or Update by name, private or not, as the engine does.
        internal void Call(string methodName, params object[] args)
        {
            GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);
        }
    }

    public class Light : Component
    {
        public float spotAngle;
        public bool enabled = true;
    }

    public class Camera : Component
    {
    }

    public class AudioSource : Component
    {
        // Stands in for the sound device: only counts its plays.
        public int plays;

        public void Play()
        {
            plays++;
        }
    }

    public class TrailRenderer : Component
    {
        public Color startColor = new Color(1, 1, 1);
        public Color endColor = new Color(1, 1, 1);
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        internal Vector2 force;

        /// <summary>
        /// The force becomes velocity as force times deltaTime at the end of the frame, as for
        /// Unity's default mass of 1, but with no gravity, unlike Unity's default gravity scale of
        /// 1.
        /// </summary>
        public void AddForce(Vector2 force)
        {
            this.force = this.force + force;
        }
    }

    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 operator *(Vector2 vector, float number)
        {
            return new Vector2(vector.x * number, vector.y * number);
        }

        public static Vector2 operator +(Vector2 first, Vector2 second)
        {
            return new Vector2(first.x + second.x, first.y + second.y);
        }
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;

        public Color(float r, float g, float b)
        {
            this.r = r;
            this.g = g;
            this.b = b;
        }
    }

    public class Collision2D
    {
        public GameObject gameObject;
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public static class Random
    {
        static System.Random generator = new System.Random();

        public static int Range(int minInclusive, int maxExclusive)
        {
            return generator.Next(minInclusive, maxExclusive);
        }
    }

    public static class Time
    {
        public static float time;
        public static float deltaTime;
    }

    public static class Input
    {
        // The buttons held and the axis values of this frame, set by the example.
        public static HashSet<string> held = new();
        public static HashSet<string> previous = new();
        public static Dictionary<string, float> axes = new();

        /// <summary>
        /// An unknown button gives false here; Unity throws an ArgumentException for a button not
        /// set up in the Input Manager.
        /// </summary>
        public static bool GetButton(string buttonName)
        {
            return held.Contains(buttonName);
        }

        public static bool GetButtonDown(string buttonName)
        {
            return held.Contains(buttonName) && !previous.Contains(buttonName);
        }

        /// <summary>
        /// An axis not set this frame reads 0 here, while Unity throws for an axis name not set up
        /// in the Input Manager.
        /// </summary>
        public static float GetAxis(string axisName)
        {
            return axes.TryGetValue(axisName, out float value) ? value : 0;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public static class Application
    {
        public static bool ended;

        /// <summary>
        /// Only sets a flag that the example's loop checks; Unity's Quit closes the player.
        /// </summary>
        public static void Quit()
        {
            ended = true;
        }
    }

    // The engine's part: the live objects, and one frame of the loop for the example to call.
    public static class Engine
    {
        public static List<GameObject> objects = new();
        internal static List<Object> destroyed = new();
        static List<(float due, Action run)> timers = new();
        static List<(GameObject, GameObject)> contacts = new();

        // Unloads the scene: its objects, their pending calls and contacts.
        public static void Clear()
        {
            objects.Clear();
            destroyed.Clear();
            timers.Clear();
            contacts.Clear();
        }

        // The two objects touch in the coming frame.
        public static void Touch(GameObject first, GameObject second)
        {
            contacts.Add((first, second));
        }

        internal static void Later(float seconds, Action run)
        {
            timers.Add((Time.time + seconds, run));
        }

        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            List<MonoBehaviour> behaviours = objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
            foreach (MonoBehaviour behaviour in behaviours.Where(b => !b.started))
            {
                behaviour.started = true;
                behaviour.Call("Start");
            }
            behaviours.ForEach(b => b.Call("Update"));
            List<(float due, Action run)> due = timers.FindAll(t => t.due <= Time.time);
            timers.RemoveAll(t => t.due <= Time.time);
            due.ForEach(t => t.run());
            foreach (Rigidbody2D body in objects.SelectMany(o => o.components.OfType<Rigidbody2D>()))
            {
                body.velocity = body.velocity + body.force * deltaTime;
                body.force = new Vector2(0, 0);
            }
            foreach ((GameObject first, GameObject second) in contacts)
            {
                Collide(first, second);
                Collide(second, first);
            }
            contacts.Clear();
            objects.RemoveAll(destroyed.Contains);
            destroyed.Clear();
            Input.previous = Input.held;
            Input.held = new();
            Input.axes.Clear();
        }

        static void Collide(GameObject self, GameObject other)
        {
            foreach (MonoBehaviour behaviour in self.components.OfType<MonoBehaviour>())
            {
                behaviour.Call("OnCollisionEnter2D", new Collision2D { gameObject = other });
            }
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }

    public class Button : Component
    {
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        static Scene active;

        public static Scene GetActiveScene()
        {
            return active;
        }

        // Sets the active scene's name; the example then builds that scene.
        public static void LoadScene(string sceneName)
        {
            active.name = sceneName;
        }
    }
}
