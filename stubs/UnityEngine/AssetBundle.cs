// Stand-in for UnityEngine's AssetBundle, reading the stand-in's own plain bundle format (written from the game's calls):
// UTF-8 JSON mapping each asset name to an entry, as ViewFile describes:
//   { "skilltable_cn": { "type": "SkillTableManager", "fields": { "dataList": [ { "id": 1, ... } ] } },
//     "readme": { "type": "TextAsset", "text": "..." },
//     "effect": { "name": "effect", "components": [ ... ], "children": [ ... ] } }
// Asset names match ignoring case; a reference string in an asset's fields names another asset of the bundle.
using System;
using System.Collections.Generic;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
    public sealed class AssetBundle : Object
    {
        readonly Dictionary<string, JObject> entries = new Dictionary<string, JObject>(StringComparer.OrdinalIgnoreCase);
        readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);
        bool unloaded;

        // Null (with an error logged) when the bytes are not a bundle.
        public static AssetBundle CreateFromMemoryImmediate(byte[] binary)
        {
            JObject root;
            try
            {
                root = JObject.Parse(Encoding.UTF8.GetString(binary).TrimStart('\uFEFF'));
            }
            catch (JsonReaderException)
            {
                Debug.LogError("Failed to decompress data for the AssetBundle 'Memory'.");
                return null;
            }
            AssetBundle bundle = new AssetBundle();
            foreach (JProperty p in root.Properties())
            {
                JObject entry = p.Value as JObject;
                if (entry != null)
                    bundle.entries[p.Name] = entry;
            }
            return bundle;
        }

        // The named asset when it is (or its GameObject carries) the type; null if missing or unloaded.
        public Object Load(string name, Type type)
        {
            if (unloaded)
                return null;
            Object asset;
            if (!loaded.TryGetValue(name, out asset))
            {
                JObject entry;
                if (!entries.TryGetValue(name, out entry))
                    return null;
                asset = ViewFile.FromEntry(entry, name, (n, t) => Load(n, t));
                loaded[name] = asset;
            }
            return ViewFile.Pick(asset, type);
        }

        // Frees the bundle; with unloadAllLoadedObjects the assets it gave are destroyed too.
        public void Unload(bool unloadAllLoadedObjects)
        {
            unloaded = true;
            if (unloadAllLoadedObjects)
            {
                foreach (Object asset in loaded.Values)
                {
                    if (asset)
                        Engine.DestroyNow(asset);
                }
            }
            loaded.Clear();
        }
    }
}
