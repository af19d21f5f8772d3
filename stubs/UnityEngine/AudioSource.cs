// Stand-in for UnityEngine.AudioSource: holds its clip; Play makes no sound.
namespace UnityEngine
{
    public class AudioSource : Component
    {
        public AudioClip clip { get; set; }

        public void Play()
        {
        }
    }
}
