// Stand-ins for UnityEngine's physics parts the game names: Rigidbody, Rigidbody2D, Collider, Collider2D,
// CircleCollider2D, Physics2D and RaycastHit2D. There is no physics simulation: bodies hold their velocity and
// nothing moves under a force; a ray hits nothing.
namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }

        public void AddForce(Vector3 force) { }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity { get; set; }

        public void AddForce(Vector2 force) { }
    }

    public class Collider : Component { }

    public class Collider2D : Behaviour { }

    public class CircleCollider2D : Collider2D { }

    public struct RaycastHit2D
    {
        public Collider2D collider => null;
    }

    public static class Physics2D
    {
        public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction) { return new RaycastHit2D[0]; }

        public static void IgnoreLayerCollision(int layer1, int layer2) { }
    }
}
