// Stand-in for Unity's 2D physics types (not here): body state and forces, no simulation; the host makes collisions.
namespace UnityEngine
{
    public enum ForceMode2D
    {
        Force = 0,
        Impulse = 1
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity { get; set; }
        public float gravityScale { get; set; } = 1f;
        public float mass { get; set; } = 1f;

        // An impulse changes velocity by force / mass at once; a force does so over one physics step.
        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
        {
            float scale = mode == ForceMode2D.Impulse ? 1f / mass : Time.fixedDeltaTime / mass;
            velocity = velocity + force * scale;
        }
    }

    public class Collider2D : Behaviour
    {
    }

    // What a collision message carries: the other object.
    public class Collision2D
    {
        public Collision2D(GameObject other)
        {
            gameObject = other;
        }

        public GameObject gameObject { get; private set; }
    }
}
