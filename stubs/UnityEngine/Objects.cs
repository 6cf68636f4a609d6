// A stand-in for the Unity engine (its 4.x API), not the engine: objects, components and messages.
// It renders and plays nothing; a sound played is printed.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

public class Object
{
    public virtual string name { get; set; }

    // The object is gone after that many seconds of game time.
    public static void Destroy(Object obj, float t) => Engine.Resume(new Engine.Routine { routine = Gone((GameObject)obj, t) });

    /// <summary>
    /// Only a GameObject can be destroyed here, and it is just deactivated and dropped from the
    /// object list; Unity also destroys components and takes an object's children with it.
    /// </summary>
    static IEnumerator Gone(GameObject gameObject, float t)
    {
        yield return new WaitForSeconds(t);
        gameObject.SetActive(false);
        Engine.objects.Remove(gameObject);
    }
}

public class GameObject : Object
{
    public string tag = "Untagged";
    public readonly Transform transform;
    internal bool active = true;
    readonly List<Component> components = new();

    public GameObject(string name)
    {
        this.name = name;
        transform = AddComponent<Transform>();
        Engine.objects.Add(this);
    }

    public bool activeSelf => active;
    public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
    public Rigidbody rigidbody => GetComponent<Rigidbody>();
    public Camera camera => GetComponent<Camera>();
    public Animation animation => GetComponent<Animation>();

    /// <summary>
    /// Only sets the flag, unlike Unity, which also calls OnEnable or OnDisable on the object's
    /// behaviours.
    /// </summary>
    public void SetActive(bool value) => active = value;
    public T GetComponent<T>() where T : Component => GetComponents<T>().FirstOrDefault();
    public T[] GetComponents<T>() where T : Component => components.OfType<T>().ToArray();

    /// <summary>
    /// Unity calls Awake as a behaviour is added to an active object; this stub leaves Awake to the
    /// next Engine.Frame.
    /// </summary>
    public T AddComponent<T>() where T : Component, new()
    {
        var component = new T { gameObject = this };
        components.Add(component);
        return component;
    }

    public void SendMessage(string methodName, object value = null)
    {
        if (!Receive(methodName, value)) NoReceiver(methodName);
    }

    public void SendMessageUpwards(string methodName)
    {
        bool received = false;
        for (var t = transform; t != null; t = t.parent) received |= t.gameObject.Receive(methodName, null);
        if (!received) NoReceiver(methodName);
    }

    bool Receive(string methodName, object value)
    {
        bool received = false;
        foreach (var behaviour in GetComponents<MonoBehaviour>())
            received |= Engine.Call(behaviour, methodName, value);
        return received;
    }

    void NoReceiver(string methodName) => Debug.Log($"error: SendMessage {methodName} has no receiver on {name}!");

    // A path of names such as "A/B", active objects only.
    public static GameObject Find(string path)
    {
        var names = path.Split('/');
        return Engine.objects.FirstOrDefault(g => g.activeInHierarchy && Named(g.transform, names, names.Length - 1));
    }

    static bool Named(Transform t, string[] names, int i) =>
        t != null && t.name == names[i] && (i == 0 || Named(t.parent, names, i - 1));

    public static GameObject FindWithTag(string tag) => Engine.objects.FirstOrDefault(g => g.activeInHierarchy && g.tag == tag);
    public static GameObject FindGameObjectWithTag(string tag) => FindWithTag(tag);
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    public override string name { get => gameObject.name; set => gameObject.name = value; }
    public Rigidbody rigidbody => GetComponent<Rigidbody>();
    public AudioSource audio => GetComponent<AudioSource>();
    public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
}

// World position and rotation; children need not follow their parent's moves.
public class Transform : Component
{
    public Vector3 position;
    public Quaternion rotation = Quaternion.identity;
    Transform parentTransform;
    readonly List<Transform> children = new();

    public Transform parent
    {
        get => parentTransform;
        set
        {
            parentTransform?.children.Remove(this);
            parentTransform = value;
            value?.children.Add(this);
        }
    }

    public Vector3 forward => rotation * Vector3.forward;
    public int childCount => children.Count;
    public Transform GetChild(int index) => children[index];
    public Vector3 TransformDirection(Vector3 direction) => rotation * direction;
    public void LookAt(Transform target) => rotation = Quaternion.LookRotation(target.position - position);

    // This transform first, then its descendants in hierarchy order.
    public T[] GetComponentsInChildren<T>() where T : Component =>
        gameObject.GetComponents<T>().Concat(children.SelectMany(c => c.GetComponentsInChildren<T>())).ToArray();
}

public class Behaviour : Component
{
    public bool enabled = true;
}

public class MonoBehaviour : Behaviour
{
    internal bool awoken, started;

    // Runs to its first yield now; the frame loop resumes it.
    public void StartCoroutine(IEnumerator routine) => Engine.Resume(new Engine.Routine { routine = routine });

    public void StartCoroutine(string methodName, object value) =>
        StartCoroutine((IEnumerator)GetType().GetMethod(methodName, Engine.Any).Invoke(this, new[] { value }));
}

public class WaitForSeconds
{
    internal readonly float seconds;

    public WaitForSeconds(float seconds) { this.seconds = seconds; }
}

// A box around the object's position, of the given size.
public class Collider : Behaviour
{
    public bool isTrigger;
    public Vector3 size = new Vector3(1, 1, 1);

    internal bool Contains(Vector3 p) => Enumerable.Range(0, 3).All(i => Math.Abs(p[i] - transform.position[i]) * 2 <= size[i]);

    internal bool Overlaps(Collider other) =>
        Enumerable.Range(0, 3).All(i => Math.Abs(other.transform.position[i] - transform.position[i]) * 2 < size[i] + other.size[i]);

    // How far along the ray it enters the box, or -1.
    internal float Enter(Ray ray)
    {
        float near = 0, far = float.MaxValue;
        for (int i = 0; i < 3; i++)
        {
            float o = ray.origin[i], d = ray.direction[i], low = transform.position[i] - size[i] / 2, high = low + size[i];
            if (Math.Abs(d) < 1e-6f)
            {
                if (o < low || o > high) return -1;
                continue;
            }
            near = Math.Max(near, Math.Min((low - o) / d, (high - o) / d));
            far = Math.Min(far, Math.Max((low - o) / d, (high - o) / d));
        }
        return near <= far ? near : -1;
    }
}

public class BoxCollider : Collider { }

/// <summary>
/// No gravity, forces or collisions act on it here, unlike Unity, and isKinematic is ignored.
/// </summary>
public class Rigidbody : Component
{
    public bool isKinematic;
}

// A plain orthographic camera: a screen point maps to a ray along the camera's forward.
public class Camera : Behaviour
{
    public static Camera main => GameObject.FindWithTag("MainCamera")?.camera;

    public Ray ScreenPointToRay(Vector3 point) => new Ray(
        transform.position + new Vector3(point.x - Screen.width / 2f, point.y - Screen.height / 2f, 0), transform.forward);
}

public class AudioSource : Behaviour
{
    public void PlayOneShot(AudioClip clip)
    {
        if (clip != null) Debug.Log("sound: " + clip.name);
    }
}

public class AudioListener : Behaviour { }

public class Animation : Behaviour
{
    public string playing { get; private set; }

    /// <summary>
    /// Only records the name, whether or not such a clip exists, unlike Unity's Play, which returns
    /// false for an unknown clip.
    /// </summary>
    public void Play(string animation) => playing = animation;
}

public class SpriteRenderer : Behaviour
{
    public Sprite sprite;
    public Color color = Color.white;
}

public class Sprite : Object { }

public class AudioClip : Object { }
