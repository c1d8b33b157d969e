/*
 * Builds a playable stage from a serialized map. CreateGameStageBase first creates the object
 * tree: a background screen with its own camera, anchor and panel, and a game screen with the
 * gameplay camera, a weather effect, a foreground and an empty GameMap. LoadGameMapToReadBinary
 * then finds the GameStage, background, GameCamera and GameMap in that tree and reads the map
 * stream field by field, filling camera and map settings and creating one object per stored cell
 * on each floor. LoadBinSpriteInfoTK2D creates each tile, ground and decoration sprite from an
 * asset bundle, reads its transform and color from the same reader, and adds its sprite collection
 * to the temptk2dCollectionList held by GameStage.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// Loads the game map from a binary file -- this is for optimizing startup time
/// </summary>
public class LoadGameMap
{
    /// <summary>
    /// Name of the background screen object; CreateGameStageBase creates it under this name and
    /// BackGroundGameObj searches for it by the same name, so the two must agree.
    /// </summary>
    public const string BackgroundName = "BackgroundScreen";

    // temp object variable
    GameObject curGameStageGo;
    /// <summary>
    /// Scratch holders reused by every tile and sprite load; each use overwrites them before
    /// reading, so they carry nothing from one tile to the next.
    /// </summary>
    GameObject tmpGo;
    Transform tmpTrans;
    UISprite tmpUISprite;
    tk2dSprite tmptkSprite;
    Color tmpColor;
    Vector3 tmpVec;
    GameMapGround tmpGround;

    string resTemporaryName;

    /// <summary>
    /// Copied from the IsEditor argument on each load and passed on to the sprite loads.
    /// </summary>
    bool isEditor = false;

    /// <summary>
    /// Fetched from GameStage.instance on the first sprite load and kept for later loads.
    /// </summary>
    temptk2dCollectionList tk2dCollectionData;
    string temporayObjectResName;

    /// <summary>
    /// Extension appended to the dungeon name when the editor reads the map file from disk.
    /// </summary>
    const string filetype = ".bytes";

    // about bundle
    const string backGroundPath = "/Resources/Map/Background";
    const string backgroundSpritePath = "/Resources/Map/Background/Resources";
    const string foreGroundPath = "/Resources/Map/Background";
    const string bgEffPath = "/Resources/Effect";

    /// <summary>
    /// Used for the z offset of the editor input tile, indexY * floorOffset - floorInputOffset; for
    /// indexY 2 this is 2 * -10 - 0.5 = -20.5.
    /// </summary>
    float floorOffset = -10;//-10 for game all map
	float floorInputOffset = 0.5f;
	
	// road of bundle
	string TilePath = ResourceManager.PathOfTileComponentPrefabs[0] + "/";
    /// <summary>
    /// Bundle folders for tile, ground and decoration prefabs come from fixed slots of
    /// ResourceManager.PathOfTileComponentPrefabs, each with a trailing slash.
    /// </summary>
    string GroundPath = ResourceManager.PathOfTileComponentPrefabs[3] + "/";
	string DecoPath = ResourceManager.PathOfTileComponentPrefabs[1] + "/";

	/// <summary>
	/// Names given to the created child objects; each decoration gets its index appended, e.g.
	/// "Decoration-0".
	/// </summary>
	string TileName = "Tile";
	string GroundName = "Ground";
    string DecoratioName = "Decoration-";
//Load bg, make map, set component, set texture

	/// <summary>
	/// The main function of this class, read all object
	/// and create game map.
	/// </summary>
	/// <returns></returns>
	public bool LoadGameMapToReadBinary(string DungeonName, DungeonMissionType stageSubject, bool IsEditor = false, bool IsTk2D = false)
    {
        // The name is trimmed only when it is not empty; the same name is used for the resource
        // lookup and the file path.
        if (DungeonName != string.Empty)
        {
            DungeonName = DungeonName.Trim();
        }

		System.GC.Collect();

	    isEditor = IsEditor;

        // Declared outside the try blocks so the catch blocks and the final cleanup can close
        // them; only one of fs and ms is opened, depending on IsEditor.
        Stream ms = null;
        FileStream fs = null;
        BinaryReader br = null;

        string subject = stageSubject.ToString();

        try
        {
		    // The editor reads the raw file at <working
		    // dir>\Assets\_TempResources\GameData\<region path><name>.bytes; other builds read the
		    // bytes of a TextAsset and return false if the asset is missing.
		    if(IsEditor)
		    {
                string path = string.Format("{0}\\Assets\\_TempResources\\{1}{2}{3}{4}"
                    , System.Environment.CurrentDirectory, "GameData\\",
                    GameStage.GetResRegionPathWithDungeonName(DungeonName, subject, false), DungeonName,filetype);

                fs = new FileStream(path, FileMode.Open, FileAccess.Read);
                br = new BinaryReader(fs);
		    }
		    else
		    {
                TextAsset asset = ResourceManager.GetDungeonTextAsset(DungeonName, subject, DungeonName);
                if (asset == null) return false;

                ms = new MemoryStream(asset.bytes);

                br = new BinaryReader(ms);
		    }
        }
        catch
        {
            // A failure while opening closes whatever was opened and returns false before any
            // stage object is created.
            if (br != null) br.Close();
            if (fs != null) fs.Close();
            return false;
        }

        try
        {
            
            // Must run before the lookups below, because it sets curGameStageGo, which all four
            // lookup helpers need.
            CreateGameStageBase();

            GameStage gameStageSc = curGameStageGo.GetComponent<GameStage>();
            GameObject backGroundObj = BackGroundGameObj();
            GameCamera camSC = GameCameraInfo();
            GameMap mapSc = GameMapInfo();

            if (gameStageSc == null || backGroundObj == null || camSC == null || mapSc == null)
            {
                return false;
            }

            #region 
            // variable
            int tmpInt = 0;
            // Reused as the element count of each variable-length block that follows.
            int tmpcomponentsize = 0;
            bool tmpBool = false;

            GameObject floorParentObj = null;
            Transform floorParent = null;
            GameObject tileObj = null;
            Transform tileTransform = null;
            GameMapTile tileSc = null;
            GameMapPortal portalSc = null;
            EditorMaterialType editorMaterialType = EditorMaterialType.MaxNum;

            #endregion

            // Every read below must stay in this exact order, because the stream holds fields back
            // to back with no markers. If this first string contains "Dungeon", it is the stage
            // name and tmpInt stays 0. Otherwise it is parsed as an integer (0 on failure) and the
            // name follows as a second string. A tmpInt of 1 or more turns on the per-tile
            // game-object decoration data and the flagged foreground color at the end.
            string dungeonName = br.ReadString();

            if (dungeonName.Contains("Dungeon"))
            {
                gameStageSc.name = dungeonName;
            }
            else
            {
                int.TryParse(dungeonName, out tmpInt);
                gameStageSc.name = br.ReadString();
            }

            //cam info
            Vector3 _startPoint = Vector3.zero;
            // Only x and y are stored; z stays 0.
            _startPoint.x = br.ReadSingle();
            _startPoint.y = br.ReadSingle();
            camSC.StartPoint = _startPoint;

            // Both zoom sizes are read so the reader moves past them, and are then set to -1
            // below.
            camSC.maxZoomInSize = br.ReadSingle();
            camSC.maxZoomOutSize = br.ReadSingle();

            //Game map info
            camSC.maxZoomInSize = -1;
            camSC.maxZoomOutSize = -1;
            // The three map sizes drive the cell loops. For example, height 3, length 4 and width
            // 5 give 60 cells, each starting with its own has-tile flag.
            mapSc.mapWidth = br.ReadInt32();
            mapSc.mapLength = br.ReadInt32();
            mapSc.mapHeight = br.ReadInt32();

            mapSc.blockWidth = br.ReadInt32();
            mapSc.blockLength = br.ReadInt32();
            mapSc.blockHeight = br.ReadInt32();

            // current not deal
            string regionType = br.ReadString();
            string backgroundName = br.ReadString();
            string newBackgroundName = br.ReadString();
            string backgroundEffect = br.ReadString();

            mapSc.TileComponentHeightOffset = br.ReadSingle();

            // Each floor gets a "Floor-<h>" parent under the map, and its tiles are placed beneath
            // it.
            for (int iHeight = 0; iHeight < mapSc.mapHeight; iHeight++)
            {
                floorParentObj = new GameObject("Floor-" + iHeight);
                floorParent = floorParentObj.transform;
                floorParent.parent = mapSc.transform;

                for (int iLength = 0; iLength < mapSc.mapLength; iLength++)
                {
                    for (int iWidth = 0; iWidth < mapSc.mapWidth; iWidth++)
                    {
                        #region has tile

                        // A false flag marks an empty cell; nothing else is stored for it, so the
                        // next read is the next cell's flag.
                        tmpBool = br.ReadBoolean();
                        // have tile component
                        if (!tmpBool)
                        {
                            continue;
                        }

                        #endregion has tile

						// Named from height, length and width index, e.g. "MapTile-1-0-3".
						tileObj = new GameObject(string.Format("MapTile-{0}-{1}-{2}", iHeight, iLength, iWidth));
                        tileTransform = tileObj.transform;
                        tileTransform.parent = floorParent;
                        tileTransform.localScale = Vector3.one;

                        tileSc = tileObj.AddComponent<GameMapTile>();

                        tmpVec.x = br.ReadSingle();
                        tmpVec.y = br.ReadSingle();
                        tmpVec.z = br.ReadSingle();
                        tileTransform.localPosition = tmpVec;

                        tileSc.indexX = br.ReadInt32();
                        tileSc.indexY = br.ReadInt32();
                        tileSc.indexZ = br.ReadInt32();

                        // GeneralProperty
                        tmpcomponentsize = br.ReadByte();
                        if (tmpcomponentsize > 0)
                        {
                            tileSc.generalProps = new bool[tmpcomponentsize];
                            for (int arrayIndex = 0; arrayIndex < tmpcomponentsize; arrayIndex++)
                            {
                                tileSc.generalProps[arrayIndex] = br.ReadBoolean();
                            }
                        }

                        // stringProperty
                        tmpcomponentsize = br.ReadByte();
                        if (tmpcomponentsize > 0)
                        {
                            tileSc.stringProps = new string[tmpcomponentsize];
                            for (int arrayIndex = 0; arrayIndex < tmpcomponentsize; arrayIndex++)
                            {
                                tileSc.stringProps[arrayIndex] = br.ReadString();
                            }
                        }

                        tileSc.skillProperty = br.ReadInt32();
                        tileSc.forOccupation = br.ReadBoolean();
                        // The moving type is stored as one byte and cast to the enum.
                        tileSc.movingType = (MovingType)br.ReadByte();

						// Only in the editor, each tile gets an InputTile child, offset in z by
						// its floor, whose material depends on whether IsOdd reports the tile as
						// odd or even.
						if(IsEditor)
						{
							tmpGo = Resources.Load("Map/Component/Resources/Input/InputTile", typeof(GameObject)) as GameObject;
							tmpGo = Object.Instantiate(tmpGo) as GameObject;
							
							tmpGo.name = GameMapTile.InputComponentName;
							tmpTrans = tmpGo.transform;
							tmpTrans.parent = tileSc.transform;
							tmpTrans.localPosition = new Vector3(0f, 0f, 
							                                     tileSc.indexY * floorOffset - floorInputOffset);
							
							tmpTrans.localScale = Vector3.one;
							
							editorMaterialType = tileSc.IsOdd() ? 
								EditorMaterialType.MS_Odd_Invisible : EditorMaterialType.MS_Even_Invisible;
							
							tmpGo.renderer.material = 
								ResourceUtil.CreateEditorMaterial(editorMaterialType);
						}

                        #region LinkingTile

                        // A portal block is present only when this flag is set; it holds a
                        // closed-link flag and the three indices of the linked tile.
                        tmpBool = br.ReadBoolean();
                        if (tmpBool)
                        {
                            portalSc = tileObj.gameObject.AddComponent<GameMapPortal>();
                            portalSc.IsClosedLink = br.ReadBoolean();
                            portalSc.LinkIndexX = br.ReadInt32();
                            portalSc.LinkIndexY = br.ReadInt32();
                            portalSc.LinkIndexZ = br.ReadInt32();
                        }

                        #endregion LinkingTile

                        #region tile sprite

                        // The spawn-blocking and tag properties are checked only when a tile
                        // sprite is present.
                        tmpBool = br.ReadBoolean();
                        if (tmpBool)
                        {
                            LoadBinSpriteInfoTK2D(ref tileTransform, ref br, TileName,
                                iHeight, false, TilePath, false, isEditor, TileComponentType.Tile);

                            if (tileSc.IsPropUnableToSpawn)
                            {
                                mapSc.unableToSpawnTiles.Add(tileSc);
                            }

                            if (tileSc.IsPropHasTag)
                            {
                                tileSc.gameTag = "place";
                            }
                        }
                        #endregion tile sprite

                        #region ground sorite

                        // The ground sprite record has the same layout as the tile sprite and is
                        // also loaded without pivot or decoration fields.
                        tmpBool = br.ReadBoolean();
                        if (tmpBool)
                        {
                            LoadBinSpriteInfoTK2D(ref tileTransform, ref br, GroundName,
                                iHeight, false, GroundPath, false, isEditor, TileComponentType.Ground);
                        }
                        #endregion ground sorite

                        #region deco

                        // The decoration count is an Int32, unlike the byte-sized property counts.
                        // Each decoration is loaded with IsDeco set, so its record also holds a y
                        // rotation and a child-color flag.
                        tmpcomponentsize = br.ReadInt32();
                        for (int i = 0; i < tmpcomponentsize; i++)
                        {
                            LoadBinSpriteInfoTK2D(ref tileTransform, ref br, DecoratioName + i.ToString(),
                                iHeight, false, DecoPath, true, isEditor, TileComponentType.Decoration);
                        }
                        #endregion deco

                        // Runs after the portal and all sprites are attached to the tile.
                        tileSc.AwakeGameMapTile();

                        // Outside the editor, tiles on every floor except index 2 are marked
                        // static; LoadBinSpriteInfoTK2D applies the same rule to sprites.
                        if (!IsEditor && iHeight != 2)
                        {
                            tileObj.isStatic = true;
                        }

                        // In streams with tmpInt of 1 or more, each tile record ends with
                        // game-object decoration data. The tile reads that data, then the map
                        // spawns each entry and its object is stored back on the entry.
                        if (tmpInt >= 1)
                        {
                            tileSc.LoadDataGameObjectDecoration(ref br);

                            for (int i = 0; i < tileSc.gameObjectDecorationList.Count; i++)
                            {
                                GameObjectDecoration gameObjectDecoration = tileSc.gameObjectDecorationList[i];

                                GameObject go = mapSc.SpawnGameObjectDecoration(tileSc, gameObjectDecoration.prefabName, gameObjectDecoration.localPosition, gameObjectDecoration.localScale, gameObjectDecoration.localEulerAngles);
                                gameObjectDecoration.go = go;
                            }
                        }
                    }
                }
            }

            #region foreground color
            // At the end of the stream, a tmpInt of 1 or more means a flag and then RGBA floats.
            // Otherwise the four floats are read only if bytes remain, which IsFileEnd checks.
            if (tmpInt >= 1)
            {
				//read the changing foregroundcolor of editor
				if(br.ReadBoolean())
					GameStage.backgroundmgr.SetForeGroundChangeColor
						(new Color(br.ReadSingle(), br.ReadSingle(), br.ReadSingle(), br.ReadSingle()));
            }
            else if (!IsFileEnd(ref br))
            {
                GameStage.backgroundmgr.SetForeGroundChangeColor(new Color(br.ReadSingle(), br.ReadSingle(), br.ReadSingle(), br.ReadSingle()));
            }
            #endregion

			//level map need to do something after all tiles are placed
			mapSc.UpdateTileDepth();
        }
        catch
        {
		    // On a failure while reading, the pair of reader and stream that was opened is closed
		    // and false is returned.
		    if(IsEditor)
		    {
                br.Close();
                fs.Close();
		    }
		    else
		    {
                br.Close();
                ms.Close();
		    }

            return false;
        }


		// On success, the same pair is closed as in the failure path.
		if(IsEditor)
		{
            br.Close();
            fs.Close();
		}
		else
		{
            br.Close();
            ms.Close();
		}

        return true;
    }

    /// <summary>
    /// Reads one sprite record in this order: resource name, xyz position, xy scale, a y rotation
    /// for decorations, RGBA color, a child-color int for decorations, and a pivot byte when
    /// IsPivot is set. Every call in this class passes IsPivot as false, so none of them reads the
    /// pivot byte. The bundle name is built from the resource name, and the "TempRes" prefab is
    /// used when the named prefab is not found.
    /// </summary>
    void LoadBinSpriteInfoTK2D(ref Transform parent, ref BinaryReader br, string objName,
        int iHeight, bool IsPivot, string filePath, bool IsDeco, bool isEditor, TileComponentType componentType)
    {
        temporayObjectResName = br.ReadString();
        string[] partResName = temporayObjectResName.Split(new char[] { '_' });
        string localPath = string.Empty;
        // The bundle name comes from the parts of the resource name split on '_'. Tiles use two
        // parts and other components use three (or the two a name has); for example, "A_B_C"
        // gives "A-B" for a tile and "A-B-C" otherwise, and "A_B" gives "A-B".
        if (partResName.Length > 1)
        {
            if (componentType == TileComponentType.Tile || partResName.Length == 2)
            {
                localPath = string.Format("{0}-{1}", partResName[0], partResName[1]);
            }
            else
            {
                localPath = string.Format("{0}-{1}-{2}", partResName[0], partResName[1], partResName[2]);
            }
        }
        else
        {
            // A name without '_' is used whole as the bundle name.
            localPath = partResName[0];
        }

        string path = ResourceManager.GetAssetBundlePath(filePath, localPath, false);
        tmpGo = ResourceManager.LoadPrefabFromAssetBundle(path, temporayObjectResName, true);
        if (tmpGo == null)
        {
            // The fallback prefab is still followed by all the record reads below, so the reader
            // stays aligned.
            path = ResourceManager.GetAssetBundlePath(filePath, "TempRes", false);
            tmpGo = ResourceManager.LoadPrefabFromAssetBundle(path, "TempRes", true);
        }

        tmpGo = Object.Instantiate(tmpGo) as GameObject;
        tmpGo.name = objName;

        tmptkSprite = tmpGo.GetComponent<tk2dSprite>();
        tmpTrans = tmpGo.transform;
        tmpTrans.parent = parent;
        // Called after parenting, once the instance is in the hierarchy.
        ResourceManager.RestoreShader(tmpGo);

        tmpVec.x = br.ReadSingle();
        tmpVec.y = br.ReadSingle();
        tmpVec.z = br.ReadSingle();

        if (tmpTrans != null)
        {
            tmpTrans.localPosition = tmpVec;
        }

        tmpVec.x = br.ReadSingle();
        tmpVec.y = br.ReadSingle();
        // Only x and y scale are stored; z is fixed at 1.
        tmpVec.z = 1f;

        if (tmpTrans != null)
        {
            tmpTrans.localScale = tmpVec;
        }

        if (IsDeco)
        {
			// Decorations store only a rotation around y; x and z rotation are zeroed.
			tmpVec.x = 0;
			tmpVec.z = 0;
            tmpVec.y = br.ReadSingle();

            if (tmpTrans != null)
            {
                tmpTrans.localEulerAngles = tmpVec;
            }
        }

        tmpColor.r = br.ReadSingle();
        tmpColor.g = br.ReadSingle();
        tmpColor.b = br.ReadSingle();
        tmpColor.a = br.ReadSingle();

        if (tmptkSprite != null)
        {
            tmptkSprite.color = tmpColor;
        }

        if (IsDeco)
        {
            // A nonzero value also applies the color to every tk2dSprite found by
            // GetComponentsInChildren, which includes the object itself.
            if (br.ReadInt32() != 0)
            {
                tk2dSprite[] childSprite = tmpTrans.GetComponentsInChildren<tk2dSprite>();

                foreach (tk2dSprite item in childSprite)
                {
                    if (item != null)
                    {
                        item.color = tmpColor;
                    }
                }
            }
        }

        if (IsPivot)
        {
            tmpGround = tmpGo.AddComponent<GameMapGround>();
            tmpGround.pivot = (PivotType)br.ReadByte();
        }

        if (tmpGo != null)
        {
            tmpGo.SetActive(true);
            // Every sprite is activated and put on the tile ray layer before the decoration check
            // below may hide it.
            tmpGo.layer = GameDefs.tileRayMask;
        }

        // Outside the editor, a decoration is hidden when any of its sprites uses the sprite named
        // "tempDeco 1".
        if (IsDeco && !isEditor && InActiveDeco(tmpTrans))
        {
            tmpGo.SetActive(false);
        }

        // sprites on floor 2 stay non-static
        if (!isEditor && iHeight != 2)
        {
            tmpGo.isStatic = true;
        }

        if (tk2dCollectionData == null)
        {
            tk2dCollectionData = GameStage.instance.tk2dcollectionData;
        }

        // Collections already listed under the same spriteCollectionName are skipped by
        // AddCollectionData.
        tk2dCollectionData.AddCollectionData(tmptkSprite.Collection);
    }

    /// <summary>
    /// Tries to read one string; if the read throws, the stream is moved back to where it was and
    /// an empty string is returned, so a failed read consumes no bytes.
    /// </summary>
    string GetTileSubInfoData(ref BinaryReader br)
    {
        string subInfo = string.Empty;
        long overPosition = br.BaseStream.Position;


        try
        {
            subInfo = br.ReadString();
        }
        catch
        {
            br.BaseStream.Seek(overPosition, SeekOrigin.Begin);
            return string.Empty;
        }

        return subInfo;
    }

    /// <summary>
    /// True only when the stream position equals its length, i.e. no bytes remain.
    /// </summary>
    bool IsFileEnd(ref BinaryReader br)
    {
        if (br.BaseStream.Position != br.BaseStream.Length)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Builds the empty stage tree. Under the root it creates the background screen, with its
    /// camera, anchor, panel, Misc and the background prefab; the GameMissionPanel; and the
    /// GameScreen, with the gameplay camera, the weather effect, the foreground and the GameMap. It
    /// sets up the background manager and finally stores the root in curGameStageGo.
    /// </summary>
    public void CreateGameStageBase()
    {
        GameObject gameStage = new GameObject("EmptyStage");
        GameStage gameStageSc = gameStage.AddComponent<GameStage>();

        GameObject backGroundScreen = CreateScreenToObject(gameStage.transform, BackgroundName, true);
        Transform tmpTrans = backGroundScreen.transform;
        tmpTrans.localPosition = new Vector3(10000, 10000, 10000);

        // The background camera is created with the non-gameplay settings in CreateCamera, so it
        // gets no GameCamera component.
        Camera backGroundCam = CreateCamera(tmpTrans, false);
        GameObject backGroundAnchor = CreateAnChor(backGroundCam.transform, backGroundCam, true);

        GameObject backGroundPanel = CreateDefalutObject(backGroundAnchor.transform, "Panel");
        GameObject backGroundMisc = CreateDefalutObject(backGroundPanel.transform, "Misc");

        string bundlePath = ResourceManager.GetAssetBundlePath(backGroundPath, "Background");
        GameObject bg = ResourceManager.LoadPrefabFromAssetBundle(bundlePath, "Background", true);
        GameObject backGroundObj = Object.Instantiate(bg) as GameObject;
        ResourceManager.RestoreShader(backGroundObj);

        backGroundObj.name = "Background";
        Transform BGTrans = backGroundObj.transform;
        BGTrans.parent = backGroundMisc.transform;
        BGTrans.localPosition = Vector3.zero;
        BGTrans.localScale = new Vector3(640, 480, 1);

        Renderer BG_Renderer = backGroundObj.renderer;
        // The texture comes from the current dungeon's bgTheme, and "Dungeon_BG_01" is used if
        // that texture is missing. It is assigned to sharedMaterial, so every renderer using that
        // material shows it.
        if (null != BG_Renderer && null != BG_Renderer.sharedMaterial && DungeonManager.instance.curDungeon != null)
        {
            string bgTheme = DungeonManager.instance.curDungeon.bgTheme;

            bundlePath = ResourceManager.GetAssetBundlePath(backgroundSpritePath, bgTheme);
            Texture tex = ResourceManager.LoadResourceFromAssetBundle<Texture>(bundlePath, bgTheme, true);

            if (tex != null)
            {
                BG_Renderer.sharedMaterial.mainTexture = tex;
            }
            else
            {   	
                bundlePath = ResourceManager.GetAssetBundlePath(backgroundSpritePath, "Dungeon_BG_01");
                tex = ResourceManager.LoadResourceFromAssetBundle<Texture>(bundlePath, "Dungeon_BG_01", true);
                BG_Renderer.sharedMaterial.mainTexture = tex;
            }
        }

        Transform stageTrans = gameStage.transform;
        // create GameMissionPanelObject
        GameObject gameMissionPanel = CreateScreenToObject(stageTrans, "GameMissionPanel", false);

        // create game screen
        GameObject gameScreen = CreateScreenToObject(stageTrans, "GameScreen", true);
        Transform gameScreenTrans = gameScreen.transform;

        // This must be the first child of GameScreen, because GameCameraInfo finds the camera with
        // GetChild(0). The culling mask set next replaces the Default-layer mask that CreateCamera
        // gives it.
        Camera gameCam = CreateCamera(gameScreenTrans, true);
        gameCam.cullingMask = GameDefs.gameCameraRayMask;

        // CreatePanel adds no UIPanel to an object with this name.
        GameObject gameScreenPanel = CreatePanel(gameScreenTrans, "GameStagePanel");

        // weather effect is attached to the game camera
		if(DungeonManager.instance.curDungeon != null)
		{
			// The weather effect is created only when a current dungeon exists and its weather
			// name is neither empty nor "-1". When it is created, it is handed to GameStage and
			// switched off.
			string weather = DungeonManager.instance.curDungeon.dungeonWeather;
			GameObject bgEffobj = CreateBackgroundEffectObject(gameCam.transform, weather, Vector3.zero);
			
			if (bgEffobj != null)
			{
				GameStage.instance.SetForwardEffectObj(bgEffobj);
				GameStage.instance.SetWeatherEffectOnOff(false);
			}
		}

        // The foreground hangs under the gameplay camera, starts inactive, and is later passed to
        // the background manager.
        bundlePath = ResourceManager.GetAssetBundlePath(foreGroundPath, "Forground");
        GameObject fg = ResourceManager.LoadPrefabFromAssetBundle(bundlePath, "Forground", true);
        GameObject foreGroundObj = Object.Instantiate(fg) as GameObject;
        ResourceManager.RestoreShader(foreGroundObj);

        foreGroundObj.name = "Foreground";
        Transform foreGroundTrans = foreGroundObj.transform;
        foreGroundTrans.parent = gameCam.transform;
        foreGroundTrans.localPosition = new Vector3(0, 0, 10);
        foreGroundTrans.localScale = new Vector3(1000, 1000, 1);
        foreGroundObj.SetActive(false);

        // create map
        GameObject map = CreateDefalutObject(gameScreenPanel.transform, "GameMap");

        // GameMapInfo finds this component later by the exact name "GameMap".
        GameMap mapSc = map.AddComponent<GameMap>();

        // Runs after the GameMap component exists.
        gameStageSc.InitGetMap();

        // An existing BackgroundManager on the background prefab is reused; one is added only if
        // the prefab lacks it.
        GameStage.backgroundmgr = backGroundObj.GetComponent<BackgroundManager>();
        if (null == GameStage.backgroundmgr)
            GameStage.backgroundmgr = backGroundObj.AddComponent<BackgroundManager>();

        GameStage.backgroundmgr.ForeGroundInit(foreGroundObj);
        // Starts the foreground color at (0,0,0,0); the loader may replace it from the end of the
        // map stream.
        GameStage.backgroundmgr.SetForeGroundChangeColor(new Color(0, 0, 0, 0));

        // Set last; until then the lookup helpers return null.
        curGameStageGo = gameStage;
    }
    
    /// <summary>
    /// Creates the screen to object.
    /// </summary>
    /// <returns>The screen to object.</returns>
    /// <param name="parent">Parent.</param>
    /// <param name="name">Name.</param>
    GameObject CreateScreenToObject(Transform parent, string name, bool istk2d)
    {
        // Creates an empty child at the parent's local origin.
        GameObject ScreenObj = new GameObject(name);
        Transform tmpTrans = ScreenObj.transform;
        tmpTrans.parent = parent;
        tmpTrans.localPosition = Vector3.zero;

        return ScreenObj;
    }

    /// <summary>
    /// Creates the camera.
    /// </summary>
    /// <returns>The camera.</returns>
    /// <param name="parent">Parent.</param>
    /// <param name="IsGamePlayCamera">If set to <c>true</c> is game play camera.</param>
    Camera CreateCamera(Transform parent, bool IsGamePlayCamera)
    {
        // Both cameras are orthographic and share the same clip range and native resolution. The
        // gameplay camera clears depth only, is drawn at depth 0 and gets a GameCamera component.
        // The background camera clears to white and is drawn at depth -10, so it renders before
        // the gameplay camera.
        GameObject camObj = new GameObject("Camera");
        Camera cameraSc = camObj.AddComponent<Camera>();
        cameraSc.orthographic = true;
        cameraSc.orthographicSize = 1.0f;
        cameraSc.nearClipPlane = 0.3f;
        cameraSc.farClipPlane = 10000.0f;

        tk2dCamera tk2dCameraSc = camObj.AddComponent<tk2dCamera>();
        tk2dCameraSc.CameraSettings.orthographicOrigin = tk2dCameraSettings.OrthographicOrigin.Center;
        tk2dCameraSc.nativeResolutionHeight = 800;
        tk2dCameraSc.nativeResolutionWidth = 1280;

        if (IsGamePlayCamera)
        {
            cameraSc.cullingMask = 1 << LayerMask.NameToLayer("Default");
            cameraSc.clearFlags = CameraClearFlags.Depth;
            cameraSc.depth = 0;
            tk2dCameraSc.ZoomFactor = 1.4f;

            camObj.AddComponent<GameCamera>();
        }
        else
        {
            cameraSc.cullingMask = 4;
            cameraSc.clearFlags = CameraClearFlags.Color;
            cameraSc.depth = -10;
            tk2dCameraSc.ZoomFactor = 3.8f;
            cameraSc.backgroundColor = Color.white;
        }

        Transform camTrans = camObj.transform;
        camTrans.parent = parent;
        camTrans.localPosition = Vector3.zero;

        return cameraSc;
    }

    /// <summary>
    /// Creates the an chor.
    /// </summary>
    /// <returns>The an chor.</returns>
    /// <param name="parent">Parent.</param>
    /// <param name="cam">Cam.</param>
    GameObject CreateAnChor(Transform parent, Camera cam, bool Istk2d)
    {
        // Anchors to the center of the given camera and sits 5000 units forward in local z.
        GameObject obj = new GameObject("Anchor");
        Transform tmpTrans = obj.transform;
        tk2dCameraAnchor tk2dCameraAnchorSc = obj.AddComponent<tk2dCameraAnchor>();
        tk2dCameraAnchorSc.AnchorCamera = cam;
        tk2dCameraAnchorSc.AnchorPoint = tk2dBaseSprite.Anchor.MiddleCenter;

        tmpTrans.parent = parent;
        tmpTrans.localPosition = new Vector3(0, 0, 5000);

        return obj;
    }

    /// <summary>
    /// Creates the panel.
    /// </summary>
    /// <returns>The panel.</returns>
    /// <param name="parent">Parent.</param>
    /// <param name="panelname">Panelname.</param>
    GameObject CreatePanel(Transform parent, string panelname)
    {
        GameObject panel = new GameObject(panelname);
        Transform panelTrans = panel.transform;

        // A UIPanel is added for every name except "GameStagePanel".
        if (!panelname.Equals("GameStagePanel"))
        {
            panel.AddComponent<UIPanel>();
        }

        panelTrans.parent = parent;
        panelTrans.localPosition = new Vector3(0, 0, 5000);

        return panel;
    }

    /// <summary>
    /// Creates the defalut object.
    /// </summary>
    /// <returns>The defalut object.</returns>
    /// <param name="parent">Parent.</param>
    /// <param name="objname">Objname.</param>
    GameObject CreateDefalutObject(Transform parent, string objname)
    {
        // Creates an empty child at the parent's local origin.
        GameObject obj = new GameObject(objname);
        Transform objTrans = obj.transform;

        objTrans.parent = parent;
        objTrans.localPosition = Vector3.zero;

        return obj;
    }

    /// <summary>
    /// Creates the background effect object.
    /// </summary>
    /// <returns>The background effect object.</returns>
    /// <param name="effecName">Effect name.</param>
    GameObject CreateBackgroundEffectObject(Transform parent, string effecName, Vector3 pos)
    {
        // dont have effect set
        if (string.IsNullOrEmpty(effecName))
        {
            return null;
        }

        // A weather name of "-1" means no effect, the same as an empty name.
        if (effecName.Equals("-1"))
        {
            return null;
        }

        string bundlePath = ResourceManager.GetAssetBundlePath(bgEffPath, effecName);
        GameObject effectPrefab = ResourceManager.LoadPrefabFromAssetBundle(bundlePath, effecName, true);
        if (effectPrefab == null)
        {
            return null;
        }

        // create effect gameobject
        GameObject effectGameObj = Object.Instantiate(effectPrefab) as GameObject;
        Transform effectTrans = effectGameObj.transform;
        Transform effectPrefabTrans = effectPrefab.transform;


        effectTrans.parent = parent;

        // Unity keeps the world transform when the parent is set, so the prefab's local rotation
        // and position are copied back afterwards.
        effectTrans.localRotation = effectPrefabTrans.localRotation;

        effectTrans.localPosition = effectPrefabTrans.localPosition;

        ResourceManager.RestoreShader(effectGameObj);

        return effectGameObj;
    }

    /// <summary>
    /// Searches below GameScreen for an object named exactly "GameMap", skipping any branch under
    /// an object named "GameEvent".
    /// </summary>
    GameMap GameMapInfo()
    {
        if (curGameStageGo == null)
        {
            return null;
        }

        Transform gameShowTrans = UtilFunc.FindChildTransformWithName(curGameStageGo.transform, "GameScreen");
        gameShowTrans = getChildTrans(gameShowTrans, "GameMap", false, "GameEvent");
        if (gameShowTrans != null)
        {
            return gameShowTrans.GetComponent<GameMap>();
        }

        return null;
    }

    /// <summary>
    /// Returns the GameCamera on the first child of GameScreen, which is the gameplay camera only
    /// while CreateGameStageBase creates that camera first.
    /// </summary>
    GameCamera GameCameraInfo()
    {
        if (curGameStageGo == null)
        {
            return null;
        }

        Transform trans = UtilFunc.FindChildTransformWithName(curGameStageGo.transform, "GameScreen");
        if (trans != null)
        {
            trans = trans.GetChild(0);
            if (trans == null)
            {
                return null;
            }

            return trans.gameObject.GetComponent<GameCamera>();
        }
        return null;
    }

    /// <summary>
    /// The search starts at the background screen's Camera rather than the screen itself, so
    /// "BackgroundScreen", whose name also contains "Background", is not matched.
    /// </summary>
    GameObject BackGroundGameObj()
    {
        if (curGameStageGo == null)
        {
            return null;
        }

        Transform trans = UtilFunc.FindChildTransformWithName(curGameStageGo.transform, BackgroundName);
        trans = UtilFunc.FindChildTransformWithName(trans, "Camera");

        trans = getChildTrans(trans, "Background", true, "GameEvent");

        return trans.gameObject;
    }

    /// <summary>
    /// Depth-first search that checks a node before its children and returns the first match. A
    /// node named ignoreStr is skipped together with all its children. isContain chooses between a
    /// substring match and an exact name match.
    /// </summary>
    Transform getChildTrans(Transform trans, string findstr, bool isContain, string ignoreStr)
    {
        if (trans == null)
        {
            return null;
        }

        if (trans.name.Equals(ignoreStr))
        {
            return null;
        }

        if (isContain)
        {
            if (trans.name.Contains(findstr))
            {
                return trans;
            }
        }
        else
        {
            if (trans.name.Equals(findstr))
            {
                return trans;
            }
        }

        for (int i = 0; i < trans.childCount; i++)
        {
            Transform findTrans = getChildTrans(trans.GetChild(i), findstr, isContain, ignoreStr);
            if (findTrans != null)
            {
                return findTrans;
            }

        }

        return null;
    }

    /// <summary>
    /// True if any tk2dSprite on the object or its children currently shows the sprite named
    /// "tempDeco 1".
    /// </summary>
    bool InActiveDeco(Transform trans)
    {
        tk2dSprite[] childSprite = trans.GetComponentsInChildren<tk2dSprite>();

        foreach (tk2dSprite item in childSprite)
        {
            if (item.CurrentSprite.name.Equals("tempDeco 1"))
            {
                return true;
            }
        }

        return false;
    }
}

/// <summary>
/// List of sprite collections used by the loaded map, with no two entries sharing a
/// spriteCollectionName.
/// </summary>
public class temptk2dCollectionList
{
    public List<tk2dSpriteCollectionData> tk2dCollectionList = new List<tk2dSpriteCollectionData>();

    public temptk2dCollectionList()
    {

    }


    public void AddCollectionData(tk2dSpriteCollectionData newColltionData)
    {
        // The first collection is added without a name check.
        if (tk2dCollectionList.Count == 0)
        {
            tk2dCollectionList.Add(newColltionData);
            return;
        }

        for (int i = 0; i < tk2dCollectionList.Count; i++)
        {
            if (tk2dCollectionList[i].spriteCollectionName == newColltionData.spriteCollectionName)
                return;
        }

        tk2dCollectionList.Add(newColltionData);
    }

    /// <summary>
    /// Returns the first collection whose GetSpriteIdByName gives a nonzero id, or null if none
    /// does.
    /// </summary>
    public tk2dSpriteCollectionData GetSpriteCollectionData(string spriteName)
    {
        for (int i = 0; i < tk2dCollectionList.Count; i++)
        {
            int id = tk2dCollectionList[i].GetSpriteIdByName(spriteName);
            if (id != 0)
            {
                return tk2dCollectionList[i];
            }
        }

        return null;
    }

    // Release socure data reference info
    public void DestroyCollectionData()
    {
        // Clears every entry and then sets the list field itself to null.
        for (int i = 0; i < tk2dCollectionList.Count; i++)
        {
            tk2dCollectionList[i] = null;
        }

        tk2dCollectionList.Clear();
        tk2dCollectionList = null;
    }
}
