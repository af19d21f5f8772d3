// Stand-in for UnityEngine.Component: a part of a GameObject.
namespace UnityEngine
{
    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        // Instantiate's copy of this component, on the clone
        internal Component CloneFor(GameObject clone)
        {
            Component copy = (Component)MemberwiseClone();
            copy.gameObject = clone;
            return copy;
        }
    }
}
