// Stand-in for the Unity 4 engine (UnityEngine): a plain physics. A Rigidbody integrates its forces, torques and
// gravity at each fixed step unless kinematic; contacts are not detected but declared by the host
// (Engine.SetContact / SetOverlap), and a body on a declared solid contact does not sink into that surface: it
// slides along it (up a turned surface, as off a ramp).
using System;

namespace UnityEngine
{
    public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }
    public enum RigidbodyInterpolation { None = 0, Interpolate = 1, Extrapolate = 2 }

    [Flags]
    public enum RigidbodyConstraints
    {
        None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8, FreezePosition = 14,
        FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64, FreezeRotation = 112, FreezeAll = 126
    }

    public static class Physics
    {
        public static Vector3 gravity { get; set; }
        public static float bounceThreshold { get; set; }
        public static int solverIterationCount { get; set; }

        static Physics() { Reset(); }

        internal static void Reset()
        {
            gravity = new Vector3(0, -9.81f, 0);
            bounceThreshold = 2;
            solverIterationCount = 6;
        }
    }

    public sealed class PhysicMaterial : Object
    {
        public float dynamicFriction = 0.6f, staticFriction = 0.6f, bounciness;

        public PhysicMaterial() { }
        public PhysicMaterial(string name) { this.name = name; }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
        public Vector3 angularVelocity { get; set; }
        public float drag { get; set; }
        public float angularDrag { get; set; }
        public float mass { get; set; }
        public bool useGravity { get; set; }
        public bool isKinematic { get; set; }
        public bool detectCollisions { get; set; }
        public Vector3 centerOfMass { get; set; }
        public Vector3 inertiaTensor { get; set; }
        public Quaternion inertiaTensorRotation { get; set; }
        public RigidbodyConstraints constraints { get; set; }
        public RigidbodyInterpolation interpolation { get; set; }
        public float maxAngularVelocity { get; set; }

        Vector3 force, torque;

        public Rigidbody()
        {
            angularDrag = 0.05f;
            mass = 1;
            useGravity = true;
            detectCollisions = true;
            // Unity computes the inertia tensor from the attached colliders and the mass, but this
            // stub starts it at one on each axis, and nothing here recomputes it.
            inertiaTensor = Vector3.one;
            inertiaTensorRotation = Quaternion.identity;
            maxAngularVelocity = 7;
        }

        public Vector3 position { get { return transform.position; } set { transform.position = value; } }
        public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }
        public Vector3 worldCenterOfMass { get { return transform.TransformPoint(centerOfMass); } }

        /// <summary>
        /// The body moves at once here. Unity instead moves the body during the next physics step,
        /// with interpolation.
        /// </summary>
        public void MovePosition(Vector3 p) { transform.position = p; }
        public void MoveRotation(Quaternion r) { transform.rotation = r; }

        public void AddForce(Vector3 f) { AddForce(f, ForceMode.Force); }
        public void AddForce(float x, float y, float z) { AddForce(new Vector3(x, y, z), ForceMode.Force); }

        public void AddForce(Vector3 f, ForceMode mode)
        {
            switch (mode)
            {
                case ForceMode.Force: force += f; break;
                case ForceMode.Acceleration: force += f * mass; break;
                case ForceMode.Impulse: velocity += f / mass; break;
                default: velocity += f; break;
            }
        }

        public void AddRelativeForce(Vector3 f) { AddForce(transform.rotation * f); }

        public void AddTorque(Vector3 t) { AddTorque(t, ForceMode.Force); }

        public void AddTorque(Vector3 t, ForceMode mode)
        {
            switch (mode)
            {
                case ForceMode.Force: torque += t; break;
                case ForceMode.Acceleration: torque += Vector3.Scale(t, inertiaTensor); break;
                case ForceMode.Impulse: angularVelocity += PerInertia(t); break;
                default: angularVelocity += t; break;
            }
        }

        public void AddForceAtPosition(Vector3 f, Vector3 p) { AddForceAtPosition(f, p, ForceMode.Force); }

        public void AddForceAtPosition(Vector3 f, Vector3 p, ForceMode mode)
        {
            AddForce(f, mode);
            AddTorque(Vector3.Cross(p - worldCenterOfMass, f), mode);
        }

        Vector3 PerInertia(Vector3 t)
        {
            Vector3 i = inertiaTensor;
            return new Vector3(i.x == 0 ? 0 : t.x / i.x, i.y == 0 ? 0 : t.y / i.y, i.z == 0 ? 0 : t.z / i.z);
        }

        internal void Integrate(float dt)
        {
            Vector3 f = force, t = torque;
            force = torque = Vector3.zero;
            if (isKinematic) return;
            Vector3 v = velocity + (f / mass + (useGravity ? Physics.gravity : Vector3.zero)) * dt;
            Vector3 w = angularVelocity + PerInertia(t) * dt;
            v *= Mathf.Clamp01(1 - drag * dt);
            w *= Mathf.Clamp01(1 - angularDrag * dt);
            RigidbodyConstraints c = constraints;
            if ((c & RigidbodyConstraints.FreezePositionX) != 0) v.x = 0;
            if ((c & RigidbodyConstraints.FreezePositionY) != 0) v.y = 0;
            if ((c & RigidbodyConstraints.FreezePositionZ) != 0) v.z = 0;
            if ((c & RigidbodyConstraints.FreezeRotationX) != 0) w.x = 0;
            if ((c & RigidbodyConstraints.FreezeRotationY) != 0) w.y = 0;
            if ((c & RigidbodyConstraints.FreezeRotationZ) != 0) w.z = 0;
            if (w.magnitude > maxAngularVelocity) w = w.normalized * maxAngularVelocity;
            foreach (Vector3 n in Engine.Supports(this))
                if (Vector3.Dot(v, n) < 0) v -= n * Vector3.Dot(v, n);
            velocity = v;
            angularVelocity = w;
            transform.position += v * dt;
            if (w.sqrMagnitude > 0) transform.rotation = Quaternion.AngleAxis(w.magnitude * dt * Mathf.Rad2Deg, w) * transform.rotation;
        }
    }

    public class Collider : Component
    {
        public bool enabled { get; set; }
        public bool isTrigger { get; set; }
        public PhysicMaterial material { get; set; }
        public PhysicMaterial sharedMaterial { get { return material; } set { material = value; } }

        public Collider() { enabled = true; }

        public Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    Rigidbody rb = t.GetComponent<Rigidbody>();
                    if (rb != null) return rb;
                }
                return null;
            }
        }

        /// <summary>
        /// Unity builds a world-space box around the collider's shape. This stub builds one from
        /// the transform's position and lossyScale only, and sphere and capsule colliders keep it,
        /// so their radius and height never count.
        /// </summary>
        public virtual Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; }

        public BoxCollider() { size = Vector3.one; }

        public override Bounds bounds
        {
            // The center is rotated, but the size is only scaled, so a turned box keeps an
            // unturned size. Unity's bounds enclose the rotated box.
            get { return new Bounds(transform.TransformPoint(center), Vector3.Scale(size, transform.lossyScale)); }
        }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; }

        public SphereCollider() { radius = 0.5f; }
    }

    public class CapsuleCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; }
        public float height { get; set; }

        public CapsuleCollider() { radius = 0.5f; height = 2; }
    }

    public struct ContactPoint
    {
        public Vector3 point { get; internal set; }
        public Vector3 normal { get; internal set; }
        public Collider thisCollider { get; internal set; }
        public Collider otherCollider { get; internal set; }
    }

    public class Collision
    {
        public Collider collider { get; private set; }
        public Rigidbody rigidbody { get; private set; }
        public Vector3 relativeVelocity { get; private set; }
        public ContactPoint[] contacts { get; private set; }
        public GameObject gameObject { get { return collider.gameObject; } }
        public Transform transform { get { return collider.transform; } }

        // The collision as seen from `self`: the other collider, and one contact naming both.
        internal Collision(Collider self, Collider other)
        {
            collider = other;
            rigidbody = other.attachedRigidbody;
            Rigidbody mine = self.attachedRigidbody;
            relativeVelocity = (mine != null ? mine.velocity : Vector3.zero) - (rigidbody != null ? rigidbody.velocity : Vector3.zero);
            // Unity reports the real contact points and surface normals. This stub gives a single
            // contact at this collider's position, with a normal that always points up.
            contacts = new[] { new ContactPoint { point = self.transform.position, normal = Vector3.up, thisCollider = self, otherCollider = other } };
        }
    }
}
