/*
 * Fills a region marker's boss icons and daily-reward frames from the region's regular routes.
 * SetData hides the background and all frames, then fills slots in route order, skipping routes
 * whose dungeon miNo differs from the saved difficulty, whose creature ID is invalid, or that come
 * after either array is full.
 */
using System.Collections.Generic;
using UnityEngine;

public class WorldMapBossPointGUI : MonoBehaviour
{
	[SerializeField] GameObject uiBossIconBG;
	[SerializeField] UISprite[] uiBossIconSprite = null;
	[SerializeField] UISprite[] uiDailyFrameSprite = null;

	public void SetData(int regionID )
	{
		// 월드맵에서 라우트 찍을때처럼 정규 루트만 가져온다.
		List<RouteData> routes = RouteDataManager.GetRoutesInRegion(regionID, true, true);

		// Shared slot index for icons and frames; it advances for every route that passes the
		// checks.
		int iBossSpriteIndex = 0;

		if (uiBossIconBG != null)
			uiBossIconBG.gameObject.SetActive(false);

		foreach(UISprite sprite in uiDailyFrameSprite)
		{
			if (sprite != null)
				sprite.gameObject.SetActive(false);
		}

		for (int i = 0; i < routes.Count; i++)
		{
			int dungeonId = routes[i].dgId;

			int missionIdx = -1;
			int creatureId = GameRule.GetGeneIDInDungeonAllMission(dungeonId, out missionIdx);

			DungeonData dgData = DungeonDataManager.GetData(routes[i].dgId );

			// 게임 난이도에 영향 받음.
			int nDifficulty = PlayerPrefs.GetInt("dungeonLevelType" + RegionDataManager.GetData(regionID).regionName, 0);

			// A missing PlayerPrefs key reads as 0, so with no saved choice only dungeons whose
			// miNo is 0 are shown.
			if ( dgData.miNo != nDifficulty )
			{
				continue;
			}

			// 몬스터 아이디가 정상 적이지 않으면 자빠짐.
			if ( Global.IsInvalidValue ( creatureId ) )
			{
				continue;
			}

			if ( iBossSpriteIndex >= uiBossIconSprite.Length )
			{
				continue;
			}

			if(iBossSpriteIndex >= uiDailyFrameSprite.Length)
			{
				continue;
			}

			CreatureData creatureData = CreatureDataManager.GetData ( creatureId );

			if ( creatureData != null)
			{
				string spriteName = GameRule.ChangeCreatureSpriteName ( creatureData.creatureIcon, 5 );

				uiBossIconSprite[iBossSpriteIndex].atlas = AtlasManager.GetAtlasAsCreatureIcon ( AtlasType.PlayerIcon, spriteName );
                uiBossIconSprite[iBossSpriteIndex].spriteName = spriteName;


				uiBossIconSprite[iBossSpriteIndex].gameObject.SetActive ( true );

				if (uiBossIconBG != null)
				{
					if (uiBossIconBG.gameObject.activeSelf == false)
					{
						uiBossIconBG.gameObject.SetActive(true);
					}
				}

				if(uiDailyFrameSprite[iBossSpriteIndex] != null)
				{
					DungeonReward rewardData = DungeonRewardManager.GetData(dungeonId);

					// The frame appears only when the dungeon has a valid daily reward and its
					// daily-reward limit count, keyed by the dungeon ID in hex, is not above 0.
					bool val = Global.IsValidValue(rewardData.rewardDaily) == true &&
					            (LimitCountManager.instance.GetLimitCount(LimitCountType.DailyReward, DataFunc.ConvertDecToHex(dungeonId)) > 0) == false;

					if(val == true)
						uiDailyFrameSprite[iBossSpriteIndex].gameObject.SetActive(val);

				}
			}
			else
			{
				Debug.LogError("WorldMapBossPointGUI - No Appropriate Gene Icon");
				// The slot is still used up, so this icon stays hidden and the next boss takes the
				// following slot.
				uiBossIconSprite[iBossSpriteIndex].gameObject.SetActive( false);
			}

			iBossSpriteIndex++;
		}
	}
}
