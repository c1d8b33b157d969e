/*
 * Builds a Player-derived unit from creature table data. It uses the NightmareNPCPlayer lord type
 * and sets up five skills, AI and immunities.
 */
using UnityEngine;

public class NightmareNPCPlayer : Player {
	#region Init & Update
	protected override void Awake()
	{
		characterType = CharacterType.NightmareNPCPlayer;
	}

	public void Init(CreatureData characterData, MonsterData monsterData)
	{
		base.Init(characterData);

		//monsterData가 NPC에서는 null -> [StatContainer] CreatureData 읽어오기 처리.
		DummyPacketWidget emptyPacketWidget =  new DummyPacketWidget();
		CreatureInfo info = emptyPacketWidget.CreatureDataFromTable(characterData.creatureId, 1);
		
		// If the table lookup finds nothing, Init stops after base.Init and builds no containers,
		// skills or AI.
		if (info == null)
		{
			return;
		}
		
		stats = new StatContainer(this);
		assets = new CharacterAsset(this);
		data = new CreatureDataContainer(this, characterData, LordType.NightmareNPCPlayer, monsterData);
		
		for(int i = 0; i < 5; ++i)
		{
			skills.AddSkill(data.skillId(i));
		}
		
		InitSkillLenth();
		InitAI();
		InitImmuneData();
	}
    #endregion
}
