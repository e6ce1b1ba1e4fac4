// A plain stand-in for Unity, not Unity (no registry serves it): only what src/ calls, and what runs it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public struct Vector3
{
    public float x, y, z;

    public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);

    public static Vector3 zero;
    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    public static Vector3 operator *(Vector3 a, float f) => new Vector3(a.x * f, a.y * f, a.z * f);
    public static Vector3 operator /(Vector3 a, float f) => new Vector3(a.x / f, a.y / f, a.z / f);

    public static float Distance(Vector3 a, Vector3 b)
    {
        Vector3 d = a - b;
        return MathF.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
    }

    public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
}

public struct Quaternion
{
    public float x, y, z, w;

    public Quaternion(float x, float y, float z, float w) => (this.x, this.y, this.z, this.w) = (x, y, z, w);

    public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
        a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
        a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
        a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
        a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

    // As Unity does: about z, then x, then y, in degrees.
    public static Quaternion Euler(Vector3 e) => Turn(e.y, 0, 1, 0) * Turn(e.x, 1, 0, 0) * Turn(e.z, 0, 0, 1);

    static Quaternion Turn(float degrees, float x, float y, float z)
    {
        float half = degrees * MathF.PI / 360, sin = MathF.Sin(half);
        return new Quaternion(x * sin, y * sin, z * sin, MathF.Cos(half));
    }
}

public class Object
{
    public static T FindObjectOfType<T>() where T : class => Engine.Active<T>().FirstOrDefault();

    /// <summary>
    /// Removal is immediate here, whereas Unity destroys an object at the end of the frame.
    /// </summary>
    public static void Destroy(GameObject obj)
    {
        obj.activeSelf = false;
        GameObject.live.Remove(obj);
    }

    public static void DontDestroyOnLoad(GameObject target) => target.kept = true;
}

public class GameObject : Object
{
    internal static List<GameObject> live = new();
    internal List<Component> components = new();
    internal bool kept;
    public bool activeSelf { get; internal set; } = true;
    /// <summary>
    /// Any string is accepted as a tag here, whereas Unity throws for a tag that is not defined.
    /// </summary>
    public string tag;
    /// <summary>
    /// This transform is no component, so GetComponent&lt;Transform&gt;() finds nothing, unlike in
    /// Unity.
    /// </summary>
    public Transform transform = new Transform();

    public GameObject() => live.Add(this);

    public void SetActive(bool value) => activeSelf = value;

    public T GetComponent<T>() where T : class => components.OfType<T>().FirstOrDefault();

    public T AddComponent<T>() where T : Component, new()
    {
        T component = new T { gameObject = this };
        components.Add(component);
        if (activeSelf)
        {
            Engine.Send(component, "Awake");
        }
        return component;
    }
}

public class Transform
{
    public Vector3 position;
    public Quaternion rotation = new Quaternion(0, 0, 0, 1);
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    internal bool started;
    public Transform transform => gameObject.transform;
    public string tag => gameObject.tag;

    public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();
}

public class MonoBehaviour : Component
{
}

public enum ForceMode
{
    VelocityChange
}

public class Rigidbody : Component
{
    public Vector3 velocity;
    public Vector3 position => transform.position;
    public Quaternion rotation => transform.rotation;

    public void AddForce(float x, float y, float z, ForceMode mode) => velocity += new Vector3(x, y, z);

    public void MoveRotation(Quaternion rot) => transform.rotation = rot;
}

// A box of this size around its transform's position.
public class Collider : Component
{
    public Vector3 size = new Vector3(1, 1, 1);
    public bool isTrigger;

    internal bool Overlaps(Collider other)
    {
        Vector3 d = transform.position - other.transform.position, reach = (size + other.size) * 0.5f;
        return Math.Abs(d.x) < reach.x && Math.Abs(d.y) < reach.y && Math.Abs(d.z) < reach.z;
    }
}

public class Collision
{
    public Collider collider;
}

public enum KeyCode
{
    LeftControl
}

public static class Input
{
    public static HashSet<string> keys = new();
    public static Dictionary<string, float> axes = new();

    public static bool GetKey(string name) => keys.Contains(name);
    public static bool GetKey(KeyCode key) => keys.Contains(key.ToString());
    /// <summary>
    /// An axis that was never set gives 0 here, whereas Unity throws for an axis that is not
    /// defined.
    /// </summary>
    public static float GetAxisRaw(string axisName) => axes.GetValueOrDefault(axisName);
}

public static class Time
{
    public static float deltaTime;
}

public static class Debug
{
    public static void Log(object message) => Console.Error.WriteLine(message);
}

// The host's player loop: each RunFrame is one frame of 1/60 s.
public static class Engine
{
    const BindingFlags AnyMethod = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
    static int owed; // in 1/300 s: a frame brings 5, a fixed step takes 6
    static HashSet<(Collider, Collider)> contacts = new();

    public static void RunFrame()
    {
        for (owed += 5; owed >= 6; owed -= 6)
        {
            Time.deltaTime = 0.02f;
            SendAll("FixedUpdate");
            foreach (Rigidbody body in Active<Rigidbody>())
            {
                // Only velocity moves a body here: unlike Unity, no gravity, drag or collision
                // response acts on it.
                body.transform.position += body.velocity * 0.02f;
                Touch(body.GetComponent<Collider>());
            }
        }
        Time.deltaTime = 1f / 60;
        SendAll("Update");
        SceneManagement.SceneManager.LoadAsked();
    }

    internal static List<T> Active<T>() => GameObject.live.Where(o => o.activeSelf).SelectMany(o => o.components).OfType<T>().ToList();

    internal static void Send(Component component, string message, params object[] args) =>
        component.GetType().GetMethod(message, AnyMethod)?.Invoke(component, args);

    static void SendAll(string message)
    {
        foreach (Component component in Active<Component>().Where(c => !c.started))
        {
            component.started = true;
            Send(component, "Start");
        }
        foreach (Component component in Active<Component>())
        {
            Send(component, message);
        }
    }

    static void Touch(Collider body)
    {
        foreach (Collider other in Active<Collider>().Where(c => c.gameObject != body.gameObject))
        {
            if (!body.Overlaps(other))
            {
                contacts.Remove((body, other));
            }
            else if (contacts.Add((body, other)))
            {
                Tell(body, other);
                Tell(other, body);
            }
        }
    }

    static void Tell(Collider to, Collider from)
    {
        bool trigger = to.isTrigger || from.isTrigger;
        foreach (Component component in to.gameObject.components.ToList())
        {
            // Only entry messages are sent here, whereas Unity also sends Stay and Exit messages.
            Send(component, trigger ? "OnTriggerEnter" : "OnCollisionEnter", trigger ? from : new Collision { collider = from });
        }
    }
}
