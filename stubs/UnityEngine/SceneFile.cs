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
            GameObject scene = (GameObject)Object.Instantiate(ViewFile.BuildView(JObject.Parse(File.ReadAllText(path))));
            foreach (Transform root in scene.transform.children.ToArray())
                root.SetParent(null);
            Engine.DestroyNow(scene);
        }
    }
}
