// Stand-in for UnityEngine.SceneManagement.Scene.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        /// <summary>
        /// This stub holds only the index and name set at load; Unity's Scene also reports its
        /// path, load state and root objects.
        /// </summary>
        public int buildIndex { get; }
        public string name { get; }

        internal Scene(int buildIndex, string name)
        {
            this.buildIndex = buildIndex;
            this.name = name;
        }
    }
}
