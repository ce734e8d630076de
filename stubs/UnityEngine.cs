// A plain stand-in for the Unity engine, which no registry serves: only the members that the scripts
// (and the start, doing the part of Unity and its scene) call. It has no renderer, no browser and no
// other scene; each change the scripts make, and each Debug.Log message, becomes a line in Engine.lines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

namespace UnityEngine;

/// <summary>
/// Not one of Unity's names: the player loop and clock that Unity runs, and the lines a run shows.
/// </summary>
public static class Engine {
    public const double frameTime = 0.05;
    public static readonly List<string> lines = new List<string>();
    internal static readonly List<GameObject> objects = new List<GameObject>();
    internal static readonly List<Job> jobs = new List<Job>();
    static int frame;
    static double time;

    internal class Job {
        public MonoBehaviour owner;
        public IEnumerator routine;
        public int frame;
        public double due;
    }

    public static void Report(string line) {
        lines.Add("[" + time.ToString("0.##", CultureInfo.InvariantCulture) + "] " + line);
    }

    /// <summary>
    /// Plays frames for that many seconds: Start once and Update on each enabled behaviour of an
    /// active object, then the coroutines and Invokes that are due.
    /// </summary>
    public static void Play(double seconds) {
        for (int n = (int)Math.Round(seconds / frameTime); n > 0; n--) {
            time = ++frame * frameTime;
            foreach (var gameObject in objects.ToArray()) {
                foreach (var component in gameObject.components.ToArray()) {
                    var behaviour = component as MonoBehaviour;
                    if (behaviour == null || !behaviour.enabled || !gameObject.activeInHierarchy) continue;
                    if (!behaviour.started) {
                        behaviour.started = true;
                        behaviour.Call("Start");
                    }
                    behaviour.Call("Update");
                }
            }
            foreach (var job in jobs.ToArray()) {
                if (job.frame < frame && time >= job.due - 0.001 && jobs.Remove(job)) Resume(job.owner, job.routine);
            }
        }
    }

    /// <summary>
    /// Drops every object and what they had running, as unloading the scene does.
    /// </summary>
    public static void Clear() {
        objects.Clear();
        jobs.Clear();
    }

    internal static void Resume(MonoBehaviour owner, IEnumerator routine) {
        if (!routine.MoveNext()) return;
        var wait = routine.Current as WaitForSeconds;
        jobs.Add(new Job { owner = owner, routine = routine, frame = frame, due = time + (wait == null ? 0 : wait.seconds) });
    }
}

public class Object {
    public string name;
}

public class GameObject : Object {
    internal readonly List<Component> components = new List<Component>();
    public Transform transform { get; private set; }
    public bool activeSelf { get; private set; }

    public GameObject(string name) {
        this.name = name;
        activeSelf = true;
        transform = AddComponent<Transform>();
        Engine.objects.Add(this);
    }

    public bool activeInHierarchy {
        get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
    }

    public void SetActive(bool value) {
        if (value != activeSelf) Engine.Report(name + (value ? " on" : " off"));
        activeSelf = value;
    }

    public T GetComponent<T>() {
        foreach (var component in components) {
            if (component is T found) return found;
        }
        return default(T);
    }

    public T AddComponent<T>() where T : Component, new() {
        var component = new T { name = name, gameObject = this };
        components.Add(component);
        var behaviour = component as MonoBehaviour;
        if (behaviour != null) behaviour.Call("Awake");
        return component;
    }

    public void SendMessage(string methodName) {
        bool received = false;
        foreach (var component in components.ToArray()) {
            var behaviour = component as MonoBehaviour;
            if (behaviour != null && behaviour.Call(methodName)) received = true;
        }
        if (!received) Engine.Report("SendMessage " + methodName + " has no receiver!");
    }
}

public class Component : Object {
    public GameObject gameObject { get; internal set; }
    public Transform transform { get { return gameObject.transform; } }

    public T GetComponentInParent<T>() {
        for (var parent = transform; parent != null; parent = parent.parent) {
            var found = parent.gameObject.GetComponent<T>();
            if (found != null) return found;
        }
        return default(T);
    }
}

public class Transform : Component {
    public Vector3 position;
    public Vector3 forward = new Vector3(0f, 0f, 1f);
    internal Transform parent;
    readonly List<Transform> children = new List<Transform>();

    public void SetParent(Transform p) {
        parent = p;
        p.children.Add(this);
    }

    public Transform GetChild(int index) {
        return children[index];
    }
}

public class Behaviour : Component {
    bool on = true;

    public bool enabled {
        get { return on; }
        set {
            if (value != on) Engine.Report(name + " " + GetType().Name + (value ? " enabled" : " disabled"));
            on = value;
        }
    }
}

public class MonoBehaviour : Behaviour {
    internal bool started;

    /// <summary>
    /// Runs the routine up to its first yield now, and on from there when the engine's frames reach it.
    /// </summary>
    public void StartCoroutine(IEnumerator routine) {
        Engine.Resume(this, routine);
    }

    public void StopAllCoroutines() {
        Engine.jobs.RemoveAll(job => job.owner == this);
    }

    public void Invoke(string methodName, float time) {
        Engine.Resume(null, Later(methodName, time));
    }

    IEnumerator Later(string methodName, float time) {
        yield return new WaitForSeconds(time);
        Call(methodName);
    }

    /// <summary>
    /// Calls the named method, private ones too, as Unity's messages do; one that returns
    /// IEnumerator runs as a coroutine. False when this behaviour has no such method.
    /// </summary>
    internal bool Call(string methodName) {
        var method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
        if (method == null) return false;
        var routine = method.Invoke(this, null) as IEnumerator;
        if (routine != null) StartCoroutine(routine);
        return true;
    }
}

public struct Vector3 {
    public float x, y, z;

    public Vector3(float x, float y, float z) {
        this.x = x;
        this.y = y;
        this.z = z;
    }

    public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
    public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
    public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
    public static float Dot(Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }
}

public struct RaycastHit {
    public Transform transform;
}

public static class Physics {
    /// <summary>
    /// Hits the nearest active object with an enabled Collider within half a unit of the ray.
    /// </summary>
    public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity) {
        hitInfo = new RaycastHit();
        direction = direction * (1f / (float)Math.Sqrt(Vector3.Dot(direction, direction)));
        foreach (var gameObject in Engine.objects) {
            var collider = gameObject.GetComponent<Collider>();
            if (collider == null || !collider.enabled || !gameObject.activeInHierarchy) continue;
            var to = gameObject.transform.position - origin;
            float along = Vector3.Dot(to, direction);
            var off = to - direction * along;
            if (along < 0f || along > maxDistance || Vector3.Dot(off, off) > 0.25f) continue;
            maxDistance = along;
            hitInfo.transform = gameObject.transform;
        }
        return hitInfo.transform != null;
    }
}

public class Collider : Behaviour { }

public class BoxCollider : Collider { }

public class AudioSource : Behaviour { }

public class AudioClip : Object {
    public float length;
}

public class AnimationClip : Object {
    public float length;
}

public class AnimationState {
    public float speed = 1f;
    internal AnimationClip clip;
}

public class Animation : Behaviour {
    readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

    public AnimationState this[string name] { get { return states[name]; } }

    public void AddClip(AnimationClip clip, string newName) {
        states[newName] = new AnimationState { clip = clip };
    }

    public AnimationClip GetClip(string name) {
        return states[name].clip;
    }

    public void Play(string animation) {
        Engine.Report(name + " plays " + animation);
    }

    public void Stop() {
        Engine.Report(name + " stopped");
    }
}

public class Animator : Behaviour {
    public void SetBool(string name, bool value) {
        Engine.Report(this.name + " " + name + " " + value);
    }

    public void SetTrigger(string name) {
        Engine.Report(this.name + " trigger " + name);
    }
}

public class Texture : Object { }

public class Material : Object {
    public Texture mainTexture;
}

public class MeshRenderer : Component {
    public Material material = new Material();
}

public class WaitForSeconds {
    internal readonly float seconds;

    public WaitForSeconds(float seconds) {
        this.seconds = seconds;
    }
}

public static class Debug {
    public static void Log(object message) {
        Engine.Report(message.ToString());
    }

    /// <summary>Draws nothing: there is no renderer.</summary>
    public static void DrawLine(Vector3 start, Vector3 end) { }
}

public static class Application {
    public static void OpenURL(string url) {
        Engine.Report("open URL " + url);
    }

    public static void LoadLevel(int index) {
        Engine.Report("load level " + index);
    }
}
