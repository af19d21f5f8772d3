// Stand-in for UnityEngine.Rigidbody2D: only holds velocity and gravity scale; no physics runs.
namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity { get; set; }
        public float gravityScale { get; set; } = 1f;
    }
}
