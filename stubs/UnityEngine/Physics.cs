// Stand-in for the Unity engine (UnityEngine): rigid bodies, colliders and contacts. Nothing is simulated:
// a Rigidbody only keeps the velocity that its forces give (mass 1), and contacts come from the host.
namespace UnityEngine
{
    public enum ForceMode { Force, Impulse }
    public enum RigidbodyConstraints { None, FreezeRotation }

    public class Rigidbody : Component
    {
        bool kinematic;
        public Vector3 velocity;
        public RigidbodyConstraints constraints;

        /// <summary>A body made kinematic stops, so turning it off and on again clears its velocity.</summary>
        public bool isKinematic
        {
            get => kinematic;
            set { kinematic = value; if (value) velocity = Vector3.zero; }
        }

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force) =>
            velocity += mode == ForceMode.Impulse ? force : force * Engine.FixedTime;
    }

    public class Collider : Component
    {
        public bool isTrigger;
    }

    public class Collision
    {
        internal Collision(GameObject other) { gameObject = other; }
        public GameObject gameObject { get; }
    }

    public struct Ray { }

    public struct RaycastHit
    {
        public Collider collider => null;
    }

    public static class Physics
    {
        public static Vector3 gravity => new Vector3(0, -9.81f, 0);

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            return false;
        }
    }
}
