// Stand-in for UnityEngine.Object: the base of the engine's objects, with the static calls the scripts make.
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }

        public static T FindObjectOfType<T>() where T : Object
        {
            return FindObjectsOfType<T>().FirstOrDefault();
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return Engine.objects.Where(o => o.activeSelf).SelectMany(o => o.components).OfType<T>().ToArray();
        }

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject clone = new GameObject(original.name + "(Clone)");
            clone.tag = original.tag;
            clone.transform.position = position;
            clone.transform.eulerAngles = rotation.eulerAngles;
            foreach (Component component in original.components)
            {
                clone.components.Add(component.CloneFor(clone));
            }
            return clone;
        }

        // Takes effect at the end of the frame, or t seconds of scaled time later
        public static void Destroy(GameObject obj, float t = 0f)
        {
            obj.destroyAt = Time.fixedTime + t;
        }

        public static void DontDestroyOnLoad(GameObject target)
        {
            target.kept = true;
        }
    }
}
