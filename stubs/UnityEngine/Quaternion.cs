// Stand-in for UnityEngine.Quaternion: kept as its Euler angles, as no rotation is computed here.
namespace UnityEngine
{
    public struct Quaternion
    {
        public Vector3 eulerAngles { get; private set; }

        public static Quaternion identity => new Quaternion();

        public static Quaternion Euler(float x, float y, float z)
        {
            // Kept as given; Unity's lie in 0 to 360.
            return new Quaternion { eulerAngles = new Vector3(x, y, z) };
        }
    }
}
