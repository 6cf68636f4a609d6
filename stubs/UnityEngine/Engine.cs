// A stand-in for the Unity engine (its 4.x API), not the engine: the frame loop that the host runs,
// and the engine's statics that the game calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

// The host's side: the scenes of the build, the objects of the loaded scene, and one frame a call.
public static class Engine
{
    public const float step = 1 / 30f;
    public static readonly List<GameObject> objects = new();
    public static bool quit;
    internal const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
    internal static float time;
    internal static int frame, load = -1;
    static readonly List<Routine> routines = new();
    static HashSet<(Collider, Collider)> touching = new();
    internal static string[] scenes;
    static Action<string> build;

    internal class Routine
    {
        public IEnumerator routine;
        public float until;
        public int frame;
    }

    // Starts afresh, as a new run of the game does: no objects, no saved prefs.
    public static void Boot(string[] sceneNames, Action<string> builder)
    {
        scenes = sceneNames;
        build = builder;
        quit = false;
        time = 0;
        Time.timeScale = 1;
        PlayerPrefs.ints.Clear();
        Input.axes.Clear();
    }

    // The old scene's objects go and the host builds the new one.
    public static void Load(int index)
    {
        objects.Clear();
        routines.Clear();
        touching.Clear();
        Application.loadedLevel = index;
        build(scenes[index]);
    }

    internal static void Ask(int index)
    {
        if (index >= 0 && index < scenes.Length) load = index;
        else Debug.Log($"error: level {index} is not in the build");
    }

    public static void Frame()
    {
        frame++;
        time += Time.deltaTime;
        foreach (var b in Behaviours().Where(b => !b.awoken))
        {
            b.awoken = true;
            Call(b, "Awake");
        }
        foreach (var b in Behaviours().Where(b => b.enabled && !b.started && b.gameObject.activeInHierarchy))
        {
            b.started = true;
            Call(b, "Start");
        }
        foreach (var b in Behaviours()) if (b.enabled && b.gameObject.activeInHierarchy) Call(b, "Update");
        foreach (var r in routines.ToList()) if (r.frame < frame && time >= r.until) Resume(r);
        Triggers();
        Input.keys.Clear();
        Input.click = false;
        if (load < 0) return;
        int index = load;
        load = -1;
        Load(index);
    }

    static List<MonoBehaviour> Behaviours() =>
        objects.Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<MonoBehaviour>()).ToList();

    // Calls the method of that name, of any visibility, where the behaviour has one.
    internal static bool Call(MonoBehaviour behaviour, string methodName, object value = null)
    {
        var method = behaviour.GetType().GetMethod(methodName, Any);
        method?.Invoke(behaviour, method.GetParameters().Length == 0 ? null : new[] { value });
        return method != null;
    }

    internal static void Resume(Routine r)
    {
        routines.Remove(r);
        if (!r.routine.MoveNext()) return;
        r.until = r.routine.Current is WaitForSeconds wait ? time + wait.seconds : 0;
        r.frame = frame;
        routines.Add(r);
    }

    internal static IEnumerable<Collider> Colliders() =>
        objects.Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<Collider>()).Where(c => c.enabled).ToList();

    // OnTriggerEnter on a trigger's behaviours when another collider's box has just come to overlap it.
    static void Triggers()
    {
        var colliders = Colliders();
        var now = new HashSet<(Collider, Collider)>();
        foreach (var trigger in colliders.Where(c => c.isTrigger))
            foreach (var other in colliders.Where(c => c != trigger && trigger.Overlaps(c)))
                if (now.Add((trigger, other)) && !touching.Contains((trigger, other)))
                    foreach (var b in trigger.gameObject.GetComponents<MonoBehaviour>()) Call(b, "OnTriggerEnter", other);
        touching = now;
    }
}

// The nearest enabled collider of an active object that the ray enters; a ray never hits the box it starts in.
public static class Physics
{
    public static bool Raycast(Ray ray, out RaycastHit hit) => Raycast(ray.origin, ray.direction, out hit, float.MaxValue);

    public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance)
    {
        var ray = new Ray(origin, direction);
        hit = new RaycastHit { distance = maxDistance };
        foreach (var c in Engine.Colliders())
        {
            float d = c.Contains(origin) ? -1 : c.Enter(ray);
            if (d >= 0 && d <= hit.distance) hit = new RaycastHit { collider = c, distance = d };
        }
        return hit.collider != null;
    }
}

public static class Time
{
    public static float timeScale = 1;
    public static float deltaTime => Engine.step * timeScale;
}

// The host presses keys and the mouse button for one frame, and holds the axes until it changes them.
public static class Input
{
    public static readonly HashSet<KeyCode> keys = new();
    public static readonly Dictionary<string, float> axes = new();
    public static bool click;
    public static Vector3 mousePosition;

    public static bool GetKeyDown(KeyCode key) => keys.Contains(key);
    public static bool GetMouseButtonDown(int button) => click && button == 0;
    public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out var value) ? value : 0;
}

// Held in memory.
public static class PlayerPrefs
{
    internal static readonly Dictionary<string, int> ints = new();

    public static int GetInt(string key) => ints.TryGetValue(key, out var value) ? value : 0;
    public static void SetInt(string key, int value) => ints[key] = value;
}

public static class Application
{
    public static int loadedLevel { get; internal set; }
    public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;

    public static void LoadLevel(int index) => Engine.Ask(index);
    public static void LoadLevel(string name) => Engine.Ask(Array.IndexOf(Engine.scenes, name));
    public static void OpenURL(string url) => Debug.Log("open URL: " + url);

    public static void Quit()
    {
        Debug.Log("application quit");
        Engine.quit = true;
    }
}

// An asset of that name when a file of that name lies under the game's Resources folder.
public static class Resources
{
    public static T Load<T>(string path) where T : Object, new()
    {
        var folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
        var name = Path.GetFileName(path);
        return Directory.Exists(folder) && Directory.GetFiles(folder, name + ".*").Length > 0 ? new T { name = name } : null;
    }
}

public static class Debug
{
    public static void Log(object message) => Console.WriteLine(message);
    public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
}

public static class Gizmos
{
    public static Color color = Color.white;

    public static void DrawLine(Vector3 from, Vector3 to) => Debug.Log($"gizmo line {from} to {to} in {color}");
}

public static class Screen
{
    public static int width = 800, height = 480;
}
