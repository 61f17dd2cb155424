// Stand-in for the Unity engine's 2D physics: body data stepped with plain arithmetic, colliders and
// ray queries. Not a physics engine: no gravity and no contact solving; the host reports contacts.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float angularVelocity;
        public bool isKinematic;
        public float gravityScale = 1;
        public float drag;
        Vector2 force;
        float torque;

        public void AddForce(Vector2 f) { force += f; }
        public void AddTorque(float t) { torque += t; }
        /// <summary>
        /// The position is ignored, so an off-centre push adds no torque here; Unity also turns the
        /// body by the force's lever arm about its centre of mass.
        /// </summary>
        public void AddForceAtPosition(Vector2 f, Vector2 position) { force += f; }

        internal void Step(float dt)
        {
            if (!isKinematic)
            {
                velocity += force * dt;
                angularVelocity += torque * dt;
                float damp = 1 / (1 + dt * drag);
                velocity *= damp;
                // One drag value damps both speed and spin here; Unity's Rigidbody2D damps spin
                // with its own angularDrag.
                angularVelocity *= damp;
                transform.position += (Vector3)(velocity * dt);
                transform.rotation = Quaternion.Euler(0, 0, angularVelocity * dt) * transform.rotation;
            }
            force = Vector2.zero;
            torque = 0;
        }
    }

    public abstract class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 center;

        internal Vector2 worldCenter { get { return transform.TransformPoint(center); } }

        // Distance along the unit ray to this collider, 0 from inside, or -1 for a miss.
        internal abstract float Cast(Vector2 origin, Vector2 dir);
    }

    public sealed class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        internal override float Cast(Vector2 o, Vector2 d)
        {
            Vector3 s = transform.lossyScale;
            // The box stays aligned to the world axes: the transform's rotation moves the centre
            // but not the sides, where Unity's box turns with the object.
            Vector2 c = worldCenter, half = new Vector2(Math.Abs(size.x * s.x) / 2, Math.Abs(size.y * s.y) / 2);
            float tmin = 0, tmax = float.MaxValue;
            float[] oo = { o.x - c.x, o.y - c.y }, dd = { d.x, d.y }, hh = { half.x, half.y };
            for (int i = 0; i < 2; i++)
            {
                if (Math.Abs(dd[i]) < 1e-9f)
                {
                    if (Math.Abs(oo[i]) > hh[i]) return -1;
                    continue;
                }
                float t1 = (-hh[i] - oo[i]) / dd[i], t2 = (hh[i] - oo[i]) / dd[i];
                tmin = Math.Max(tmin, Math.Min(t1, t2));
                tmax = Math.Min(tmax, Math.Max(t1, t2));
            }
            return tmin <= tmax ? tmin : -1;
        }
    }

    public sealed class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        internal override float Cast(Vector2 o, Vector2 d)
        {
            Vector3 s = transform.lossyScale;
            float r = radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y));
            Vector2 m = o - worldCenter;
            float c = m.x * m.x + m.y * m.y - r * r;
            if (c <= 0) return 0;
            float b = m.x * d.x + m.y * d.y, disc = b * b - c;
            if (d == Vector2.zero || b > 0 || disc < 0) return -1;
            return -b - (float)Math.Sqrt(disc);
        }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public float distance;
        public Transform transform { get { return collider == null ? null : collider.transform; } }
        public static implicit operator bool(RaycastHit2D hit) { return hit.collider != null; }
    }

    public static class Physics2D
    {
        public const int DefaultRaycastLayers = ~(1 << 2);

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            return RaycastAll(origin, direction, distance, layerMask).FirstOrDefault();
        }

        // A zero direction finds the colliders that hold the origin.
        public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            Vector2 d = direction.normalized;
            var hits = new List<RaycastHit2D>();
            foreach (GameObject go in Engine.SceneObjects())
            {
                if ((layerMask & (1 << go.layer)) == 0) continue;
                foreach (Collider2D c in go.GetComponents<Collider2D>())
                {
                    if (!c.enabled) continue;
                    float t = c.Cast(origin, d);
                    if (t < 0 || t > distance) continue;
                    hits.Add(new RaycastHit2D { collider = c, distance = t });
                }
            }
            return hits.OrderBy(h => h.distance).ToArray();
        }

        public static RaycastHit2D Linecast(Vector2 start, Vector2 end, int layerMask = DefaultRaycastLayers)
        {
            return Raycast(start, end - start, (end - start).magnitude, layerMask);
        }
    }

    public sealed class Collision2D
    {
        public Collider2D collider;
        public Vector2 relativeVelocity;
        public GameObject gameObject { get { return collider.gameObject; } }
    }

    public struct JointMotor2D
    {
        public float maxMotorTorque;
    }

    public sealed class HingeJoint2D : Behaviour
    {
        public Vector2 connectedAnchor;
    }

    /// <summary>
    /// Empty: no force is applied, while Unity's ConstantForce pushes its Rigidbody on every
    /// physics step.
    /// </summary>
    public sealed class ConstantForce : Behaviour { }
}
