// Stand-in for UnityEngine.Sprite: a named placeholder, no image.
namespace UnityEngine
{
    public class Sprite : Object
    {
    }
}
