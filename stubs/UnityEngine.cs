// Stand-in for the Unity engine: the members that the scripts call, and a frame loop (Engine) for the host's part.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public static class Engine {
    internal static List<Coroutine> coroutines = new List<Coroutine>();

    public static void Frame(float deltaTime) {
        Time.deltaTime = Time.unscaledDeltaTime = deltaTime;
        Coroutine[] running = coroutines.ToArray();
        // Awake is sent here, at the next frame, not inside AddComponent as in Unity.
        foreach (MonoBehaviour behaviour in Behaviours().Where(b => !b.awoken)) {
            behaviour.awoken = true;
            Send(behaviour, "Awake");
        }
        foreach (MonoBehaviour behaviour in Behaviours().Where(b => b.enabled && !b.started)) {
            behaviour.started = true;
            Send(behaviour, "Start");
        }
        foreach (MonoBehaviour behaviour in Behaviours().Where(b => b.enabled)) Send(behaviour, "Update");
        // Coroutines keep running after their behaviour is destroyed or deactivated, whereas Unity
        // stops them.
        foreach (Coroutine coroutine in running) {
            if ((coroutine.wait -= deltaTime) <= 0) Step(coroutine);
        }
        foreach (MonoBehaviour behaviour in Behaviours().Where(b => b.enabled)) Send(behaviour, "OnGUI");
        Input.down.Clear();
        Input.inputString = "";
    }

    public static void Clear() {
        foreach (GameObject gameObject in GameObject.all.ToArray()) Object.Destroy(gameObject);
        coroutines.Clear();
    }

    internal static void Step(Coroutine coroutine) {
        // Any yield other than WaitForSeconds, WaitForEndOfFrame included, resumes next frame.
        // Unity resumes WaitForEndOfFrame at the end of the same frame.
        if (!coroutine.routine.MoveNext()) coroutines.Remove(coroutine);
        else coroutine.wait = coroutine.routine.Current is WaitForSeconds wait ? wait.seconds : 0;
    }

    static List<MonoBehaviour> Behaviours() {
        return GameObject.all.Where(o => o.activeSelf).SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
    }

    static void Send(MonoBehaviour behaviour, string message) {
        MethodInfo method = behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        if (method != null) method.Invoke(behaviour, null);
    }
}

public class Object {
    bool destroyed;
    public string name;

    /// <summary>
    /// Destroys at once and leaves child objects alone. Unity waits until the frame ends and
    /// destroys children too.
    /// </summary>
    public static void Destroy(Object obj) {
        obj.destroyed = true;
        if (obj is GameObject gameObject) {
            GameObject.all.Remove(gameObject);
            gameObject.components.ForEach(c => c.destroyed = true);
        } else if (obj is Component component) {
            component.gameObject.components.Remove(component);
        }
    }

    public static T FindObjectOfType<T>() where T : Object {
        return GameObject.all.Where(o => o.activeSelf).Select(o => o.GetComponent<T>()).FirstOrDefault(c => c != null);
    }

    static bool Alive(Object obj) { return (object)obj != null && !obj.destroyed; }
    public static bool operator ==(Object a, Object b) { return (object)a == (object)b || !Alive(a) && !Alive(b); }
    public static bool operator !=(Object a, Object b) { return !(a == b); }
    public override bool Equals(object other) { return base.Equals(other); }
    public override int GetHashCode() { return base.GetHashCode(); }
}

public class GameObject : Object {
    internal static List<GameObject> all = new List<GameObject>();
    internal List<Component> components = new List<Component>();

    public Transform transform { get; private set; }
    public bool activeSelf { get; private set; } = true;

    public GameObject(string name) {
        this.name = name;
        transform = AddComponent<Transform>();
        all.Add(this);
    }

    public T AddComponent<T>() where T : Component, new() {
        T component = new T();
        component.gameObject = this;
        components.Add(component);
        return component;
    }

    public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
    /// <summary>
    /// Only sets the flag: no OnEnable or OnDisable is sent, unlike Unity.
    /// </summary>
    public void SetActive(bool value) { activeSelf = value; }
}

public class Component : Object {
    public GameObject gameObject { get; internal set; }
    public Transform transform { get { return gameObject.transform; } }

    public T GetComponent<T>() { return gameObject.GetComponent<T>(); }

    /// <summary>
    /// Also searches inactive children, while Unity's default skips inactive objects.
    /// </summary>
    public T GetComponentInChildren<T>() {
        T component = GetComponent<T>();
        foreach (GameObject child in GameObject.all.Where(o => o.transform.parent == transform)) {
            if (component == null) component = child.transform.GetComponentInChildren<T>();
        }
        return component;
    }
}

public class Transform : Component {
    public Vector3 position;
    public Quaternion rotation;
    public Transform parent;
}

public class Behaviour : Component {
    public bool enabled = true;
}

public class MonoBehaviour : Behaviour {
    internal bool awoken, started;

    public Coroutine StartCoroutine(IEnumerator routine) {
        Coroutine coroutine = new Coroutine { routine = routine };
        Engine.coroutines.Add(coroutine);
        Engine.Step(coroutine);
        return coroutine;
    }
}

public class Coroutine {
    internal IEnumerator routine;
    internal float wait;
}

public class WaitForSeconds {
    internal float seconds;
    public WaitForSeconds(float seconds) { this.seconds = seconds; }
}

public class WaitForEndOfFrame { }

public struct Vector2 {
    public float x, y;
    public Vector2(float x, float y) { this.x = x; this.y = y; }

    public Vector2 normalized {
        get {
            float length = (float)Math.Sqrt(x * x + y * y);
            return length > 1e-5f ? new Vector2(x / length, y / length) : new Vector2(0, 0);
        }
    }
}

public struct Vector3 {
    public float x, y, z;
    public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
}

public struct Quaternion { }

public struct Color {
    public float r, g, b, a;
    public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
}

public struct Rect {
    public Rect(float x, float y, float width, float height) { }
}

public static class Mathf {
    public static float Lerp(float a, float b, float t) { return a + (b - a) * Math.Clamp(t, 0f, 1f); }
}

public static class Random {
    internal static System.Random generator = new System.Random();
    /// <summary>
    /// Here max is exclusive, while Unity's float Range includes it.
    /// </summary>
    public static float Range(float min, float max) { return min + (float)generator.NextDouble() * (max - min); }
}

public static class Time {
    public static float deltaTime { get; internal set; }
    public static float unscaledDeltaTime { get; internal set; }
}

public enum KeyCode { Return, K }

public static class Input {
    internal static HashSet<string> down = new HashSet<string>();
    static Dictionary<string, float> axes = new Dictionary<string, float>();
    public static string inputString = "";

    public static void Press(string name) { down.Add(name); }
    public static void SetAxis(string name, float value) { axes[name] = value; }
    public static bool GetButtonDown(string name) { return down.Contains(name); }
    public static bool GetKeyDown(KeyCode key) { return down.Contains(key.ToString()); }

    /// <summary>
    /// Returns the last value set, or 0 for an unknown name, with no smoothing. Unity throws for an
    /// axis that is not defined.
    /// </summary>
    public static float GetAxis(string name) { return axes.GetValueOrDefault(name); }
}

public static class Debug {
    public static void Log(object message) { Console.WriteLine(message); }
    public static void LogWarning(object message) { Console.WriteLine(message); }
}

public enum CursorLockMode { None, Locked }

public static class Cursor {
    public static bool visible = true;
    public static CursorLockMode lockState;
}

public static class Screen {
    public static int width = 1920, height = 1080;
}

public static class GUI {
    public static string lastLabel;
    public static void Label(Rect position, string text, GUIStyle style) { lastLabel = text; }
}

public class GUIStyle {
    public TextAnchor alignment;
    public int fontSize;
    public GUIStyleState normal = new GUIStyleState();
}

public class GUIStyleState {
    public Color textColor;
}

public enum TextAnchor { UpperLeft }

public class Camera : Behaviour {
    public float fieldOfView = 60;
    /// <summary>
    /// Takes the first camera found and ignores the MainCamera tag that Unity uses.
    /// </summary>
    public static Camera main { get { return FindObjectOfType<Camera>(); } }
}

public class Collider : Behaviour { }

public class AudioSource : Behaviour {
    public AudioClip clip;
    public float volume = 1, pitch = 1;
    public bool loop;
    public bool isPlaying { get; private set; }
    public void Play() { isPlaying = true; }
}

public class AudioClip : Object { }

public class Animator : Behaviour {
    Dictionary<int, float> parameters = new Dictionary<int, float>();

    /// <summary>
    /// string.GetHashCode differs between .NET Core runs, so these ids are not stable as Unity's
    /// are.
    /// </summary>
    public static int StringToHash(string name) { return name.GetHashCode(); }

    public void SetFloat(int id, float value, float dampTime, float deltaTime) {
        float current = GetFloat(id);
        parameters[id] = current + (value - current) * Math.Min(1, deltaTime / dampTime);
    }

    public float GetFloat(int id) { return parameters.GetValueOrDefault(id); }
}

public class Sprite : Object { }

public class ScriptableObject : Object { }

public class RangeAttribute : Attribute {
    public RangeAttribute(float min, float max) { }
}

public class HideInInspector : Attribute { }
