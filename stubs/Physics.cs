// Stand-in for the Unity engine (see Engine.cs): vectors, bodies, and box colliders in a 3D and a 2D world.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

public record struct Vector3(float x, float y, float z)
{
    public float this[int index] => index == 0 ? x : index == 1 ? y : z;

    public static Vector3 up => new(0, 1, 0);
    public static Vector3 down => -up;
    public static Vector3 forward => new(0, 0, 1);
    public static Vector3 back => -forward;

    public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a) => new(-a.x, -a.y, -a.z);
    public static Vector3 operator *(Vector3 a, float d) => new(a.x * d, a.y * d, a.z * d);

    public static float Distance(Vector3 a, Vector3 b)
    {
        var d = a + -b;
        return MathF.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
    }
}

public record struct Vector2(float x, float y)
{
    public static Vector2 zero => new(0, 0);
    public float magnitude => MathF.Sqrt(x * x + y * y);
    public Vector2 normalized => magnitude > 0 ? this * (1 / magnitude) : zero;

    public static Vector2 operator +(Vector2 a, Vector2 b) => new(a.x + b.x, a.y + b.y);
    public static Vector2 operator *(Vector2 a, float d) => new(a.x * d, a.y * d);
}

public static class Mathf
{
    public static int Abs(int value) => Math.Abs(value);
    public static float Min(float a, float b) => Math.Min(a, b);
}

public enum ForceMode { Force, Acceleration }

public class Rigidbody : Component
{
    public Vector3 velocity, angularVelocity;
    public float mass = 1;
    public bool useGravity = true;

    public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force) => velocity += force * (Time.deltaTime / (mode == ForceMode.Force ? mass : 1));
    /// <summary>
    /// These forces are applied in world space, whereas Unity's relative forces follow the body's
    /// rotation.
    /// </summary>
    public void AddRelativeForce(Vector3 force) => AddForce(force);
    public void AddRelativeForce(float x, float y, float z) => AddForce(new Vector3(x, y, z));
    /// <summary>
    /// Torque is divided by mass here rather than by Unity's inertia tensor.
    /// </summary>
    public void AddTorque(Vector3 torque) => angularVelocity += torque * (Time.deltaTime / mass);
    public void AddRelativeTorque(float x, float y, float z) => AddTorque(new Vector3(x, y, z));
}

/// <summary>
/// This body has no velocity or gravity and Engine.Step never moves it, so it moves only when its
/// position is set. A dynamic Unity Rigidbody2D falls under gravity by itself.
/// </summary>
public class Rigidbody2D : Component
{
    public Vector2 position
    {
        get => new(transform.position.x, transform.position.y);
        set => transform.position = new Vector3(value.x, value.y, transform.position.z);
    }

    public int Cast(Vector2 direction, RaycastHit2D[] results, float distance)
    {
        int count = 0;
        foreach (float hit in Physics.Sweep<Collider2D>(transform.position, new Vector3(direction.x, direction.y, 0), GetComponent<Collider2D>().size, distance).Take(results.Length))
            results[count++] = new RaycastHit2D { distance = hit };
        return count;
    }
}

public class ColliderBox : Component
{
    public Vector3 size;
    public bool isTrigger;
}

public class Collider : ColliderBox { }

public class Collider2D : ColliderBox { }

public record struct Ray(Vector3 origin, Vector3 direction);

public struct RaycastHit { public float distance; }

public struct RaycastHit2D { public float distance; }

public static class Physics
{
    public static Vector3 gravity = new(0, -9.81f, 0);

    public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
    {
        hitInfo = new RaycastHit { distance = Sweep<Collider>(ray.origin, ray.direction, default, maxDistance).DefaultIfEmpty().Min() };
        return hitInfo.distance > 0;
    }

    // How far a box of size grow, swept from origin, goes to enter each solid T box it is not in.
    internal static IEnumerable<float> Sweep<T>(Vector3 origin, Vector3 direction, Vector3 grow, float maxDistance) where T : ColliderBox
    {
        foreach (var box in Engine.All<T>().Where(b => !b.isTrigger))
        {
            var half = (box.size + grow) * 0.5f;
            float near = 0, far = maxDistance;
            for (int i = 0; i < 3; i++)
            {
                float low = (box.transform.position[i] - half[i] - origin[i]) / direction[i];
                float high = (box.transform.position[i] + half[i] - origin[i]) / direction[i];
                near = Math.Max(near, Math.Min(low, high));
                far = Math.Min(far, Math.Max(low, high));
            }
            if (near > 0 && near <= far)
                yield return near;
        }
    }
}

public static class Physics2D
{
    public static Vector2 gravity = new(0, -9.81f);
}
