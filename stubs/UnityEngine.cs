// Stand-in for the Unity engine: only the members that src/ calls, doing what the engine does with them.
// No rendering and no frame loop: the host (example/) creates the objects and loads the scenes.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class Object
    {
        internal static readonly List<MonoBehaviour> live = new List<MonoBehaviour>();

        internal GameObject Owner
        {
            get { return this as GameObject ?? ((MonoBehaviour)this).gameObject; }
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return live.OfType<T>().FirstOrDefault();
        }

        public static void DontDestroyOnLoad(Object target)
        {
            target.Owner.keep = true;
        }

        /// <summary>
        /// Destroying a component here removes its whole object, at once and without OnDestroy;
        /// Unity destroys just that component, at the end of the frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            foreach (var component in obj.Owner.components)
            {
                if (live.Remove(component))
                {
                    Send(component, "OnDisable");
                }
            }
        }

        internal static void Send(Object target, string message)
        {
            var method = target.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            method?.Invoke(target, null);
        }
    }

    public class GameObject : Object
    {
        internal readonly List<MonoBehaviour> components = new List<MonoBehaviour>();
        internal bool keep;
        public string name;

        public GameObject(string name)
        {
            this.name = name;
        }

        public T AddComponent<T>() where T : MonoBehaviour, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            live.Add(component);
            // Start is sent here, inside AddComponent; Unity delays it until just before the
            // component's first Update.
            foreach (var message in new[] { "Awake", "OnEnable", "Start" })
            {
                if (live.Contains(component))
                {
                    Send(component, message);
                }
            }
            return component;
        }
    }

    public class MonoBehaviour : Object
    {
        public GameObject gameObject { get; internal set; }

        public void Invoke(string methodName, float time)
        {
            // The method runs later on a thread-pool task, even after Destroy; Unity runs it on
            // the main thread and cancels it when the component is destroyed.
            Task.Delay(TimeSpan.FromSeconds(time)).ContinueWith(_ => Send(this, methodName));
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.Error.WriteLine(message);
        }
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue = 0)
        {
            return ints.TryGetValue(key, out var value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            ints[key] = value;
        }

        public static bool HasKey(string key)
        {
            return ints.ContainsKey(key);
        }
    }

    public enum RuntimePlatform { OSXPlayer, IPhonePlayer, LinuxPlayer }

    public static class Application
    {
        public static bool runInBackground;
        public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
        public static string loadedLevelName { get; private set; }

        public static void LoadLevel(string name)
        {
            foreach (var gameObject in Object.live.Select(c => c.gameObject).Where(g => !g.keep).Distinct().ToList())
            {
                Object.Destroy(gameObject);
            }
            loadedLevelName = name;
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text;
    }
}
