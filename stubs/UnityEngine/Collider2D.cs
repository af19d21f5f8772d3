// Stand-in for UnityEngine.Collider2D: what a trigger contact is with; the host sends the contacts.
namespace UnityEngine
{
    public class Collider2D : Component
    {
    }
}
