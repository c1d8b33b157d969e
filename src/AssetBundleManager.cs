/*
 * Loads asset bundles from files into memory and keeps each one so that a later request for the
 * same path reuses it instead of reading the file again. A singleton component, created on first
 * use, holds two parallel lists of paths and bundles that stay in step by index. LoadAssetBundle
 * checks those lists through FindAssetBundle, reads or decrypts the file, builds the bundle from
 * the bytes and registers it. UnloadAssetBundles releases every held bundle and empties both
 * lists.
 */
using UnityEngine;
using System.Collections.Generic;

public class AssetBundleManager : MonoBehaviour
{
    #region declare.

    private static AssetBundleManager _instance;

    AndroidJavaObject m_AndroidJavaObject;

    List<AssetBundle> bundles = new List<AssetBundle>();
    List<string> bundleNames = new List<string>();

    #endregion

    #region property.

    public bool useCaching { get; set; }

    /// <summary>
    /// On first access this creates the host GameObject, parents it under GameApp's transform when
    /// GameApp exists, and marks it to survive scene loads. Later calls return the same component.
    /// </summary>
    public static AssetBundleManager instance
    {
        get
        {
            if (_instance == null)
            {
                GameObject go = new GameObject();
                go.name = "AssetBundleManager";

                if (GameApp.instance != null)
                {
                    go.transform.parent = GameApp.instance.transform;
                }
                else
                {
                    go.transform.parent = null;
                }

                _instance = go.AddComponent<AssetBundleManager>();
                DontDestroyOnLoad(go);
            }

            return _instance;
        }
    }

    #endregion

    AssetBundle FindAssetBundle(string assetBundlePath)
    {
        // The scan is linear and uses an ordinal, case-insensitive comparison, so "A/B" and "a/b"
        // find the same cached bundle.
        for (int i = 0; i < bundleNames.Count; ++i)
        {
            // 同一のパスの場合は、キャッシュしてあるAssetBundleを返します.

            if (string.Compare(assetBundlePath, bundleNames[i], System.StringComparison.OrdinalIgnoreCase) == 0)
                return bundles[i];
        }

        return null;
    }

    void RegisterAssetBundle(string assetBundlePath, AssetBundle bundle)
    {
        // Empty paths and null bundles are dropped, so both lists keep the same length and index i
        // in one list always matches index i in the other.
        if (!string.IsNullOrEmpty(assetBundlePath) && bundle != null)
        {
            bundleNames.Add(assetBundlePath);
            bundles.Add(bundle);
        }
    }

    public AssetBundle LoadAssetBundle(string assetBundlePath, bool useAssetBundleCache, bool isStreamingAsset = false)
    {
        AssetBundle bundle = FindAssetBundle(assetBundlePath);
        if (bundle != null)
            return bundle;

        // When the path as given is not found, a lowered form under the resources folder is tried.
        // The bundle is then registered under whichever path was actually read.
        if (!UtilFunc.DoesFileExist(assetBundlePath, false))
        {
            assetBundlePath = UtilFunc.ToLowerUnderResources(assetBundlePath);
            if (!UtilFunc.DoesFileExist(assetBundlePath, false))
                return null;
        }

        byte[] bundleBuf = null;

        // Data-table files whose file name does not contain "string" are decrypted into the
        // buffer. Every other file is read as raw bytes.
        if (assetBundlePath.ToLower().Contains("/resources/datatable") && System.IO.Path.GetFileName(assetBundlePath).ToLower().Contains("string") == false)
        {
            UtilFunc.DecryptFile(assetBundlePath, out bundleBuf, SecureDataManager.GetCryptKey(), SecureDataManager.GetCryptIV());
        }
        else
        {
            bundleBuf = System.IO.File.ReadAllBytes(assetBundlePath);
        }

        if (bundleBuf == null || bundleBuf.Length <= 0)
            return null;

        bundle = AssetBundle.CreateFromMemoryImmediate(bundleBuf);
        if (bundle == null)
            return null;

        RegisterAssetBundle(assetBundlePath, bundle);

        return bundle;
    }

    public void UnloadAssetBundles(bool unloadAll = false)
    {
        for (int i = 0; i < bundleNames.Count; ++i)
        {
            // Unload(false) frees the bundle's data but leaves objects already loaded from it
            // alive.
            bundles[i].Unload(false);
        }

        bundles.Clear();
        bundleNames.Clear();
    }
}
