/*
 * Changes one map tile's property once the action's delay has elapsed. The tile is looked up by
 * its text name. Any earlier type change still recorded on the map is undone first. The new tile
 * name and movability are then applied, the tile is added to the map's switched-tile list, and an
 * effect is played on it. Setup must run before updates, because it resets the timer and fills in
 * a default effect name.
 */
using System.Collections.Generic;
using UnityEngine;

public class TileSwitchPropertyAction : EventAction 
{
	[SerializeField]
	string tilename;
	[SerializeField]
	string switchTileName;
	[SerializeField]
	string effectName;
	[SerializeField]
	bool isEnableMove;

	//======================================================================	
	GameMapTile switchedTile;

	//======================================================================
	public override void Start()
	{
		base.Start();
	}

	//======================================================================
	public override void Setup()
	{
		base.Setup();
		// The timer is reset here so that a reused action waits the full delay again before
		// switching the tile.
		currentAccumTime = 0.0f;
		// An unset or empty effect name falls back to a fixed default, so DoComplete always has an
		// effect to play.
		if (string.IsNullOrEmpty(effectName))
		{
			effectName = "ETC_spawn_pc_01";
		}
	}

	//======================================================================
	protected override void UpdateAction()
	{
		currentAccumTime += Time.deltaTime;
	}

	//======================================================================
	protected override bool IsCompletable()
	{
		// With a delay of 0 this is true on the first check. With a delay of 1.5 at 60 frames per
		// second, it becomes true after about 90 UpdateAction calls.
		if (currentAccumTime >= delay) return true;
		return false;
	}

	protected override void DoComplete()
	{
		//찾을 타일 -> delay가 0 일경우 바로 타일변경
		//위치는 위의 함수로 찾으면되고
		switchedTile = GameStage.currentMap.FindTileWithText(tilename);
		// If no tile matches the name, nothing is changed or played, and the action still counts
		// as complete.
		if (switchedTile != null)
		{
			// A tile that is still in TypeChangedTiles has that earlier change undone first: its
			// effect lifespan is set to -1, its moving type and original tile are restored, and it
			// is removed from the list. The new property is then applied on top of the original
			// tile, not on top of the temporary one.
			if (GameStage.currentMap.TypeChangedTiles.Exists(e => e == switchedTile) == true)
			{
				switchedTile.TypeChangeEffectLifeSpan = -1;

				switchedTile.movingType = switchedTile.orgMovingType;
				switchedTile.RestoreSwichTile(switchedTile.orgTileName, true);

				GameStage.currentMap.TypeChangedTiles.Remove(switchedTile);
			}
			
			switchedTile.ChangeTileProperty(switchTileName, isEnableMove);

			GameStage.currentMap.switchedTiles.Add(switchedTile);

			//스폰 할때 이펙트를 붙여 주고 ex) ETC_spawn_pc_01
			EffectManager.PlayEffect(effectName, switchedTile.gameObject, false, true, -1f);
		}
	}

	//======================================================================
	public override void OnSkipEventScript()
	{
		// Skipping marks the action as completed and destroys the component; this method does not
		// switch the tile itself.
		excutionMode = EventAction.ExcutionMode.Completion;
		UtilFunc.Destroy(this);
	}


	public override string ExtractionSetupDataToStr()
	{
		string str = base.ExtractionSetupDataToStr();

		// The four values are appended in a fixed order (tile name, switch name, effect name,
		// movability), and SelfSetupData reads them back in the same order.
		str += GameEventParser.StrdataSpliter(tilename);
		str += GameEventParser.StrdataSpliter(switchTileName);
		str += GameEventParser.StrdataSpliter(effectName);
		str += GameEventParser.StrdataSpliter(isEnableMove.ToString());

		return str;
	}

	public override int SelfSetupData(params string[] datas)
	{
		// The base call returns the index just past its own fields, and each read below consumes
		// one slot from there.
		int index = base.SelfSetupData(datas);

		tilename = GameEventParser.GetStrDataCheck(datas, index++);
		switchTileName = GameEventParser.GetStrDataCheck(datas, index++);
		effectName = GameEventParser.GetStrDataCheck(datas, index++);
		isEnableMove = GameEventParser.GetStrTypeBool(datas, index++, false);

		return 0;
	}

}
