// Part of the UnityEngine stand-in: a scene file, for the host. It is a view file (ViewFile's format)
// whose root stands for the scene: its children become the scene's root objects, as loading the
// scene puts them in (references between them are paths from the scene root).
using System.IO;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
    public static class SceneFile
    {
        public static void Load(string path)
        {
            // The scene's objects are all in place as roots before any of them gets Awake/OnEnable,
            // as in Unity (so DontDestroyOnLoad in Awake keeps the object itself).
            GameObject view = ViewFile.BuildView(JObject.Parse(File.ReadAllText(path)));
            view.SetActive(false);
            GameObject scene = (GameObject)Object.Instantiate(view);
            Transform[] roots = scene.transform.children.ToArray();
            foreach (Transform root in roots)
                root.Detach();
            foreach (Transform root in roots)
                Engine.Sync(root.gameObject, true);
            Engine.DestroyNow(scene);
        }
    }
}
