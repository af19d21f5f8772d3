// Stand-in for UnityEngine.Collision2D: the object a collision is with; the host sends the contacts.
namespace UnityEngine
{
    public class Collision2D
    {
        /// <summary>
        /// Settable here; read-only in Unity.
        /// </summary>
        public GameObject gameObject { get; set; }
    }
}
