// Stands in for the Unity engine: only what src/ calls, with a small player loop (Engine).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class Object
{
    public string name;

    /// <summary>
    /// Unlike Unity, which copies the original with all its components and places it at the given
    /// position and rotation, this stub returns a new empty object named with "(Clone)" and ignores
    /// position and rotation.
    /// </summary>
    public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
    {
        Console.WriteLine("Instantiate " + original.name);
        return new GameObject(original.name + "(Clone)");
    }

    public static void Destroy(GameObject obj, float t = 0f) => Engine.After(t, () =>
    {
        Engine.scene.Remove(obj);
        Console.WriteLine("Destroy " + obj.name);
    });
}

public class GameObject : Object
{
    public string tag;
    public readonly Transform transform;
    internal readonly List<Component> components = new();

    public GameObject(string name)
    {
        this.name = name;
        transform = AddComponent<Transform>();
        Engine.scene.Add(this);
    }

    public bool activeSelf { get; private set; } = true;

    public bool activeInHierarchy => activeSelf && transform.parent?.gameObject.activeInHierarchy != false;

    public void SetActive(bool value) => activeSelf = value;

    public T AddComponent<T>() where T : Component, new()
    {
        var component = new T { gameObject = this };
        components.Add(component);
        return component;
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    public T GetComponentInChildren<T>()
    {
        T found = activeInHierarchy ? GetComponent<T>() : default;
        foreach (Transform child in transform)
            found ??= child.gameObject.GetComponentInChildren<T>();
        return found;
    }
}

public class Component : Object
{
    public GameObject gameObject;
    public Transform transform => gameObject.transform;
    public string tag => gameObject.tag;

    public T GetComponent<T>() => gameObject.GetComponent<T>();
}

public class MonoBehaviour : Component
{
    internal bool started;
}

public class Transform : Component, IEnumerable
{
    readonly List<Transform> children = new();
    public Vector3 position, forward = Vector3.forward;
    public Transform parent { get; private set; }

    /// <summary>
    /// Unlike Unity, the child is not removed from its old parent's children, so re-parenting
    /// leaves it listed under both.
    /// </summary>
    public void SetParent(Transform newParent)
    {
        parent = newParent;
        newParent?.children.Add(this);
    }

    public IEnumerator GetEnumerator() => children.GetEnumerator();
}

public class Camera : Component
{
    /// <summary>
    /// Unity returns the first enabled camera tagged MainCamera, while this stub takes the first
    /// camera on any active object, whatever its tag.
    /// </summary>
    public static Camera main => Engine.Active<Camera>().FirstOrDefault();
}

public record struct Vector3(float x, float y, float z)
{
    public static Vector3 up => new(0, 1, 0);
    public static Vector3 forward => new(0, 0, 1);
    public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator *(Vector3 a, float d) => new(a.x * d, a.y * d, a.z * d);
    public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
}

public struct Quaternion
{
    /// <summary>
    /// The arguments are ignored and a zeroed quaternion is returned, whereas Unity computes the
    /// rotation between the two directions.
    /// </summary>
    public static Quaternion FromToRotation(Vector3 from, Vector3 to) => new();
}

public class HeaderAttribute(string header) : Attribute;

public static class Debug
{
    public static void Log(object message) => Console.WriteLine(message);
}

public static class Input
{
    public static int touchCount;
}

public static class Time
{
    /// <summary>
    /// This is a fixed value that tests can assign, unlike Unity, where deltaTime varies from frame
    /// to frame and is read-only.
    /// </summary>
    public static float deltaTime = 0.02f;
}

public record WaitForSeconds(float seconds);

public class Collider : Component
{
    public float radius = 0.5f;
}

public struct RaycastHit
{
    public Collider collider;
    public Vector3 point, normal;
    public Transform transform => collider.transform;
}

public static class Physics
{
    /// <summary>
    /// Every collider is treated as a sphere of its radius, unlike Unity, which uses each
    /// collider's real shape.
    /// </summary>
    public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
    {
        hitInfo = default;
        foreach (var c in Engine.Active<Collider>())
        {
            Vector3 centre = c.transform.position + origin * -1;
            float along = Vector3.Dot(centre, direction);
            float distance = along - MathF.Sqrt(c.radius * c.radius + along * along - Vector3.Dot(centre, centre));
            if (distance >= 0 && distance <= maxDistance)
            {
                maxDistance = distance;
                hitInfo = new RaycastHit { collider = c, point = origin + direction * distance };
                hitInfo.normal = (direction * distance + centre * -1) * (1 / c.radius);
            }
        }
        return hitInfo.collider != null;
    }
}

public record struct AnimatorStateInfo(string state)
{
    public bool IsName(string name) => name == state;
}

public class Animator : Component
{
    public readonly Dictionary<string, (float length, string method)> clips = new();
    string state = "Idle";

    public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new(state);

    public void CrossFadeInFixedTime(string stateName, float fixedTransitionDuration)
    {
        state = stateName;
        if (clips.TryGetValue(stateName, out var clip))
            Engine.After(clip.length, () =>
            {
                state = "Idle";
                foreach (var script in gameObject.components.OfType<MonoBehaviour>())
                    Engine.Send(script, clip.method);
            });
    }
}

public class AudioClip : Object { }

public class AudioSource : Component
{
    public void PlayOneShot(AudioClip clip) => Console.WriteLine("Sound " + clip.name);
}

public class ParticleSystem : Component
{
    public void Play() => Console.WriteLine("Particles " + gameObject.name);
}

// A frame: Awake and Start on newly active scripts, FixedUpdate, Update, then due timers.
public static class Engine
{
    public static readonly List<GameObject> scene = new();
    static readonly List<(double at, Action action)> timers = new();
    static double time;

    internal static List<T> Active<T>() => scene.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().ToList();

    internal static void After(float seconds, Action action) => timers.Add((time + seconds, action));

    public static void Frame()
    {
        foreach (var m in Active<MonoBehaviour>().Where(m => m.gameObject.activeInHierarchy && !m.started))
        {
            m.started = true;
            Send(m, "Awake");
            if (Send(m, "Start") is IEnumerator routine)
                Resume(routine);
        }
        foreach (var message in new[] { "FixedUpdate", "Update" })
            Active<MonoBehaviour>().ForEach(m => Send(m, message));
        foreach (var timer in timers.Where(t => t.at <= time + 1e-3).ToList())
        {
            timers.Remove(timer);
            timer.action();
        }
        time += Time.deltaTime;
    }

    internal static object Send(MonoBehaviour script, string method) => script.GetType()
        .GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(script, null);

    static void Resume(IEnumerator routine)
    {
        if (routine.MoveNext())
            After((routine.Current as WaitForSeconds)?.seconds ?? 0, () => Resume(routine));
    }
}
