// A plain stand-in for the Unity engine: the members the game's scripts call, and a frame loop the host drives.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using static System.Reflection.BindingFlags;

namespace UnityEngine;

public class Object
{
    public string name;

    /// <summary>
    /// This removes the object at once and only when it is a GameObject; a component passed here
    /// stays. Unity destroys either kind, after the current frame.
    /// </summary>
    public static void Destroy(Object obj) => Engine.objects.Remove(obj as GameObject);
}

public class GameObject : Object
{
    internal List<Component> components = new();

    public GameObject(string name)
    {
        this.name = name;
        transform = AddComponent<Transform>();
        Engine.objects.Add(this);
    }

    public Transform transform { get; }
    public bool activeSelf = true;

    /// <summary>
    /// This only sets the flag; unlike Unity, no OnEnable or OnDisable is sent.
    /// </summary>
    public void SetActive(bool value) => activeSelf = value;

    public T AddComponent<T>() where T : Component, new()
    {
        var component = new T { gameObject = this };
        components.Add(component);
        return component;
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    public static GameObject Find(string name) => Engine.objects.Find(o => o.activeSelf && o.name == name);
}

public class Component : Object
{
    public GameObject gameObject;
    public Transform transform => gameObject.transform;

    public T GetComponent<T>() => gameObject.GetComponent<T>();
}

public class Transform : Component
{
    public Vector3 position;
    public Vector3 up => Vector3.up;
}

public class MonoBehaviour : Component
{
    internal bool started;

    public static void print(object message) => Console.WriteLine(message);

    public void StartCoroutine(IEnumerator routine) => Engine.Resume(routine);
}

public record WaitForSeconds(float seconds);

public class Camera : Component { public int targetDisplay; }

public class Animator : Component { }

public class ParticleSystem : Component
{
    public bool isPlaying;

    public void Play() => isPlaying = true;
}

public class Display
{
    public static Display[] displays = { new Display() };
    public bool active;

    public void Activate() => active = true;
}

public enum KeyCode { M }

public static class Input
{
    // Set by the host: axes held, and buttons and keys pressed or released this frame.
    public static Dictionary<string, float> axes = new();
    public static HashSet<string> pressed = new(), released = new();

    public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);
    public static bool GetButtonDown(string buttonName) => pressed.Contains(buttonName);
    public static bool GetButtonUp(string buttonName) => released.Contains(buttonName);
    public static bool GetKeyDown(KeyCode key) => pressed.Contains(key.ToString());
}

public static class Time
{
    public static float time { get; internal set; }
    public static float deltaTime => 0.02f;
}

public static class Debug
{
    public static void LogError(object message) => Console.Error.WriteLine(message);
}

public static class Engine
{
    internal static List<GameObject> objects = new();
    static List<(IEnumerator routine, float wake)> waiting = new();

    internal static List<T> All<T>() => objects.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<T>()).ToList();

    // One frame: new scripts start, then FixedUpdate, physics and triggers, Update, and due coroutines.
    public static void Step()
    {
        var fresh = All<MonoBehaviour>().Where(s => !s.started).ToList();
        // Awake and OnEnable wait for the next Step here, whereas Unity runs them inside
        // AddComponent on an active object.
        fresh.ForEach(s => { s.started = true; Send(s, "Awake"); Send(s, "OnEnable"); });
        fresh.ForEach(s => Send(s, "Start"));
        All<MonoBehaviour>().ForEach(s => Send(s, "FixedUpdate"));
        // Bodies pass straight through colliders, unlike Unity's, which resolve contacts.
        foreach (var body in All<Rigidbody>())
        {
            if (body.useGravity)
                body.velocity += Physics.gravity * Time.deltaTime;
            body.transform.position += body.velocity * Time.deltaTime;
        }
        // The message is sent on every frame the boxes overlap, and only to the trigger's scripts.
        // Unity sends OnTriggerEnter once on entry, to both objects.
        Triggers<Collider>("OnTriggerEnter");
        Triggers<Collider2D>("OnTriggerEnter2D");
        All<MonoBehaviour>().ForEach(s => Send(s, "Update"));
        var due = waiting.FindAll(w => w.wake <= Time.time);
        waiting.RemoveAll(due.Contains);
        due.ForEach(w => Resume(w.routine));
        Input.pressed.Clear();
        Input.released.Clear();
        Time.time += Time.deltaTime;
    }

    internal static void Resume(IEnumerator routine)
    {
        if (routine.MoveNext())
            waiting.Add((routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
    }

    // Calls a message of a script still in the scene, found up its class chain, most derived first.
    static void Send(MonoBehaviour script, string message, params object[] args)
    {
        for (var type = script.GetType(); objects.Contains(script.gameObject) && type != typeof(MonoBehaviour); type = type.BaseType)
            if (type.GetMethod(message, Instance | Public | NonPublic | DeclaredOnly) is { } method)
            {
                method.Invoke(script, args);
                return;
            }
    }

    static void Triggers<T>(string message) where T : ColliderBox
    {
        var boxes = All<T>();
        foreach (var trigger in boxes.Where(b => b.isTrigger))
            foreach (var other in boxes.Where(b => b != trigger && Overlap(b, trigger)))
                trigger.gameObject.components.OfType<MonoBehaviour>().ToList().ForEach(s => Send(s, message, other));
    }

    static bool Overlap(ColliderBox a, ColliderBox b) =>
        Enumerable.Range(0, 3).All(i => Math.Abs(a.transform.position[i] - b.transform.position[i]) * 2 < a.size[i] + b.size[i]);
}
