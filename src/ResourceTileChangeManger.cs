/*
 * Loads a board tile prefab from the asset bundle named by the first two underscore parts of
 * resName and restores its shaders; a name without an underscore logs an error and returns null.
 */
using UnityEngine;

public class ResourceTileChangeManger
{
    readonly string tilePath = "/Resources/Map/Component/Tile";

    public GameObject SwitchTileRes(string resName)
    {
        string[] sprite = resName.Split( '_' );
        if( sprite.Length <= 1 )
        {
            UnityEngine.Debug.LogError( " No tile Data Check GameEvent Tile Switch" );
            return null;
        }

        // For example, "Tile_Grass_03" gives bundle name "Tile-Grass", while the full name still
        // selects the asset.
        string changeTileName = string.Format("{0}-{1}", sprite[0], sprite[1]);

        string path = ResourceManager.GetAssetBundlePath(tilePath, changeTileName, false);
        GameObject boardTileGo = ResourceManager.LoadPrefabFromAssetBundle(path, resName, true, false);
		ResourceManager.RestoreShader(boardTileGo);
        return boardTileGo;
    }
}
