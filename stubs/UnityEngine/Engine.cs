// Stand-in for the Unity engine's player loop, which is not to be had outside Unity: frames of a
// fixed 1/60 s of simulated time (nothing waits in real time), Start, FixedUpdate, Update and
// coroutines, and one printed line, behind the simulated time, for what a player would notice.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    public static class Engine
    {
        public static int frame;
        public static Action<string> output = Console.WriteLine;
        internal static List<GameObject> scene = new List<GameObject>();
        static List<Coroutine> coroutines = new List<Coroutine>();
        static string lastLog;

        // Destroys the scene and starts the clock, the input and the random numbers again
        public static void Reset()
        {
            foreach (GameObject go in scene.ToArray())
            {
                Object.Destroy(go);
            }
            frame = 0;
            lastLog = null;
            Random.InitState(0);
            Input.Clear();
            XInputDotNetPure.GamePad.Clear();
        }

        // Takes an object and its children out of the scene, as a prefab asset is
        public static void MakePrefab(GameObject prefab)
        {
            foreach (GameObject go in prefab.Tree())
            {
                scene.Remove(go);
            }
        }

        public static void Step()
        {
            foreach (MonoBehaviour b in Live())
            {
                if (!b.started)
                {
                    b.started = true;
                    Call(b, "Start");
                }
            }
            foreach (MonoBehaviour b in Live().Where(m => m.started))
            {
                // FixedUpdate runs exactly once each frame here, whereas Unity runs it on its own
                // fixed timestep, zero or more times a frame.
                Call(b, "FixedUpdate");
            }
            foreach (MonoBehaviour b in Live().Where(m => m.started))
            {
                Call(b, "Update");
            }
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (!c.stopped && frame >= c.resume)
                {
                    Advance(c);
                }
            }
            Input.EndFrame();
            frame++;
        }

        // Each enabled behaviour of each active object, looked at again when it is reached
        static IEnumerable<MonoBehaviour> Live()
        {
            foreach (GameObject go in scene.ToArray())
            {
                foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToArray())
                {
                    if (!go.isDead && go.activeInHierarchy && b.enabled)
                    {
                        yield return b;
                    }
                }
            }
        }

        internal static void Call(Component c, string method)
        {
            c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(c, BindingFlags.DoNotWrapExceptions, null, null, null);
        }

        // Awake for each behaviour that is active for the first time
        internal static void Wake(GameObject root)
        {
            foreach (GameObject go in root.Tree())
            {
                foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToArray())
                {
                    if (!b.awoken && go.activeInHierarchy)
                    {
                        b.awoken = true;
                        Call(b, "Awake");
                    }
                }
            }
        }

        internal static Coroutine Run(MonoBehaviour owner, IEnumerator body)
        {
            Coroutine c = new Coroutine { owner = owner, body = body };
            coroutines.Add(c);
            Advance(c);
            return c;
        }

        static void Advance(Coroutine c)
        {
            if (!c.body.MoveNext() || c.stopped)
            {
                c.stopped = true;
                coroutines.Remove(c);
                return;
            }
            WaitForSeconds wait = c.body.Current as WaitForSeconds;
            // Any yielded value other than WaitForSeconds resumes one frame later here. So
            // WaitForEndOfFrame does not resume within the same frame, and a yielded Coroutine is
            // not waited for, unlike Unity.
            c.resume = frame + (wait == null ? 1 : Math.Max(1, Frames(wait.seconds)));
        }

        internal static void Stop(MonoBehaviour owner)
        {
            foreach (Coroutine c in coroutines.Where(c => ReferenceEquals(c.owner, owner)).ToArray())
            {
                c.stopped = true;
                coroutines.Remove(c);
            }
        }

        internal static int Frames(float seconds)
        {
            return (int)Math.Ceiling(seconds * 60 - 0.001);
        }

        internal static string Tenth(float value)
        {
            return Math.Round(value, 1).ToString("0.0", CultureInfo.InvariantCulture);
        }

        internal static void Show(string line)
        {
            output(Time.time.ToString("0.00", CultureInfo.InvariantCulture) + " " + line);
        }

        // A text on show: printed when it changes
        internal static string Text(Component owner, string current, string value)
        {
            if (value != current)
            {
                Show(owner.name + " text: " + value);
            }
            return value;
        }

        // Debug.Log and print: a message repeated frame after frame is printed once
        internal static void Log(string line)
        {
            if (line != lastLog)
            {
                Show(line);
            }
            lastLog = line;
        }
    }

    public static class Time
    {
        public static float deltaTime => 1f / 60f;
        public static float time => Engine.frame / 60f;
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Engine.Log(message + "");
        }

        /// <summary>
        /// Draws nothing here, unlike Unity, which draws the line in the editor's Scene view.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end, Color color)
        {
        }
    }

    public class YieldInstruction
    {
    }

    public class WaitForEndOfFrame : YieldInstruction
    {
    }

    public class WaitForSeconds : YieldInstruction
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator body;
        internal int resume;
        internal bool stopped;
    }

    public static class Application
    {
        // A folder under the user's local application data, so XDG_DATA_HOME moves it
        public static string persistentDataPath => Directory.CreateDirectory(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "Pears")).FullName;
    }

    public static class JsonUtility
    {
        /// <summary>
        /// Public properties are written and read here as well as fields, whereas Unity's
        /// JsonUtility serializes only fields.
        /// </summary>
        static JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

        public static string ToJson(object obj)
        {
            return JsonSerializer.Serialize(obj, obj.GetType(), options);
        }

        public static T FromJson<T>(string json)
        {
            return JsonSerializer.Deserialize<T>(json, options);
        }
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max)
        {
        }
    }

    public class SerializeField : Attribute
    {
    }

    public class ExecuteInEditMode : Attribute
    {
    }

    public class RequireComponent : Attribute
    {
        public RequireComponent(Type type)
        {
        }
    }
}
