// Stand-in for UnityEngine.AudioClip: a named placeholder, no sound.
namespace UnityEngine
{
    public class AudioClip : Object
    {
    }
}
