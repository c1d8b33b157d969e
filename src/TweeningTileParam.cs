/*
 * Produces a local position tween target from a map tile that the current map finds by its text.
 */
using UnityEngine;
using System.Collections;
using CodeStage.AntiCheat.ObscuredTypes;

public class TweeningTileParam : TweeningParam
{
    [SerializeField]
    private GameMapTile tileObject;

    [SerializeField]
    private string _tileObjectName = string.Empty;

    public string tileObjectName
    {
        set { _tileObjectName = value; }
        get { return _tileObjectName == null ? "Empty" : _tileObjectName; }
    }
    public override Hashtable parameters
    {
        get
        {
            Hashtable hs = new Hashtable();

            // A found tile is cached in tileObject; a failed lookup is tried again on each read.
            if (_tileObjectName != string.Empty && tileObject == null)
            {
                tileObject = GameStage.currentMap.FindTileWithText(_tileObjectName);
            }


            // Without a tile, the target is the local origin.
            if (tileObject == null)
            {
                hs.Add("islocal", true);
                hs.Add("position", Vector3.zero);
                return hs;
            }

                // Only the tile's local x and y are used, with z set to 0; a tile at (3, -2, 5)
                // gives (3, -2, 0).
                Vector3 pos = new Vector3(tileObject.transform.localPosition.x, tileObject.transform.localPosition.y, 0);

            hs.Add("islocal", true);
            hs.Add("position", pos);

            return hs;
        }
    }
}
