// Not a Unity API: the engine's own part that runs the scripts, for a host that plays Unity's part.
// It holds the scene's objects, steps frames, resumes coroutines, destroys and loads scenes.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        // The host's scenes: for a build index, its name and the code that builds its objects
        public static Func<int, (string name, Action build)> Scenes;

        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        internal static Scene activeScene;
        internal static int sceneToLoad = -1;

        // A GameObject held outside the scene, to be instantiated: never found and never run
        public static GameObject Prefab(string name)
        {
            GameObject prefab = new GameObject(name);
            objects.Remove(prefab);
            return prefab;
        }

        public static void Frame(float seconds)
        {
            Time.deltaTime = seconds * Time.timeScale;
            Time.fixedTime += Time.deltaTime;
            Time.timeSinceLevelLoad += Time.deltaTime;

            foreach (MonoBehaviour behaviour in Behaviours().Where(b => !b.started))
            {
                behaviour.started = true;
                behaviour.Call("Start");
            }
            foreach (MonoBehaviour behaviour in Behaviours().Where(b => b.started))
            {
                behaviour.Call("Update");
            }
            foreach (Coroutine coroutine in coroutines.Where(c => c.resumeAt <= Time.fixedTime).ToList())
            {
                coroutine.Resume();
            }

            foreach (GameObject gameObject in objects.Where(o => o.destroyAt <= Time.fixedTime).ToList())
            {
                Remove(gameObject);
            }
            if (sceneToLoad >= 0)
            {
                foreach (GameObject gameObject in objects.Where(o => !o.kept).ToList())
                {
                    Remove(gameObject);
                }
                (string name, Action build) = Scenes(sceneToLoad);
                activeScene = new Scene(sceneToLoad, name);
                sceneToLoad = -1;
                Time.timeSinceLevelLoad = 0f;
                build();
            }
        }

        private static List<MonoBehaviour> Behaviours()
        {
            return objects.Where(o => o.activeSelf).SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
        }

        private static void Remove(GameObject gameObject)
        {
            objects.Remove(gameObject);
            coroutines.RemoveAll(c => c.owner.gameObject == gameObject);
        }
    }
}
