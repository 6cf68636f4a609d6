// A stand-in for the Unity engine (its 4.x API), not the engine: the value types that the game uses.
using System;

namespace UnityEngine;

public struct Vector3
{
    public float x, y, z;

    public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

    public static Vector3 up => new Vector3(0, 1, 0);
    public static Vector3 forward => new Vector3(0, 0, 1);
    /// <summary>
    /// Any index other than 0 or 1 gives z here, unlike Unity, which throws for indices outside 0
    /// to 2.
    /// </summary>
    public float this[int i] => i == 0 ? x : i == 1 ? y : z;
    public float magnitude => (float)Math.Sqrt(Dot(this, this));
    public Vector3 normalized => magnitude > 1e-5f ? this * (1 / magnitude) : new Vector3();

    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
    public static Vector3 operator *(Vector3 a, float f) => new Vector3(a.x * f, a.y * f, a.z * f);
    public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
    public static Vector3 Cross(Vector3 a, Vector3 b) =>
        new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
    public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
    public override string ToString() => $"({x:F1}, {y:F1}, {z:F1})";
}

public struct Quaternion
{
    public float x, y, z, w;

    public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

    public static Quaternion identity => new Quaternion(0, 0, 0, 1);

    public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
        a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
        a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
        a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
        a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

    public static Vector3 operator *(Quaternion q, Vector3 v)
    {
        var u = new Vector3(q.x, q.y, q.z);
        var t = Vector3.Cross(u, v) * 2;
        return v + t * q.w + Vector3.Cross(u, t);
    }

    public static Quaternion AngleAxis(float angle, Vector3 axis)
    {
        double half = angle * Math.PI / 360;
        var a = axis.normalized * (float)Math.Sin(half);
        return new Quaternion(a.x, a.y, a.z, (float)Math.Cos(half));
    }

    // Turns +z onto forward with +y kept up: a pitch about x, then a yaw about y.
    public static Quaternion LookRotation(Vector3 forward)
    {
        float length = forward.magnitude;
        if (length < 1e-5f) return identity;
        var yaw = AngleAxis((float)(Math.Atan2(forward.x, forward.z) * 180 / Math.PI), Vector3.up);
        return yaw * AngleAxis((float)(-Math.Asin(forward.y / length) * 180 / Math.PI), new Vector3(1, 0, 0));
    }

    public static Quaternion Slerp(Quaternion a, Quaternion b, float t)
    {
        t = Math.Clamp(t, 0, 1);
        float dot = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w, sign = dot < 0 ? -1 : 1, wa = 1 - t, wb = t;
        dot *= sign;
        if (dot < 0.9995f)
        {
            double angle = Math.Acos(dot), sin = Math.Sin(angle);
            wa = (float)(Math.Sin(wa * angle) / sin);
            wb = (float)(Math.Sin(t * angle) / sin);
        }
        wb *= sign;
        var q = new Quaternion(a.x * wa + b.x * wb, a.y * wa + b.y * wb, a.z * wa + b.z * wb, a.w * wa + b.w * wb);
        float n = (float)Math.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
        return new Quaternion(q.x / n, q.y / n, q.z / n, q.w / n);
    }
}

public struct Color
{
    public float r, g, b, a;

    public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }

    public static Color red => new Color(1, 0, 0);
    public static Color gray => new Color(0.5f, 0.5f, 0.5f);
    public static Color white => new Color(1, 1, 1);
    public override string ToString() => $"RGBA({r:F1}, {g:F1}, {b:F1}, {a:F1})";
}

public struct Ray
{
    public Vector3 origin, direction;

    public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
}

public struct RaycastHit
{
    public Collider collider;
    public float distance;
}

/// <summary>
/// Only Escape is defined here, unlike Unity's KeyCode, which has a member for each key.
/// </summary>
public enum KeyCode { Escape = 27 }

public enum RuntimePlatform { IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }

public class RangeAttribute : Attribute
{
    /// <summary>
    /// The bounds are dropped in this stub, unlike Unity's RangeAttribute, which keeps them as min
    /// and max.
    /// </summary>
    public RangeAttribute(float min, float max) { }
}
