// A stand-in for the Unity engine: what the scripts call, and a player loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using static System.Reflection.BindingFlags;

namespace UnityEngine;

public class GameObject : Component
{
    public string tag;
    public bool activeSelf = true;
    public List<Component> components;

    public GameObject(string tag, params Component[] parts)
    {
        (this.tag, gameObject, components) = (tag, this, [.. parts]);
        components.ForEach(c => c.gameObject = this);
        PlayerLoop.objects.Add(this);
    }

    public void AddComponent<T>() where T : Component, new() => components.Add(new T { gameObject = this });
    /// <summary>
    /// Only sets the flag; PlayerLoop still updates and collides inactive objects, whereas Unity
    /// skips them.
    /// </summary>
    public void SetActive(bool value) => activeSelf = value;
}

public class Component
{
    public GameObject gameObject;
    public Transform transform => GetComponent<Transform>();
    public T GetComponent<T>() => gameObject.components.OfType<T>().FirstOrDefault();
    public bool CompareTag(string tag) => gameObject.tag == tag;

    /// <summary>
    /// Removes the object at once; Unity delays destruction until after the current Update loop.
    /// </summary>
    public static void Destroy(GameObject obj) => PlayerLoop.objects.Remove(obj);

    /// <summary>
    /// Copies components shallowly and ignores rotation; Unity clones the object, remaps references
    /// within it and applies the rotation.
    /// </summary>
    public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) =>
        new(original.tag, [.. original.components.Select(c => (Component)c.MemberwiseClone())]) { transform = { position = position } };
}

public class Transform : Component
{
    public Vector3 position, localScale = new(1, 1, 1);
    public ref Vector3 localPosition => ref position;
}

public class Rigidbody2D : Component { public Vector2 velocity; }
public class Collider2D : Component { public bool isTrigger; }
public class Collision2D { public Collider2D collider; public Vector2 relativeVelocity; }
public class AudioSource : Component { public int plays; public void Play() => plays++; }

public class MonoBehaviour : Component
{
    public void StartCoroutine(string methodName) => Step((IEnumerator)Send(methodName));

    public void InvokeRepeating(string methodName, float time, float repeatRate) =>
        Later(time, () => { Send(methodName); InvokeRepeating(methodName, repeatRate, repeatRate); });

    internal object Send(string methodName, params object[] args) =>
        GetType().GetMethod(methodName, Instance | Public | NonPublic)?.Invoke(this, args);

    void Step(IEnumerator routine)
    {
        if (routine.MoveNext())
        {
            // A null yield, which Unity treats as one frame, fails here, as does any yield other
            // than WaitForSeconds.
            Later(((WaitForSeconds)routine.Current).seconds, () => Step(routine));
        }
    }

    void Later(float seconds, Action action) => PlayerLoop.timers.Add((this, Time.time + seconds, action));
}

public static class PlayerLoop
{
    public static List<GameObject> objects = [];
    internal static List<(MonoBehaviour owner, float due, Action action)> timers = [];
    static HashSet<MonoBehaviour> started = [];

    public static void Frame(float seconds)
    {
        var step = seconds * Time.timeScale;
        Time.time += step;
        var behaviours = objects.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
        behaviours.Where(started.Add).ToList().ForEach(b => b.Send("Start"));
        behaviours.ForEach(b => b.Send("Update"));
        var due = timers.Where(t => t.due <= Time.time).ToList();
        timers.RemoveAll(due.Contains);
        due.Where(t => objects.Contains(t.owner.gameObject)).ToList().ForEach(t => t.action());
        foreach (var body in objects.Select(g => g.GetComponent<Rigidbody2D>()).OfType<Rigidbody2D>().ToList())
        {
            var before = Touching(body);
            // Gravity is fixed and there is no contact response, so bodies pass through colliders
            // and only get enter messages, unlike Unity's 2D physics.
            body.velocity.y -= 9.81f * step;
            body.transform.position.x += body.velocity.x * step;
            body.transform.position.y += body.velocity.y * step;
            foreach (var other in Touching(body).Except(before))
            {
                Enter(body.gameObject, other);
                Enter(other, body.gameObject);
            }
        }
    }

    static List<GameObject> Touching(Component body) =>
        [.. objects.Where(g => g != body.gameObject && g.GetComponent<Collider2D>() != null && Overlap(body.transform, g.transform))];

    static bool Overlap(Transform a, Transform b) =>
        Math.Abs(a.position.x - b.position.x) * 2 < Math.Abs(a.localScale.x) + Math.Abs(b.localScale.x) &&
        Math.Abs(a.position.y - b.position.y) * 2 < a.localScale.y + b.localScale.y;

    static void Enter(GameObject self, GameObject other)
    {
        var collider = other.GetComponent<Collider2D>();
        var trigger = collider.isTrigger || self.GetComponent<Collider2D>().isTrigger;
        Vector2 own = Velocity(self), its = Velocity(other);
        var message = trigger ? (object)collider : new Collision2D { collider = collider, relativeVelocity = new(its.x - own.x, its.y - own.y) };
        self.components.OfType<MonoBehaviour>().ToList().ForEach(b => b.Send(trigger ? "OnTriggerEnter2D" : "OnCollisionEnter2D", message));
    }

    static Vector2 Velocity(GameObject obj) => obj.GetComponent<Rigidbody2D>()?.velocity ?? new();
}

public struct Vector2(float x, float y)
{
    public float x = x, y = y;
    public static implicit operator Vector2(Vector3 v) => new(v.x, v.y);
    public static implicit operator Vector3(Vector2 v) => new(v.x, v.y, 0);
}

public struct Vector3(float x, float y, float z) { public float x = x, y = y, z = z; }
public struct Quaternion { public static Quaternion identity; }
public enum KeyCode { None, Escape }
public static class Time { public static float timeScale = 1, time; }

public static class Input
{
    public static float horizontal;
    public static KeyCode pressed;
    /// <summary>
    /// Ignores axisName; Unity reads the named axis.
    /// </summary>
    public static float GetAxis(string axisName) => horizontal;
    public static bool GetKeyDown(KeyCode key) => key == pressed;
}

public static class PlayerPrefs
{
    static Dictionary<string, int> values = [];
    public static int GetInt(string key, int defaultValue) => values.GetValueOrDefault(key, defaultValue);
    public static void SetInt(string key, int value) => values[key] = value;
    /// <summary>
    /// Does nothing, so values last only for the process; Unity writes them to storage.
    /// </summary>
    public static void Save() { }
}

public static class Mathf { public static int FloorToInt(float f) => (int)MathF.Floor(f); public static float Round(float f) => MathF.Round(f); }

public static class Random
{
    public static float Range(float min, float max) => min + System.Random.Shared.NextSingle() * (max - min);
    public static int Range(int min, int max) => System.Random.Shared.Next(min, max);
}

public static class Application { public static bool isPlaying = true; public static void Quit() => isPlaying = false; }
public class WaitForSeconds(float seconds) { public float seconds = seconds; }
public class SerializeField : Attribute { }
public class ScriptableObject { }
public class Texture2D { }
