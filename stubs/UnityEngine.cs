// Stand-in for the Unity engine: the scene is a list of objects, colliders are spheres, nothing is drawn.
using System;
using System.Collections.Generic;
using System.Linq;
using N = System.Numerics;

namespace UnityEngine;

public class SerializeField : Attribute { }
public class HideInInspector : Attribute { }
public class Header : Attribute { public Header(string header) { } }
public class CreateAssetMenu : Attribute { public string fileName, menuName; }
/// <summary>
/// Makes only a shallow copy of the object and adds nothing to the scene; Unity's Instantiate
/// clones a GameObject with its components and children into the scene.
/// </summary>
public class Object { public static T Instantiate<T>(T original) where T : Object => (T)original.MemberwiseClone(); }
public class ScriptableObject : Object { }

public class GameObject
{
    public static List<GameObject> scene = new();
    public List<Component> components = new();
    public Transform transform;
    public int layer;
    public bool activeSelf = true;

    public GameObject(Transform parent = null)
    {
        scene.Add(this);
        transform = AddComponent<Transform>();
        transform.parent = parent;
    }

    public T AddComponent<T>() where T : Component, new()
    {
        T component = new T { gameObject = this };
        components.Add(component);
        return component;
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    /// <summary>
    /// Only sets the flag; Unity also calls OnEnable or OnDisable on the object's behaviours.
    /// </summary>
    public void SetActive(bool value) => activeSelf = value;
}

public class Component : Object
{
    public GameObject gameObject;
    public Transform transform => gameObject.transform;
    public T GetComponent<T>() => gameObject.GetComponent<T>();
    /// <summary>
    /// Includes inactive objects, while Unity's overload without arguments skips them.
    /// </summary>
    public T GetComponentInChildren<T>() => GameObject.scene.Where(o => IsUnder(o.transform)).Select(o => o.GetComponent<T>()).FirstOrDefault(c => c != null);
    private bool IsUnder(Transform t) => t == transform || t.parent != null && IsUnder(t.parent);
}

public class MonoBehaviour : Component { }

public class Transform : Component
{
    public Transform parent;
    public Vector3 localPosition;
    public Quaternion localRotation = Quaternion.identity;

    public Vector3 position
    {
        get => parent == null ? localPosition : parent.rotation * localPosition + parent.position;
        set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
    }

    public Quaternion rotation
    {
        get => parent == null ? localRotation : parent.rotation * localRotation;
        set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
    }

    public Vector3 forward => rotation * new Vector3(0, 0, 1);
    public Vector3 right => rotation * new Vector3(1, 0, 0);
    public void Rotate(Vector3 eulers) => localRotation *= Quaternion.Euler(eulers.x, eulers.y, eulers.z);

    public void SetParent(Transform newParent, bool worldPositionStays)
    {
        (Vector3 oldPosition, Quaternion oldRotation) = (position, rotation);
        parent = newParent;
        if (worldPositionStays)
            (position, rotation) = (oldPosition, oldRotation);
    }
}

public record struct Vector3(float x, float y, float z)
{
    public static Vector3 zero => new();
    public static Vector3 up => new(0, 1, 0);
    public float magnitude => n.Length();
    internal N.Vector3 n => new N.Vector3(x, y, z);
    public static implicit operator Vector3(N.Vector3 v) => new(v.X, v.Y, v.Z);
    public static Vector3 ClampMagnitude(Vector3 v, float maxLength) => v.magnitude > maxLength ? v * (maxLength / v.magnitude) : v;
    public static Vector3 operator +(Vector3 a, Vector3 b) => a.n + b.n;
    public static Vector3 operator -(Vector3 a, Vector3 b) => a.n - b.n;
    public static Vector3 operator *(Vector3 a, float d) => a.n * d;
    public static Vector3 operator *(float d, Vector3 a) => a.n * d;
    public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
}

public struct Quaternion(N.Quaternion q)
{
    private N.Quaternion q = q;
    public static Quaternion identity => new(N.Quaternion.Identity);
    public static Quaternion Euler(float x, float y, float z) => new(N.Quaternion.CreateFromYawPitchRoll(y * MathF.PI / 180, x * MathF.PI / 180, z * MathF.PI / 180));
    public static Quaternion Inverse(Quaternion rotation) => new(N.Quaternion.Inverse(rotation.q));
    public static Quaternion operator *(Quaternion a, Quaternion b) => new(a.q * b.q);
    public static Vector3 operator *(Quaternion rotation, Vector3 point) => N.Vector3.Transform(point.n, rotation.q);
}

public static class Mathf { public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max); }
/// <summary>
/// A fixed 0.02 seconds per frame; Unity's deltaTime is the measured time of the last frame.
/// </summary>
public static class Time { public const float deltaTime = 0.02f; }
public static class Debug { public static void Log(object message) => Console.WriteLine(message); }
public enum KeyCode { E, F, G }

public static class Input
{
    public static HashSet<KeyCode> keysDown = new();
    public static Dictionary<string, float> axes = new();
    public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
    /// <summary>
    /// An unknown axis name reads 0 here, while Unity throws for an axis that is not set up.
    /// </summary>
    public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);
}

public struct LayerMask { public int value; public static implicit operator int(LayerMask mask) => mask.value; }
public class SphereCollider : Component { public float radius; }
public struct RaycastHit { public Transform transform; }

public static class Physics
{
    private static IEnumerable<SphereCollider> Colliders(int layerMask) => GameObject.scene.Where(o => o.activeSelf && (layerMask & 1 << o.layer) != 0).Select(o => o.GetComponent<SphereCollider>()).Where(c => c != null);

    public static bool CheckSphere(Vector3 position, float radius, int layerMask) => Colliders(layerMask).Any(c => (c.transform.position - position).magnitude <= c.radius + radius);

    public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
    {
        hitInfo = new RaycastHit();
        Vector3 d = direction * (1 / direction.magnitude);
        foreach (SphereCollider c in Colliders(layerMask))
        {
            Vector3 toCenter = c.transform.position - origin;
            float along = N.Vector3.Dot(toCenter.n, d.n);
            float distance = along - MathF.Sqrt(c.radius * c.radius - (toCenter - d * along).n.LengthSquared());
            if (distance >= 0 && distance <= maxDistance)
                (maxDistance, hitInfo.transform) = (distance, c.transform);
        }
        return hitInfo.transform != null;
    }
}

public class Camera : Component { public static Camera main; }
public enum CursorLockMode { None, Locked }
public static class Cursor { public static CursorLockMode lockState; public static bool visible; }

public class Animator : Component
{
    public Dictionary<string, bool> values = new();
    public void SetBool(string name, bool value) => values[name] = value;
    public void SetTrigger(string name) => values[name] = true;
}

/// <summary>
/// Moves by the full motion with no collision, unlike Unity's CharacterController, which stops at
/// and slides along colliders.
/// </summary>
public class CharacterController : Component { public void Move(Vector3 motion) => transform.position += motion; }
