/*
 * Orders characters for a monster list by the boss field of their MonsterData, then by where their
 * monster id sits in the current dungeon's monsterList. That position is compared in reverse.
 */
using System.Collections.Generic;

namespace MonsterDataSort{
    public class MonsterBossAndDungeonMonsterListType : IComparer<Character>
	{
		public MonsterBossAndDungeonMonsterListType ()
		{
		}
		
		public int Compare(Character lhs, Character rhs)
		{
			int val = CompareValue(lhs, rhs);
			if(val != 0)
				return val;
			
			return 0;
		}
		
		public int CompareValue(Character lhs, Character rhs)
		{
			MonsterData lhsMonsterData = MonsterDataManager.GetData(lhs.data.id);
			MonsterData rhsMonsterData = MonsterDataManager.GetData(rhs.data.id);

			// If either character has no MonsterData, the pair counts as a tie and neither key is
			// tested.
			if (lhsMonsterData == null || rhsMonsterData == null) {
				return 0;
			}

			int val = CompareType.CompareValue (((int)lhsMonsterData.boss), ((int)rhsMonsterData.boss));
			if (val != 0) {
				return val;
			}

			List<DungeonMonsterRaceInfo> monsterList = DungeonManager.instance.monsterList;
			
			int lhsMonsterIndex = -1;
			int rhsMonsterIndex = -1;

			// Scans the whole list, so with repeated monster ids the last match wins; an id
			// missing from the list keeps index -1.
			for (int i = 0; i < monsterList.Count; i++) {
				if (monsterList[i].monsterData.monsterId == lhsMonsterData.monsterId) {
					lhsMonsterIndex = i;
				}
				if (monsterList[i].monsterData.monsterId == rhsMonsterData.monsterId) {
					rhsMonsterIndex = i;
				}
			}

			// Negated: for indexes 2 and 5 the result is the opposite of
			// CompareType.CompareValue(2, 5), and an unlisted monster at -1 ranks just beyond
			// index 0 in that reversed order.
			val = ((-1) * CompareType.CompareValue (lhsMonsterIndex, rhsMonsterIndex));
			return val;
		}
	}




}
