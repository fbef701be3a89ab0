// Stand-in for the Unity engine: the members the game's scripts call, plus what the host drives it by
// (Application.levels and Frame, Input.keys and fingers, GUI.click and drawn).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using N = System.Numerics;

namespace UnityEngine;

public record struct Vector2(float x, float y);

public record struct Vector3(float x, float y, float z)
{
    internal Vector3(N.Vector3 v) : this(v.X, v.Y, v.Z) { }
    internal N.Vector3 n => new(x, y, z);
    public static Vector3 zero => default;
    public static Vector3 forward => new(0, 0, 1);
    public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.n + b.n);
    public static Vector3 operator -(Vector3 a) => new(-a.n);
    public static Vector3 operator *(Vector3 a, float d) => new(a.n * d);
}

public struct Quaternion
{
    internal N.Quaternion q;
    internal const float rad = MathF.PI / 180;
    public static Quaternion identity => new() { q = N.Quaternion.Identity };
    // Turns z first, then x, then y, as Unity's Euler does.
    public static Quaternion Euler(float x, float y, float z) =>
        new() { q = N.Quaternion.CreateFromYawPitchRoll(y * rad, x * rad, z * rad) };
    public static Quaternion Lerp(Quaternion a, Quaternion b, float t) => new() { q = N.Quaternion.Lerp(a.q, b.q, t) };
    public static Vector3 operator *(Quaternion r, Vector3 v) => new(N.Vector3.Transform(v.n, r.q));
}

public struct Matrix4x4
{
    internal N.Matrix4x4 m;
    public static Matrix4x4 TRS(Vector3 p, Quaternion r, Vector3 s) => new()
    { m = N.Matrix4x4.CreateScale(s.n) * N.Matrix4x4.CreateFromQuaternion(r.q) * N.Matrix4x4.CreateTranslation(p.n) };
}

public record struct Rect(float x, float y, float width, float height)
{
    public bool Contains(Vector2 p) => p.x >= x && p.x < x + width && p.y >= y && p.y < y + height;
}

public class GameObject
{
    internal static List<GameObject> all = new();
    internal List<Component> parts = new();
    public string name;
    public int layer;
    public Transform transform;
    public GameObject(string name) { this.name = name; all.Add(this); transform = AddComponent<Transform>(); }
    public T AddComponent<T>() where T : Component, new() { var c = new T { gameObject = this }; parts.Add(c); return c; }
    public T GetComponent<T>() where T : Component => parts.OfType<T>().FirstOrDefault();
}

public class Component
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    public string name => gameObject.name;
    public Camera camera => GetComponent<Camera>();
    public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
}

public class Transform : Component
{
    public Vector3 position;
    public Quaternion rotation = Quaternion.identity;
    // Degrees in [0,360), from where the rotation takes the forward, up and right axes.
    public Vector3 eulerAngles
    {
        get
        {
            Vector3 f = rotation * Vector3.forward, u = rotation * new Vector3(0, 1, 0), r = rotation * new Vector3(1, 0, 0);
            return new(Deg(MathF.Asin(Math.Clamp(-f.y, -1, 1))), Deg(MathF.Atan2(f.x, f.z)), Deg(MathF.Atan2(r.y, u.y)));
        }
        set => rotation = Quaternion.Euler(value.x, value.y, value.z);
    }
    static float Deg(float radians) => (radians / Quaternion.rad + 360) % 360;
}

public class Camera : Component { public float fieldOfView = 60; }
public class Collider : Component { public Vector3 size; }
public class Collision { public Collider collider; }

public class AudioSource : Component { public bool isPlaying; public void Play() => isPlaying = true; public void Pause() => isPlaying = false; }
public class GUITexture : Component { public Rect pixelInset; public bool HitTest(Vector2 point) => pixelInset.Contains(point); }

public class RequireComponent : Attribute { public RequireComponent(Type type) { } }

public record WaitForSeconds(float seconds);

public class MonoBehaviour : Component
{
    internal bool started;
    const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
    internal void Send(string message, params object[] args) => GetType().GetMethod(message, flags)?.Invoke(this, args);
    public void StartCoroutine(string methodName) => Application.Resume((IEnumerator)GetType().GetMethod(methodName, flags).Invoke(this, null));
}

public enum RuntimePlatform { LinuxPlayer, Android }

public static class Application
{
    public static List<(string name, Action build)> levels = new();
    public static int loadedLevel { get; private set; }
    public static RuntimePlatform platform;
    static int? next;
    static List<(IEnumerator routine, float at)> waits = new();
    static List<MonoBehaviour> behaviours => GameObject.all.SelectMany(g => g.parts).OfType<MonoBehaviour>().ToList();

    public static void LoadLevel(int index) => next = index;
    public static void LoadLevel(string name) => next = levels.FindIndex(l => l.name == name);
    public static void Quit() { Console.WriteLine("quit"); Environment.Exit(0); }

    internal static void Resume(IEnumerator routine)
    {
        if (routine.MoveNext()) waits.Add((routine, Time.time + (routine.Current as WaitForSeconds).seconds));
    }

    // One frame: a level load asked for, Start, one fixed step of game time, Update, coroutines, OnGUI.
    public static void Frame()
    {
        if (next is int level)
        {
            next = null;
            GameObject.all.Clear();
            waits.Clear();
            loadedLevel = level;
            levels[level].build();
            behaviours.ForEach(b => b.Send("Awake"));
        }
        foreach (var b in behaviours.Where(b => !b.started)) { b.started = true; b.Send("Start"); }
        // Game time moves by a fixed 0.02 s per frame, scaled by timeScale, and FixedUpdate runs
        // exactly once per unpaused frame. In Unity, deltaTime follows real frame time.
        Time.deltaTime = 0.02f * Time.timeScale;
        Time.time += Time.deltaTime;
        if (Time.timeScale > 0) { behaviours.ForEach(b => b.Send("FixedUpdate")); Physics.Step(); }
        behaviours.ForEach(b => b.Send("Update"));
        foreach (var w in waits.ToList())
            if (w.at <= Time.time + 1e-4f) { waits.Remove(w); Resume(w.routine); }
        GUI.drawn.Clear();
        GUI.matrix = new() { m = N.Matrix4x4.Identity };
        behaviours.ForEach(b => b.Send("OnGUI"));
        GUI.click = null;
        Input.keys.Clear();
        Input.fingers = Input.fingers.ConvertAll(f => f with { phase = TouchPhase.Stationary });
    }
}

public static class Time { public static float deltaTime, time, timeScale = 1; }
public static class Screen { public static int width = 1024, height = 768; }
public static class AudioListener { public static float volume = 1; }

public static class PlayerPrefs
{
    /// <summary>
    /// Values live only in memory for one run, unlike Unity, which keeps PlayerPrefs on disk
    /// between sessions.
    /// </summary>
    static Dictionary<string, int> values = new();
    public static bool HasKey(string key) => values.ContainsKey(key);
    public static int GetInt(string key) => values.GetValueOrDefault(key);
    public static void SetInt(string key, int value) => values[key] = value;
}

public static class Random { public static int Range(int min, int max) => System.Random.Shared.Next(min, max); }

public static class Mathf
{
    public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);
    public static int RoundToInt(float f) => (int)Math.Round(f);
    public static int Abs(int value) => Math.Abs(value);
    // A critically damped spring on the angle's short way round to target, settling in about smoothTime.
    public static float SmoothDampAngle(float current, float target, ref float velocity, float smoothTime)
    {
        float x = ((current - target) % 360 + 540) % 360 - 180, w = 2 / smoothTime, dt = Time.deltaTime;
        float j = velocity + w * x, e = MathF.Exp(-w * dt);
        velocity = (velocity - w * j * dt) * e;
        return target + (x + j * dt) * e;
    }
}

public enum KeyCode { C, R, Escape }
public enum TouchPhase { Began, Stationary }
public record struct Touch(TouchPhase phase, Vector2 position);

// A key the host presses is down and up in the next frame; a finger stays until the host lifts it.
public static class Input
{
    public static HashSet<KeyCode> keys = new();
    public static List<Touch> fingers = new();
    public static Vector3 acceleration;
    public static bool GetKeyDown(KeyCode key) => keys.Contains(key);
    /// <summary>
    /// Gives true in the same frame as GetKeyDown, unlike Unity, where GetKeyUp is true only in the
    /// frame the key is released.
    /// </summary>
    public static bool GetKeyUp(KeyCode key) => keys.Contains(key);
    public static int touchCount => fingers.Count;
    public static Touch[] touches => fingers.ToArray();
}

public struct RaycastHit { public float distance; }
public struct LayerMask { public int value; public static implicit operator LayerMask(int value) => new() { value = value }; }

// Every collider is a box of its size, centred on its object's position, square to the axes.
public static class Physics
{
    static HashSet<(Collider, Collider)> touching = new();
    static List<Collider> colliders => GameObject.all.Select(g => g.GetComponent<Collider>()).Where(c => c != null).ToList();

    // The nearest box on a layer in the mask that the ray enters within maxDistance.
    public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance, int layerMask)
    {
        hit = new() { distance = float.MaxValue };
        foreach (var c in colliders.Where(c => (layerMask >> c.gameObject.layer & 1) != 0))
        {
            N.Vector3 lo = c.transform.position.n - origin.n - c.size.n / 2, d = N.Vector3.Normalize(direction.n);
            N.Vector3 a = lo / d, b = (lo + c.size.n) / d, near = N.Vector3.Min(a, b), far = N.Vector3.Max(a, b);
            float enter = MathF.Max(near.X, MathF.Max(near.Y, near.Z));
            if (enter >= 0 && enter <= MathF.Min(far.X, MathF.Min(far.Y, far.Z)) && enter < hit.distance) hit.distance = enter;
        }
        return hit.distance <= maxDistance;
    }

    /// <summary>
    /// Overlapping boxes only send OnCollisionEnter once for each new contact, and nothing stops or
    /// separates them, unlike Unity's physics, which also resolves contacts.
    /// </summary>
    internal static void Step()
    {
        var cs = colliders;
        for (int i = 0; i < cs.Count; i++)
            for (int j = i + 1; j < cs.Count; j++)
            {
                var gap = N.Vector3.Abs(cs[i].transform.position.n - cs[j].transform.position.n) * 2 - cs[i].size.n - cs[j].size.n;
                if (gap.X >= 0 || gap.Y >= 0 || gap.Z >= 0) touching.Remove((cs[i], cs[j]));
                else if (touching.Add((cs[i], cs[j])))
                    foreach (var (self, other) in new[] { (cs[i], cs[j]), (cs[j], cs[i]) })
                        foreach (var b in self.gameObject.parts.OfType<MonoBehaviour>()) b.Send("OnCollisionEnter", new Collision { collider = other });
            }
    }
}

public class Texture2D { public string name; }
/// <summary>
/// Any name gives a fresh blank style, unlike Unity, whose string conversion looks the style up by
/// name in GUI.skin.
/// </summary>
public class GUIStyle { public static implicit operator GUIStyle(string name) => new GUIStyle(); }
public class GUISkin { public GUIStyle label = new(); public GUIStyle[] customStyles; }

// Each element drawn is recorded with its rect mapped through GUI.matrix to screen pixels; a click
// goes to the first Button whose screen rect holds it.
public static class GUI
{
    public static GUISkin skin;
    public static Matrix4x4 matrix;
    public static Vector2? click;
    public static List<string> drawn = new();

    static Rect Draw(string kind, string what, Rect r)
    {
        var a = N.Vector3.Transform(new N.Vector3(r.x, r.y, 0), matrix.m);
        var b = N.Vector3.Transform(new N.Vector3(r.x + r.width, r.y + r.height, 0), matrix.m);
        drawn.Add($"{kind} {what?.Replace('\n', ' ')} at {a.X:0.##},{a.Y:0.##} {b.X - a.X:0.##}x{b.Y - a.Y:0.##}");
        return new(a.X, a.Y, b.X - a.X, b.Y - a.Y);
    }

    public static bool Button(Rect position, Texture2D image, GUIStyle style)
    {
        var screen = Draw("Button", image.name, position);
        bool hit = click is Vector2 p && screen.Contains(p);
        if (hit) click = null;
        return hit;
    }
    public static void Label(Rect position, Texture2D image, GUIStyle style) => Draw("Label", image.name, position);
    public static void Label(Rect position, string text, GUIStyle style) => Draw("Label", text, position);
    public static void Box(Rect position, string text) => Draw("Box", text, position);
    public static void DrawTexture(Rect position, Texture2D image) => Draw("DrawTexture", image.name, position);
}
