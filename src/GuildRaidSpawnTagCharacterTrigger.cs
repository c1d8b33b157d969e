/*
 * Watches stage spawn registration for characters whose tag equals spwnObjectTag exactly. On each
 * match it passes 1 to EventGenerator.UpdateGuildRaidSpawnEvent and arms a 0.3-second delay, after
 * which IsTriggerable returns true once. The first enable subscribes, and destroy or
 * SelfDestroyScript unsubscribes.
 */
using UnityEngine;

public class GuildRaidSpawnTagCharacterTrigger : EventTrigger {

    bool isRegisterEvent = false;
    bool isTrigerStart = false;
    float fdelayTime = 0f;

    [SerializeField]
    string spwnObjectTag = string.Empty;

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

        // Two matches within the same 0.3 s only set the flag again, so they still give a single
        // true; the timer advances only while the base allows triggering.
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

    void InitRegisterEvent( ) {
        // Registration runs on the first enable only, because the flag is never cleared.
        if (isRegisterEvent) {
            return;
        }

        count = -1;

        isRegisterEvent = true;

        GameStage.instance.OnRegisterSpawnMemberEvent -= OnExecuteEvent;
        GameStage.instance.OnRegisterSpawnMemberEvent += OnExecuteEvent;
    }

    void UnRegisterAllEvent( ) {
        if (GameStage.instance != null) {
            GameStage.instance.OnRegisterSpawnMemberEvent -= OnExecuteEvent;
        }
    }

    void OnExecuteEvent(StageObjectType stageObjectType, Character chr) {
        // Exact tag equality is used here, not a contains test; each match reports a spawn count
        // of 1.
        if (chr.gametag.IsEqualTagName(spwnObjectTag) == true) {
            isTrigerStart = true;
            EventGenerator.instance.UpdateGuildRaidSpawnEvent(1);
        }
    }

    public override int SelfCreateTrigger(string[] strdata) {
        int strLength = base.SelfCreateTrigger(strdata);

        {
            // Reads count and then spwnObjectTag, in the order ExtractionSetupDataToStr writes
            // them after the type name.
            count = GameEventParser.GetStrTypeInt(strdata,  strLength++);
            spwnObjectTag = GameEventParser.GetStrDataCheck(strdata, strLength++);
        }

        return 0;
    }

    public override string ExtractionSetupDataToStr( ) {
        string strData = null;
        {
            strData += GameEventParser.StrdataSpliter(GetType( ).Name);
            strData += GameEventParser.StrdataSpliter(count.ToString( ));
            strData += GameEventParser.StrdataSpliter(spwnObjectTag);
        }

        return strData;
    }
}
