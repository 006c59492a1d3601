// Stand-in for the Unity engine's core (UnityEngine): objects, components, scripts, transforms, time,
// input, PlayerPrefs, logging and the application. Nothing is drawn; Host runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        public static void Destroy(Object obj) => Host.doomed.Add(obj);

        public static void DontDestroyOnLoad(Object obj) => ((obj as Component)?.gameObject ?? (GameObject)obj).kept = true;

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var g = Copy(original, null);
            g.transform.position = position;
            g.transform.rotation = rotation;
            return g;
        }

        public static GameObject Instantiate(GameObject original, Transform parent) => Copy(original, parent);

        // Clones the object, its scripts' fields and its children into the scene.
        static GameObject Copy(GameObject original, Transform parent)
        {
            var g = (GameObject)original.MemberwiseClone();
            g.components = new List<Component>();
            g.kept = false;
            Host.objects.Add(g);
            foreach (var k in original.components)
            {
                var c = (Component)k.MemberwiseClone();
                c.gameObject = g;
                g.components.Add(c);
                if (c is MonoBehaviour m)
                    m.awoken = m.started = false;
                if (c is Transform t)
                {
                    g.transform = t;
                    t.children = new List<Transform>();
                    t.SetParent(parent, false);
                }
            }
            foreach (var child in original.transform.children)
                Copy(child.gameObject, g.transform);
            return g;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform;
        internal List<Component> components = new List<Component>();
        internal bool self = true, kept;

        public GameObject(string name, params Type[] types)
        {
            this.name = name;
            transform = (Transform)AddComponent(types.Contains(typeof(RectTransform)) ? typeof(RectTransform) : typeof(Transform));
            foreach (var t in types.Where(t => t != typeof(RectTransform)))
                AddComponent(t);
            Host.objects.Add(this);
        }

        public bool activeSelf => self;
        public bool active => self;
        public bool activeInHierarchy => self && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public void SetActive(bool value) => self = value;
        public bool CompareTag(string t) => tag == t;

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T GetComponentInChildren<T>()
        {
            var found = GetComponent<T>();
            for (int i = 0; found == null && i < transform.childCount; i++)
                found = transform.GetChild(i).gameObject.GetComponentInChildren<T>();
            return found;
        }

        // Calls the method on every script of the object, enabled or not, as Unity does.
        public void SendMessage(string method, object value = null)
        {
            foreach (var s in components.OfType<MonoBehaviour>().ToList())
                Host.Call(s, method, value);
        }

        public static GameObject Find(string name) => Host.Live().FirstOrDefault(g => g.name == name);
        public static GameObject FindWithTag(string tag) => Host.Live().FirstOrDefault(g => g.tag == tag);
        public static GameObject[] FindGameObjectsWithTag(string tag) => Host.Live().Where(g => g.tag == tag).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public bool CompareTag(string t) => gameObject.tag == t;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public Coroutine StartCoroutine(IEnumerator routine) => Host.Begin(this, routine);

        public void Invoke(string method, float time) => StartCoroutine(Later(method, time));

        IEnumerator Later(string method, float time)
        {
            yield return new WaitForSeconds(time);
            Host.Call(this, method, null);
        }
    }

    public class HideInInspector : Attribute
    {
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal object wait;
        internal double until;
        internal int frame;
        internal bool done;
    }

    public class Transform : Component
    {
        public Vector3 localPosition, localScale = Vector3.one;
        public Quaternion localRotation = Quaternion.identity;
        Transform up;
        internal List<Transform> children = new List<Transform>();

        public Transform parent { get => up; set => SetParent(value); }
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        public void SetParent(Transform p) => SetParent(p, true);

        public void SetParent(Transform p, bool worldPositionStays)
        {
            Vector3 pos = position;
            Quaternion rot = rotation;
            up?.children.Remove(this);
            up = p;
            p?.children.Add(this);
            if (worldPositionStays)
            {
                position = pos;
                rotation = rot;
            }
        }

        public Vector3 position
        {
            get => up == null ? localPosition : up.position + up.rotation * localPosition;
            set => localPosition = up == null ? value : Quaternion.Inverse(up.rotation) * (value - up.position);
        }

        public Quaternion rotation
        {
            get => up == null ? localRotation : up.rotation * localRotation;
            set => localRotation = up == null ? value : Quaternion.Inverse(up.rotation) * value;
        }

        public Vector3 eulerAngles { set => rotation = Quaternion.Euler(value); }
        public Vector3 forward => rotation * Vector3.forward;

        internal Vector3 lossyScale
        {
            get
            {
                Vector3 s = up == null ? Vector3.one : up.lossyScale;
                return new Vector3(s.x * localScale.x, s.y * localScale.y, s.z * localScale.z);
            }
        }

        public void LookAt(Transform target)
        {
            if (target.position != position)
                rotation = Quaternion.LookRotation(target.position - position);
        }

        public void Rotate(float x, float y, float z) => localRotation = localRotation * Quaternion.Euler(x, y, z);
    }

    public class RectTransform : Transform
    {
    }

    public static class Time
    {
        internal static double now, loaded;
        public static float timeScale = 1f;
        public static float deltaTime;
        public static float time => (float)now;
        public static float timeSinceLevelLoad => (float)(now - loaded);
    }

    public enum KeyCode
    {
        Escape
    }

    // Set by the host: the joystick or arrow axes, and the keys pressed this frame.
    public static class Input
    {
        public static Dictionary<string, float> axes = new Dictionary<string, float>();
        public static HashSet<KeyCode> down = new HashSet<KeyCode>();
        public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
    }

    // Kept in memory for the life of the process.
    public static class PlayerPrefs
    {
        static Dictionary<string, object> prefs = new Dictionary<string, object>();
        public static int GetInt(string key, int defaultValue = 0) => prefs.TryGetValue(key, out var v) ? (int)v : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0f) => prefs.TryGetValue(key, out var v) ? (float)v : defaultValue;
        public static string GetString(string key, string defaultValue = "") => prefs.TryGetValue(key, out var v) ? (string)v : defaultValue;
        public static void SetInt(string key, int value) => prefs[key] = value;
        public static void SetString(string key, string value) => prefs[key] = value;
        public static void DeleteAll() => prefs.Clear();
    }

    public enum LogType
    {
        Exception,
        Log
    }

    public static class Debug
    {
        public static void Log(object message) => Application.Log(message.ToString(), LogType.Log);
        public static void LogException(Exception e) => Application.Log(e.GetType().Name + ": " + e.Message, LogType.Exception);
    }

    public enum RuntimePlatform
    {
        OSXPlayer,
        IPhonePlayer,
        Android
    }

    public static class Application
    {
        public static event Action<string, string, LogType> logMessageReceived;
        public static RuntimePlatform platform => RuntimePlatform.Android;
        public static void OpenURL(string url) => Debug.Log("OpenURL " + url);
        public static void Quit() => Host.quit = true;
        internal static void Log(string message, LogType type) => logMessageReceived?.Invoke(message, "", type);
    }
}
