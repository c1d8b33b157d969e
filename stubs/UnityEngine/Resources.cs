// Stand-in for UnityEngine's Resources: loads assets by path from the shipped data folder Engine.ResourcesPath (written from the game's calls).
// "<path>.prefab.json" is a view (GameObject), "<path>.asset.json" a data asset (see ViewFile), and
// "<path>.txt/.bytes/.json/.csv/.xml" a TextAsset. Paths match case-insensitively, as in Unity; a missing resource gives null.
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly string[] textExtensions = { ".txt", ".bytes", ".json", ".csv", ".xml" };
        static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);
        static readonly HashSet<string> reading = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        public static Object Load(string path)
        {
            return Load(path, typeof(Object));
        }

        // The asset at path when it is (or its GameObject carries) the type, else null.
        public static Object Load(string path, Type systemTypeInstance)
        {
            Object asset;
            if (!cache.TryGetValue(path, out asset) || !asset)
            {
                // A view that refers back to itself (through others) gets null there instead of looping.
                if (!reading.Add(path))
                    return null;
                try
                {
                    asset = Read(path);
                }
                finally
                {
                    reading.Remove(path);
                }
                if (asset == null)
                    return null;
                cache[path] = asset;
            }
            return ViewFile.Pick(asset, systemTypeInstance);
        }

        static Object Read(string path)
        {
            string file = FindFile(path + ".prefab.json");
            if (file != null)
            {
                GameObject view = ViewFile.BuildView(JObject.Parse(File.ReadAllText(file)));
                view.name = AssetName(file, ".prefab.json");
                return view;
            }
            file = FindFile(path + ".asset.json");
            if (file != null)
                return ViewFile.FromEntry(JObject.Parse(File.ReadAllText(file)), AssetName(file, ".asset.json"), (p, t) => ViewFile.Pick(Load(p.StartsWith("res:") ? p.Substring(4) : p), t));
            foreach (string ext in textExtensions)
            {
                file = FindFile(path + ext);
                if (file != null)
                {
                    TextAsset text = new TextAsset(File.ReadAllBytes(file));
                    text.name = AssetName(file, ext);
                    return text;
                }
            }
            return null;
        }

        // An asset is named after its file, without the extension.
        static string AssetName(string file, string extension)
        {
            string name = Path.GetFileName(file);
            return name.Substring(0, name.Length - extension.Length);
        }

        // The file under the resources folder whose path matches ignoring case, or null.
        static string FindFile(string relative)
        {
            string dir = Engine.ResourcesPath;
            string[] parts = relative.Split(new[] { '/', '\\' }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < parts.Length; i++)
            {
                if (!Directory.Exists(dir))
                    return null;
                bool last = i == parts.Length - 1;
                string exact = Path.Combine(dir, parts[i]);
                if (last ? File.Exists(exact) : Directory.Exists(exact))
                {
                    dir = exact;
                    continue;
                }
                string[] entries = last ? Directory.GetFiles(dir) : Directory.GetDirectories(dir);
                string match = Array.Find(entries, e => string.Equals(Path.GetFileName(e), parts[i], StringComparison.OrdinalIgnoreCase));
                if (match == null)
                    return null;
                dir = match;
            }
            return File.Exists(dir) ? dir : null;
        }

        // Editor-only in Unity: a player build gets null.
        public static Object LoadAssetAtPath(string assetPath, Type type)
        {
            return null;
        }

        // Forgets the loaded assets (a later Load reads the file again); done at once.
        public static AsyncOperation UnloadUnusedAssets()
        {
            cache.Clear();
            AsyncOperation operation = new AsyncOperation();
            operation.Complete();
            return operation;
        }

        internal static void ClearCache()
        {
            cache.Clear();
        }
    }
}
