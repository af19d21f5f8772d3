// Stand-in for UnityEngine.Transform: holds a position and Euler angles; Translate and Rotate add to them.
namespace UnityEngine
{
    public class Transform
    {
        public Vector3 position { get; set; }
        public Vector3 eulerAngles { get; set; }

        public void Translate(float x, float y, float z)
        {
            position = new Vector3(position.x + x, position.y + y, position.z + z);
        }

        public void Rotate(float xAngle, float yAngle, float zAngle)
        {
            eulerAngles = new Vector3(eulerAngles.x + xAngle, eulerAngles.y + yAngle, eulerAngles.z + zAngle);
        }

        public void Rotate(Vector3 eulers, Space relativeTo)
        {
            Rotate(eulers.x, eulers.y, eulers.z);
        }
    }
}
