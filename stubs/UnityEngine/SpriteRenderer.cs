// Stand-in for UnityEngine.SpriteRenderer: holds its sprite; nothing is drawn.
namespace UnityEngine
{
    public class SpriteRenderer : Component
    {
        public Sprite sprite { get; set; }
    }
}
