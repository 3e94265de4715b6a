// Stand-in for the Unity engine: plain physics. A collider is the box of its object's position and
// localScale; bodies move by their velocity with no gravity, collisions or joint solving; a
// ConfigurableJoint breaks when its pull passes its breakForce.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool isTrigger;

        internal bool Overlaps(Collider other)
        {
            for (int axis = 0; axis < 3; axis++)
            {
                if (MathF.Abs(transform.position[axis] - other.transform.position[axis]) >= (transform.localScale[axis] + other.transform.localScale[axis]) / 2)
                {
                    return(false);
                }
            }
            return(true);
        }

        /// <summary>
        /// How far along the ray its box starts, or -1 where the ray misses it.
        /// </summary>
        internal float Distance(Ray ray)
        {
            // Starting near at 0 makes a ray whose origin is inside the box hit it at distance 0,
            // while Unity's Physics.Raycast misses colliders the ray starts inside.
            float near = 0, far = float.PositiveInfinity;
            for (int axis = 0; axis < 3; axis++)
            {
                float low = transform.position[axis] - transform.localScale[axis] / 2, high = low + transform.localScale[axis];
                float origin = ray.origin[axis], direction = ray.direction[axis];
                if (MathF.Abs(direction) < 1e-6f)
                {
                    if (origin < low || origin > high)
                    {
                        return(-1);
                    }
                    continue;
                }
                float t1 = (low - origin) / direction, t2 = (high - origin) / direction;
                near = MathF.Max(near, MathF.Min(t1, t2));
                far = MathF.Min(far, MathF.Max(t1, t2));
            }
            return(near <= far ? near : -1);
        }
    }

    public enum ForceMode { Force, Impulse }
    public enum RigidbodyInterpolation { None, Interpolate }
    public enum CollisionDetectionMode { Discrete, ContinuousSpeculative }
    public enum ConfigurableJointMotion { Locked, Limited, Free }

    public class Rigidbody : Component
    {
        /// <summary>
        /// useGravity is never read by the step and starts false, while Unity's starts true and
        /// pulls the body down.
        /// </summary>
        public bool isKinematic, useGravity;
        public float maxLinearVelocity = 1e16f, maxAngularVelocity, angularDamping;
        public RigidbodyInterpolation interpolation;
        public CollisionDetectionMode collisionDetectionMode;
        internal Vector3 velocity;

        /// <summary>
        /// The body's mass is 1: a Force acts over one physics step, an Impulse at once.
        /// </summary>
        public void AddForce(Vector3 force, ForceMode mode) => velocity += mode == ForceMode.Impulse ? force : force * Host.step;
        /// <summary>
        /// The position is ignored, so there is no spin; Unity's call also adds torque about the
        /// centre of mass.
        /// </summary>
        public void AddForceAtPosition(Vector3 force, Vector3 position, ForceMode mode) => AddForce(force, mode);
    }

    public struct SoftJointLimit
    {
        public float limit, bounciness;
    }

    public struct JointDrive
    {
        public float positionSpring, positionDamper, maximumForce;
    }

    public class Joint : Component
    {
        public Rigidbody connectedBody;
        public Vector3 anchor, connectedAnchor;
        public float breakForce = Mathf.Infinity, breakTorque = Mathf.Infinity;
        public bool enablePreprocessing = true, autoConfigureConnectedAnchor = true;
    }

    public class SpringJoint : Joint {}

    public class ConfigurableJoint : Joint
    {
        public SoftJointLimit linearLimit;
        public ConfigurableJointMotion xMotion, yMotion, zMotion, angularXMotion, angularYMotion, angularZMotion;
        public JointDrive xDrive, yDrive, zDrive;
    }

    public struct Ray
    {
        public Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction.normalized;
        }
    }

    public struct RaycastHit
    {
        public Collider collider;
    }

    public struct LayerMask
    {
        public int value;

        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
    }

    public static class Physics
    {
        static HashSet<(Collider, Collider)> ignored = new HashSet<(Collider, Collider)>(), touching = new HashSet<(Collider, Collider)>();

        /// <summary>
        /// The nearest collider on the mask's layers within maxDistance.
        /// </summary>
        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance, LayerMask layerMask)
        {
            hit = new RaycastHit();
            foreach (Collider collider in Host.All<Collider>().Where(c => (layerMask.value & 1 << c.gameObject.layer) != 0))
            {
                float distance = collider.Distance(ray);
                if (distance >= 0 && distance <= maxDistance)
                {
                    maxDistance = distance;
                    hit.collider = collider;
                }
            }
            return(hit.collider != null);
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance, LayerMask layerMask) => Raycast(new Ray(origin, direction), out _, maxDistance, layerMask);

        /// <summary>
        /// Passing false does nothing here, so an ignored pair stays ignored, whereas Unity lets
        /// the pair collide again.
        /// </summary>
        public static void IgnoreCollision(Collider a, Collider b, bool ignore)
        {
            if (ignore)
            {
                ignored.Add((a, b));
                ignored.Add((b, a));
            }
        }

        /// <summary>
        /// Moves the bodies, breaks the joints pulled past their breakForce, and sends OnTriggerEnter
        /// to both objects of each pair that starts to overlap with a trigger in it.
        /// </summary>
        internal static void Step()
        {
            foreach (Rigidbody body in Host.All<Rigidbody>().Where(b => !b.isKinematic))
            {
                if (body.velocity.magnitude > body.maxLinearVelocity)
                {
                    body.velocity = body.velocity.normalized * body.maxLinearVelocity;
                }
                body.transform.position += body.velocity * Host.step;
            }
            foreach (ConfigurableJoint joint in Host.All<ConfigurableJoint>())
            {
                Vector3 connected = joint.connectedBody == null ? joint.connectedAnchor : joint.connectedBody.transform.TransformPoint(joint.connectedAnchor);
                float pull = joint.xDrive.positionSpring * Vector3.Distance(joint.transform.TransformPoint(joint.anchor), connected);
                if (pull > joint.breakForce)
                {
                    Host.SendAll(joint.gameObject, "OnJointBreak", pull);
                    Host.Remove(joint);
                }
            }
            List<Collider> colliders = Host.All<Collider>();
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            foreach (Collider a in colliders)
            {
                // No Rigidbody is needed on either side here, unlike Unity, which sends trigger
                // messages only when one of the pair has one; no OnTriggerStay or OnTriggerExit is
                // sent.
                foreach (Collider b in colliders.Where(b => b != a && (a.isTrigger || b.isTrigger) && !ignored.Contains((a, b)) && a.Overlaps(b)))
                {
                    now.Add((a, b));
                    if (!touching.Contains((a, b)))
                    {
                        Host.SendAll(a.gameObject, "OnTriggerEnter", b);
                    }
                }
            }
            touching = now;
        }
    }
}
