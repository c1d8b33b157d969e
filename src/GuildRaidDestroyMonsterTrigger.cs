/*
 * Watches stage spawn registration and the guild-raid spawn counter, and reacts when a tagged
 * monster dies. The first enable subscribes to both events and collects the
 * GuildRaidBossSpawningAction components on this GameObject, keyed by objectId. Each registered
 * character whose tag contains destroyObjectTag gets a die handler. When that character dies, the
 * handler passes it to every spawning action, asks the turn controller to wait for the event, and
 * arms a 0.3-second delay after which IsTriggerable returns true once. connectTrigger sums the
 * counts pushed through the spawn event and InitTriggerConnectCount resets it.
 */
using System.Collections.Generic;
using UnityEngine;

public class GuildRaidDestroyMonsterTrigger : EventTrigger {

    bool isRegisterEvent = false;
    bool isTrigerStart = false;
    float fdelayTime = 0f;

    [SerializeField]
    string destroyObjectTag = string.Empty;

    public int connectTrigger { get; private set; }

    Dictionary<int, GuildRaidBossSpawningAction> spawnActDic = new Dictionary<int, GuildRaidBossSpawningAction>( );

    public override void Awake( ) {
        base.Awake( );
    }

    protected override void OnEnable( ) {
        InitRegisterEvent( );
        base.OnEnable( );
    }

    protected override void OnDisable( ) {
        base.OnDisable( );
    }

    protected override void OnDestroy( ) {
        UnRegisterAllEvent( );
        base.OnDestroy( );
    }

    protected override void UpdateTrigger( ) {
        base.UpdateTrigger( );
    }

    protected override bool IsTriggerable( ) {

        if (base.IsTriggerable( ) == false) {
            return false;
        }

        // After a death sets the flag, frame deltas add up until 0.3 s has passed, which is
        // roughly 18 frames at 60 fps. Time only accumulates while the base allows triggering. The
        // flag and timer then reset, so one death gives one true.
        if (isTrigerStart == true) {
            fdelayTime += Time.deltaTime;
            if (fdelayTime >= 0.3f) {
                isTrigerStart = false;
                fdelayTime = 0f;
                return true;
            }
        }

        return false;
    }

    protected override void DoTrigger( ) {

        base.DoTrigger( );
    }

    public override void SelfDestroyScript( ) {
        UnRegisterAllEvent( );
        base.SelfDestroyScript( );
    }

    public void InitTriggerConnectCount( ) {
        connectTrigger = 0;
    }

    void InitRegisterEvent( ) {
        // isRegisterEvent is never cleared, so subscription and the component scan happen on the
        // first enable only; later disable/enable cycles keep that state.
        if (isRegisterEvent) {
            return;
        }

        count = -1;

        isRegisterEvent = true;
        spawnActDic.Clear( );
        connectTrigger = 0;

        // Removing before adding leaves exactly one subscription even if this block runs again.
        EventGenerator.instance.OnUpdateGuildRaidSpawnEvent -= OnAddCount;
        EventGenerator.instance.OnUpdateGuildRaidSpawnEvent += OnAddCount;
        GameStage.instance.OnRegisterSpawnMemberEvent -= OnRegister;
        GameStage.instance.OnRegisterSpawnMemberEvent += OnRegister;


        GuildRaidBossSpawningAction[] SATArray = gameObject.GetComponents<GuildRaidBossSpawningAction>( );
        if (SATArray != null) {
            foreach (GuildRaidBossSpawningAction spawnAct in SATArray) {
                // Dictionary.Add throws on a duplicate key, so every spawning action on this
                // GameObject needs a distinct objectId.
                spawnActDic.Add(spawnAct.objectId, spawnAct);
            }
        }
    }

    void UnRegisterAllEvent( ) {
        if (GameStage.instance != null) {
            GameStage.instance.OnRegisterSpawnMemberEvent -= OnRegister;
        }
    }

    void OnRegister(StageObjectType stageObjectType, Character chr) {
        // Only characters whose tag contains the configured name are watched; removing before
        // adding keeps a character that registers twice from getting two handlers.
        if (IsCompareTag(chr.gametag) == false) {
            return;
        }

        chr.OnDieEvent -= OnObjectDying;
        chr.OnDieEvent += OnObjectDying;
    }

    bool IsCompareTag(GameTag gameTag) {
        if (gameTag.IsContainName(destroyObjectTag) == true) {
            return true;
        }

        return false;
    }

    void OnObjectDying(Character dyingCharacter) {
        isTrigerStart = true;

        // Detaching here means each character's death is handled once.
        dyingCharacter.OnDieEvent -= OnObjectDying;

        foreach (KeyValuePair<int, GuildRaidBossSpawningAction> pair in spawnActDic) {
            pair.Value.SetDyingPoint(dyingCharacter);
        }

        GameStage.instance.turnController.SetTurnControl(TurnControlState.WaitMemberEndTurnForEvent);
    }

    void OnAddCount(int addCount) {
        // addCount is added as given, so a negative value lowers the total.
        connectTrigger += addCount;
    }

    public override int SelfCreateTrigger(string[] strdata) {
        int strLength = base.SelfCreateTrigger(strdata);

        {
            // Reads count and then destroyObjectTag from the slots after those the base consumed,
            // in the order ExtractionSetupDataToStr writes them after the type name.
            count = GameEventParser.GetStrTypeInt(strdata,  strLength++);
            destroyObjectTag = GameEventParser.GetStrDataCheck(strdata, strLength++);
        }

        return 0;
    }

    public override string ExtractionSetupDataToStr( ) {
        // Starting from null works because C# string concatenation treats null as empty.
        string strData = null;
        {
            strData += GameEventParser.StrdataSpliter(GetType( ).Name);

            strData += GameEventParser.StrdataSpliter(count.ToString( ));
            strData += GameEventParser.StrdataSpliter(destroyObjectTag);
        }

        return strData;
    }
}
