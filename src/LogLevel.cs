/*
 * Exposes Inspector-set debug values through a static Instance that Awake assigns. Start scans the
 * skill and skill-effect tables for entries matching findSkillId and findSkillEffectId when either
 * is positive. Update treats StartWorldBoss, setbossIndex and showBattleStartAndEndLog as one-shot
 * triggers: each is reset to false before its action runs. The remaining boolean switches are
 * public fields not read within this class.
 */
using UnityEngine;


public class LogLevel : MonoBehaviour
{
    public int findSkillId;
    public int findSkillEffectId;

    public int dgid;

    public bool LogPacket;
    public bool BattleLog;
    public bool WorldBossBattleLog;
    public bool WorldBossScoreLog;
    public bool WorldBossPartsLog;
    public bool WorldBossCrystalLog;
    public bool LordLog;
    public bool AbuseLog;
    public bool GuildLog;
    public bool season2HeroInfoLog;
    public bool season2UILog;
    public bool showBugLog;
    public bool showMoribundBugLog;
    public bool showDefense;

	public bool showAll;
	public bool showSkill44;
	public bool showSkill;
	public bool showAtlas;
	public bool showETC;
	public bool showGuide;
	public bool showGuideTutorial;
	public bool showMainLobby;
	public bool showTutorial;
	public bool showPackage;
	public bool showDepth;
    public bool showNotify;
	public bool battleTurn;
    public bool AggroLog;
    public bool StartWorldBoss;
    public bool BattleStartAndEndLog;
    public bool BattleStartAndEndLogObj;
    public bool showBattleStartAndEndLog;

    public bool TOGDungeonLog;

    public int bossIndex;
    public bool setbossIndex;

    public bool LoginLegacyLog;
    static LogLevel _instance;
    /// <summary>
    /// Stays null until an Awake runs, and the most recent Awake replaces any earlier instance.
    /// </summary>
    public static LogLevel Instance { get { return _instance; } }

    private void Awake()
    {
        _instance = this;
    }


    // Use this for initialization
    void Start()
	{
		if (findSkillId > 0)
		{
			for (int i = 0; i < SkillDataManager.instance.data.Length ; ++i)
			{
				SkillData dataManager = SkillDataManager.instance.data[i];
				if (dataManager.skillId == findSkillId)
				{
				}
			}
		}
		if (findSkillEffectId > 0)
		{
			for (int i = 0; i < SkillEffectTableManager.instance.data.Length ; ++i)
			{
				SkillEffectTable dataManager = SkillEffectTableManager.instance.data[i];
				if (dataManager.skillEffectId == findSkillEffectId)
				{
				}
			}

		}
	}

    // Update is called once per frame
    void Update()
    {
        // Runs in a fixed order: practice settings are set with zeros, the raid's cycle dungeon
        // becomes the current dungeon, and then practice mode is flagged and the raid is started.
        if (StartWorldBoss)
        {
            StartWorldBoss = false;
           
            WorldBossRaidManager.instance.SetWorldBossraidPractice(WorldBossRaidManager.instance.worldBossRaidInfo.worldType, 0, 0, 0);
            int dungeonId = WorldBossRaidManager.instance.worldBossRaidInfo.cycleDungeonId;
            
            DungeonManager.instance.SetCurrentDungeon(dungeonId);
            
            string dtIdStr = DungeonManager.instance.curDungeon.dgId.ToString("X");
            if (DungeonManager.instance.curDungeonId == -1)
            {
                dtIdStr = (-1).ToString();
            }

            WorldBossRaidManager.instance.isPracticeMode = true;
            WorldBossRaidManager.instance.StartWorldBossRaid();
        }

        if (setbossIndex == true)
        {
            setbossIndex = false;
            // Pushes the Inspector's bossIndex into the current raid info once per toggle.
            WorldBossRaidManager.instance.worldBossRaidInfo.SetBossIndex(bossIndex);
        }

        if (showBattleStartAndEndLog == true)
        {
            showBattleStartAndEndLog = false;
            // Clears the battle start-and-end debug log once per toggle.
            DebugUI.battleStartAndEndLog.Reset();
        }
    }
}
