// Stand-in for the Unity engine (see Engine.cs): vectors, bodies, and box colliders in a 3D and a 2D world.
using System;
using System.Linq;

namespace UnityEngine;

public struct Vector3
{
    public float x, y, z;

    public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);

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

public struct Vector2
{
    public float x, y;

    public Vector2(float x, float y) => (this.x, this.y) = (x, y);

    public static Vector2 zero => new(0, 0);
    public static Vector2 up => new(0, 1);
    public static Vector2 right => new(1, 0);

    public static Vector2 operator +(Vector2 a, Vector2 b) => new(a.x + b.x, a.y + b.y);
    public static Vector2 operator *(Vector2 a, float d) => new(a.x * d, a.y * d);
}

public static class Mathf
{
    public static int Abs(int value) => Math.Abs(value);
    public static float Abs(float f) => Math.Abs(f);
    public static float Min(float a, float b) => Math.Min(a, b);
    public static float Sign(float f) => f >= 0 ? 1 : -1;
}

public enum ForceMode { Force, Acceleration }

// A force changes velocity at once, and Engine.Step moves the body by it. Nothing rotates.
public class Rigidbody : Component
{
    public Vector3 velocity, angularVelocity;
    public float mass = 1;
    public bool useGravity = true;

    public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force) => velocity += force * (Time.deltaTime / (mode == ForceMode.Force ? mass : 1));
    public void AddRelativeForce(Vector3 force) => AddForce(force);
    public void AddRelativeForce(float x, float y, float z) => AddForce(new Vector3(x, y, z));
    public void AddTorque(Vector3 torque) => angularVelocity += torque * (Time.deltaTime / mass);
    public void AddRelativeTorque(float x, float y, float z) => AddTorque(new Vector3(x, y, z));
}

// Moved by its own script only.
public class Rigidbody2D : Component
{
    public Vector2 position
    {
        get => new(transform.position.x, transform.position.y);
        set => transform.position = new Vector3(value.x, value.y, transform.position.z);
    }

    // Sweeps the body's Collider2D box along direction: the solid 2D colliders it meets within distance.
    public int Cast(Vector2 direction, RaycastHit2D[] results, float distance)
    {
        var own = GetComponent<Collider2D>();
        int count = 0;
        foreach (var box in Engine.All<Collider2D>().Where(c => c != own && !c.isTrigger))
        {
            float hit = Physics.Enter(transform.position, new Vector3(direction.x, direction.y, 0), box.transform.position, box.size + own.size, distance);
            if (hit <= distance && count < results.Length)
                results[count++] = new RaycastHit2D { distance = hit };
        }
        return count;
    }
}

// An axis-aligned box of size, centred on its transform's position.
public class ColliderBox : Component
{
    public Vector3 size;
    public bool isTrigger;
}

public class Collider : ColliderBox { }

public class Collider2D : ColliderBox { }

public struct Ray
{
    public Vector3 origin, direction;

    public Ray(Vector3 origin, Vector3 direction) => (this.origin, this.direction) = (origin, direction);
}

public struct RaycastHit { public float distance; }

public struct RaycastHit2D { public float distance; }

public static class Physics
{
    public static Vector3 gravity = new(0, -9.81f, 0);

    public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
    {
        hitInfo = new RaycastHit { distance = float.PositiveInfinity };
        foreach (var box in Engine.All<Collider>().Where(c => !c.isTrigger))
            hitInfo.distance = Math.Min(hitInfo.distance, Enter(ray.origin, ray.direction, box.transform.position, box.size, maxDistance));
        return hitInfo.distance <= maxDistance;
    }

    // How far a ray from origin goes to enter the box, within maxDistance; infinity if it misses or starts inside.
    internal static float Enter(Vector3 origin, Vector3 direction, Vector3 center, Vector3 size, float maxDistance)
    {
        float near = 0, far = maxDistance;
        for (int i = 0; i < 3; i++)
        {
            float low = (center[i] - size[i] / 2 - origin[i]) / direction[i];
            float high = (center[i] + size[i] / 2 - origin[i]) / direction[i];
            near = Math.Max(near, Math.Min(low, high));
            far = Math.Min(far, Math.Max(low, high));
        }
        return near > 0 && near <= far ? near : float.PositiveInfinity;
    }
}

public static class Physics2D
{
    public static Vector2 gravity = new(0, -9.81f);
}
