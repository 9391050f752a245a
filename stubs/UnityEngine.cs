// Stand-in for the Unity engine: only the calls that this project makes.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public record struct Vector3(float x, float y, float z);

public class GameObject
{
    public string name, tag;
    public readonly Transform transform;
    internal readonly List<Component> components = new();
    bool active = true;

    public GameObject(string name) { this.name = name; transform = AddComponent<Transform>(); Engine.objects.Add(this); }
    public bool activeInHierarchy => active && (transform.parent?.gameObject.activeInHierarchy ?? true);
    /// <summary>
    /// This stub never calls OnEnable or OnDisable here, unlike Unity.
    /// </summary>
    public void SetActive(bool value) => active = value;
    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    public T AddComponent<T>() where T : Component, new() { T component = new T { gameObject = this }; components.Add(component); return component; }
    /// <summary>
    /// Inactive objects are found too in this stub, unlike Unity, which finds only active ones.
    /// </summary>
    public static GameObject Find(string name) => Engine.objects.Find(o => o.name == name);
    public static GameObject FindGameObjectWithTag(string tag) => Engine.objects.Find(o => o.tag == tag);
}

public class Component
{
    public GameObject gameObject;
    public Transform transform => gameObject.transform;
    public T GetComponent<T>() => gameObject.GetComponent<T>();
    public bool CompareTag(string tag) => gameObject.tag == tag;
    public void SendMessage(string methodName, object value) => gameObject.components.OfType<MonoBehaviour>().ToList().ForEach(b => b.Call(methodName, value));
}

public class Transform : Component
{
    public Vector3 localPosition, localEulerAngles;
    readonly List<Transform> children = new();
    Transform parentTransform;

    // A child comes last among its new parent's children.
    public Transform parent { get => parentTransform; set { parentTransform?.children.Remove(this); (parentTransform = value)?.children.Add(this); } }
    public int childCount => children.Count;
    public Transform GetChild(int index) => children[index];
    /// <summary>
    /// This stub sums local positions and ignores a parent's rotation and scale, unlike Unity;
    /// LookAt also ignores height and sets only yaw.
    /// </summary>
    float x => localPosition.x + (parent?.x ?? 0);
    float z => localPosition.z + (parent?.z ?? 0);
    // 0 degrees faces +z, 90 faces +x.
    public void LookAt(Transform target) => localEulerAngles = new(0, MathF.Atan2(target.x - x, target.z - z) * 180 / MathF.PI, 0);
}

public class Collider : Component { }
public class SpriteRenderer : Component { public bool enabled = true; }
public record WaitForSeconds(float seconds);
public class Camera : Component { public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>(); }
public static class Random { public static int Range(int min, int max) => System.Random.Shared.Next(min, max); }

public static class PlayerPrefs
{
    /// <summary>
    /// Values live only in memory in this stub, unlike Unity, which saves them between runs.
    /// </summary>
    static readonly Dictionary<string, string> strings = new();
    public static void SetString(string key, string value) => strings[key] = value;
    public static string GetString(string key) => strings.GetValueOrDefault(key, "");
}

public class MonoBehaviour : Component
{
    /// <summary>
    /// A public handler is skipped and a missing one is silent in this stub, unlike Unity's
    /// SendMessage.
    /// </summary>
    internal void Call(string methodName, params object[] args) =>
        GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.NonPublic)?.Invoke(this, args);
    public void Invoke(string methodName, float delay) => Engine.pending.Add((Engine.time + delay, this, methodName, () => Call(methodName)));
    public void CancelInvoke(string methodName) => Engine.pending.RemoveAll(p => p.owner == this && p.name == methodName);
    public void StartCoroutine(System.Collections.IEnumerator routine)
    {
        if (routine.MoveNext())
            Engine.pending.Add((Engine.time + ((WaitForSeconds)routine.Current).seconds, this, null, () => StartCoroutine(routine)));
    }
}

public static class Engine
{
    internal static readonly List<GameObject> objects = new();
    internal static readonly List<(double at, MonoBehaviour owner, string name, Action call)> pending = new();
    internal static double time;
    static readonly HashSet<MonoBehaviour> started = new();

    public static void NewScene() { objects.Clear(); pending.Clear(); }

    // 16 frames a second.
    public static void Play(float seconds)
    {
        for (int frame = 0; frame < seconds * 16; frame++)
        {
            time += 1.0 / 16;
            foreach (var due in pending.Where(p => p.at <= time).ToList())
                if (pending.Remove(due))
                    due.call();
            foreach (var behaviour in objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList())
            {
                if (started.Add(behaviour))
                    behaviour.Call("Start");
                behaviour.Call("Update");
            }
        }
    }
}
