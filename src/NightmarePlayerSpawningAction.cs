/*
 * Spawns, as a player object, the creature named by the current nightmare dungeon data, using the
 * player's own inventory copy of that creature. UpdateAction adds up frame time, and IsCompletable
 * returns true once that total reaches delay. DoSpawn works out a spawn tile from a start and end
 * tile. It returns quietly when the tile, the dungeon data or the inventory creature is missing,
 * and shows a HUD message when the tile is occupied. Otherwise it spawns the creature, adds a
 * unique suffix to its name and may move the camera.
 */
using System.Collections.Generic;
using UnityEngine;

public class NightmarePlayerSpawningAction : SpawningAction
{
	public NightmarePlayerSpawningAction()
	{
	}

	public override void Start()
	{
		base.Start();
		// Fixes the spawned object type to Player; DoSpawn passes this type to
		// GameStage.SpawnObject.
		this._objectType = StageObjectType.Player;
	}

	protected override void UpdateAction()
	{
		this.currentAccumTime += Time.deltaTime;
	}

	protected override bool IsCompletable()
	{
		return this.currentAccumTime >= this.delay;
	}

	protected override void DoSpawn(GameMapTile areaStartPoint, GameMapTile areaEndPoint)
	{
		// Without both ends no area can be formed, so nothing is spawned.
		if (areaStartPoint == null || areaEndPoint == null)
		{
			return;
		}
		this.actualSpawnPoint = null;
		if (areaStartPoint == areaEndPoint)
		{
			// A one-tile area uses that exact tile without checking IsEnableToSpawn.
			this.actualSpawnPoint = GameStage.currentMap[areaStartPoint.indexY, areaStartPoint.indexZ, areaStartPoint.indexX];
		}
		else
		{
			// The area is a rectangle on the start tile's floor (indexY), and the end tile's Y is
			// ignored. For example, start (z 2, x 5) and end (z 4, x 3) scan z 2..4 and x 3..5,
			// which is nine tiles.
			int indexY = areaStartPoint.indexY;
			int minZ = Mathf.Min(areaStartPoint.indexZ, areaEndPoint.indexZ);
			int maxZ = Mathf.Max(areaStartPoint.indexZ, areaEndPoint.indexZ);
			int minX = Mathf.Min(areaStartPoint.indexX, areaEndPoint.indexX);
			int maxX = Mathf.Max(areaStartPoint.indexX, areaEndPoint.indexX);
			List<GameMapTile> list = new List<GameMapTile>();
			for (int i = minZ; i <= maxZ; i++)
			{
				for (int j = minX; j <= maxX; j++)
				{
					if (GameStage.currentMap[indexY, i, j].IsEnableToSpawn())
					{
						list.Add(GameStage.currentMap[indexY, i, j]);
					}
				}
			}
			// If no tile in the rectangle can take a spawn, actualSpawnPoint stays null and the
			// method returns below.
			if (list.Count > 0)
			{
				int index = UnityEngine.Random.Range(0, list.Count - 1);
				this.actualSpawnPoint = list[index];
			}
		}
		if (this.actualSpawnPoint == null)
		{
			return;
		}
		if (this.actualSpawnPoint.HasCharacterIgnoreItem)
		{
			GUIManager.instance.uiGameGUI.ShowSystemMessageOnHUD("There was one there.");
			return;
		}
		// A stored direction of 8 means a random direction; any other value is cast straight to
		// DirectionType.
		DirectionType direction = (this.direction != 8) ? ((DirectionType)this.direction) : ((DirectionType)UnityEngine.Random.Range(0, 7));
		// An empty tag name is replaced with "0".
		this.tagname = ((!(this.tagname == string.Empty)) ? this.tagname : "0");
		NightmareDungeonData dataWithCurrentDungeon = NightmareDungeonDataManager.GetDataWithCurrentDungeon();
		if (dataWithCurrentDungeon == null)
		{
			return;
		}
		// The creature id comes from the dungeon data and overwrites any configured dataId; the
		// spawn also needs the player to own a matching creature.
		this.dataId = dataWithCurrentDungeon.creatureId;
		InventoryCreatureData itemAsSameCreature = InventoryCreatureManager.instance.GetItemAsSameCreature(this.dataId);
		if (itemAsSameCreature == null)
		{
			return;
		}
		CreatureOption creatureOption = CreatureOptionManager.instance.GetCreatureOption(itemAsSameCreature.dataId);
		Character character = GameStage.instance.SpawnObject(this._objectType, itemAsSameCreature.dataId, this.actualSpawnPoint, direction, this.spawnScale, this.tagname, true, this.specialSpawnData, itemAsSameCreature, false, creatureOption.isShowSoulGear, true);
		if (character != null && character.gameObject != null)
		{
			string name = character.gameObject.name;
			if (!string.IsNullOrEmpty(name))
			{
				// Appends GameStage's running counter to the object name and then advances it, so
				// each spawned member gets a distinct name.
				character.gameObject.name = name + GameStage.instance.membernameindex;
				GameStage instance = GameStage.instance;
				instance.membernameindex++;
			}
		}
		// MoveToSpecificTile moves the camera only when a camera tile is set.
		if (this.spawningCameraAction == SpawningCameraActionType.MoveToSpawningObject)
		{
			GameCamera.MoveTo(this.actualSpawnPoint, 0f, 0f, false);
		}
		else if (this.spawningCameraAction == SpawningCameraActionType.MoveToSpecificTile && this.cameraPosition)
		{
			GameCamera.MoveTo(this.cameraPosition, 0f, 0f, false);
		}
	}
}
