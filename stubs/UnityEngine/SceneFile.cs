// Part of the UnityEngine stand-in: a scene file, for the host. It is a view file (ViewFile's format)
// whose root, with its children, is put into the scene the way loading the scene would.
using System.IO;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
    public static class SceneFile
    {
        public static GameObject Load(string path)
        {
            GameObject view = ViewFile.BuildView(JObject.Parse(File.ReadAllText(path)));
            GameObject go = (GameObject)Object.Instantiate(view);
            go.name = view.name;
            return go;
        }
    }
}
