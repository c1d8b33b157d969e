/*
 * Tracks spawned characters whose tags are listed in destroyObjectTags and fires shortly after
 * each of them dies. Enabling hooks the stage's spawn registration, and each matching, not yet
 * tracked character gets a die handler and a DestroyTagObject entry. A death marks the entry,
 * tells BattleManager to destroy the target, and starts a 0.3-second delay after which
 * IsTriggerable fires. Once destroyCount reaches tagCount, DoTrigger completes the trigger.
 */
using System.Collections.Generic;
using UnityEngine;

#region EnumStruce
/// <summary>
/// One tracked character: its tag name, the character itself, and whether it has died.
/// </summary>
public class DestroyTagObject
{
    public bool IsDead;
    public Character tagCharacter;
    public string targetTag;
}
#endregion


public class DestroyEqualObjectTrigger : EventTrigger
{
    #region ParmMumberData

    [SerializeField]
    private bool isWaitEvent = false;

    [SerializeField]
    private string[] destroyObjectTags = new string[0];
    /// <summary>
    /// Holds at most one entry per tag name; UnRegisterAllEvent sets it to null.
    /// </summary>
    private List<DestroyTagObject> destoryObjectList = new List<DestroyTagObject>();

	[SerializeField]
	private int tagCount = 0;

    private bool isRegisterEvent = false;
    private bool isTrigerStart = false;
    private int destroyCount = 0;
    private float fdelayTime = 0;
    #endregion
    #region UnityCallBack

    public override void Awake()
    {
        base.Awake();
    }

	protected override void OnEnable()
	{
        InitRegisterEvent();
		base.OnEnable();
	}

    protected override void OnDisable()
    {
        base.OnDisable();
    }

    protected override void OnDestroy()
    {

        base.OnDestroy();

        UnRegisterAllEvent();
    }

    // FOR CHILD DATA FUNCTIONS WITH EVENT TRIGGER
    protected override void UpdateTrigger()
    {
        base.UpdateTrigger();
    }

    protected override bool IsTriggerable()
    {
        // The delay started by a death runs on frame time and fires once it reaches 0.3 seconds,
        // ahead of and regardless of the base count check; without a pending death, both paths
        // return false.
        if (isTrigerStart)
        {
            fdelayTime += Time.deltaTime;

            if (fdelayTime >= 0.3f )
            {
                isTrigerStart = false;
                fdelayTime = 0;
                return true;
            }
        }

        if (!base.IsTriggerable())
            return false;


        return false;
    }

    protected override void DoTrigger()
    {
        base.DoTrigger();
        // Example with tagCount 2: the first death leaves destroyCount at 1 and the trigger stays
        // open; the second makes it 2, so count becomes 0 and the trigger is complete.
        if (destroyCount >= tagCount)
        {
            count = 0;
        }
    }

    public override void SelfDestroyScript()
	{
        UnRegisterAllEvent();
		base.SelfDestroyScript();
	}
    #endregion

    private void InitRegisterEvent()
	{
		if(isRegisterEvent)
			return;

		if(GameStage.instance == null)
			return;

		// Registration is retried on each enable until GameStage.instance exists, and then happens
		// only once.
		count = -1;
        isRegisterEvent = true;

		if (GameStage.instance != null)
        {
            GameStage.instance.OnRegisterSpawnMemberEvent -= OnRegister;
            GameStage.instance.OnRegisterSpawnMemberEvent += OnRegister;
        }
    }

    private void UnRegisterAllEvent()
     {
        // The null check lets this run a second time, from SelfDestroyScript and then OnDestroy,
        // after the first call has nulled the list.
        if (destoryObjectList != null)
        {
            foreach( DestroyTagObject tempObjectTag in destoryObjectList)
            {
                if (tempObjectTag == null)
                    continue;

                if (tempObjectTag.tagCharacter != null)
                {
                    tempObjectTag.tagCharacter.OnDieEvent -= OnObjectDying;
                }
            }
            destoryObjectList.Clear();
            destoryObjectList = null;
        }

		if(GameStage.instance != null)
			GameStage.instance.OnRegisterSpawnMemberEvent -= OnRegister;
    }


    private void OnRegister(StageObjectType stageObjectType, Character chr)
    {
        if (!IsCompareEqualTagObjectInList(chr.gametag))
            return;

        // A tag that is already tracked is skipped, so a second spawn with the same tag name is
        // not watched.
        if (IsCompareEqualAlreadyRegister(chr.gametag))
            return;
        
        chr.OnDieEvent -= OnObjectDying;
        chr.OnDieEvent += OnObjectDying;

        DestroyTagObject tempObjectTag = new DestroyTagObject();
        tempObjectTag.tagCharacter = chr;
        tempObjectTag.IsDead = false;
        tempObjectTag.targetTag = chr.gametag.tagName;

        destoryObjectList.Add(tempObjectTag);
    }

    private void OnObjectDying(Character diedCharacter)
    {
        diedCharacter.OnDieEvent -= OnObjectDying;

        // Only the first entry with the dead character's tag is marked, counted and destroyed.
        for (int index = 0; index< destoryObjectList.Count; index++)
        {
            if (!diedCharacter.gametag.IsEqualTagName(destoryObjectList[index].targetTag))
                continue;

            destoryObjectList[index].IsDead = true;
            isTrigerStart = true;
            destroyCount++;
            BattleManager.instance.DestroyTarget(destoryObjectList[index].targetTag);
            break;
        }

        // A matched death holds the turn only with isWaitEvent. When no death is pending (this one
        // matched no entry and no earlier one awaits firing), UndoMemberEndTurnForEvent is
        // requested instead.
        if (isTrigerStart && isWaitEvent)
        {
            GameStage.instance.turnController.SetTurnControl(TurnControlState.WaitMemberEndTurnForEvent);
        }
        else if (!isTrigerStart)
        {
            GameStage.instance.turnController.SetTurnControl(TurnControlState.UndoMemberEndTurnForEvent);
        }
    }

    private bool IsCompareEqualTagObjectInList(GameTag gameTag)
    {
        for(int i = 0; i < destroyObjectTags.Length ; i++)
        {
            if (!gameTag.IsEqualTagName(destroyObjectTags[i]))
                continue;

            return true;
        }
        return false;
    }

	private bool IsCompareEqualAlreadyRegister(GameTag gameTag)
	{
		for(int i = 0; i < destoryObjectList.Count ; i++)
		{
			if(!gameTag.IsEqualTagName(destoryObjectList[i].targetTag))
				continue;

			return true;
		}
		return false;
	}

	public bool IsCompareTargetTagWithAction(string tagetTag)
	{
		// The argument is upper-cased and compared exactly with the stored tag names. Only the
		// first entry with that name is checked: a dead one is removed and true is returned, so
		// each death is acknowledged once; a living one gives false.
		tagetTag = tagetTag.ToUpper();

		for(int i = 0; i < destoryObjectList.Count ; i++)
		{
			if(!string.Equals(tagetTag, destoryObjectList[i].targetTag))
				continue;

			if(destoryObjectList[i].IsDead)
			{
				destoryObjectList.RemoveAt(i);
				return true;			  
			}
			return false;
		}

		return false;
	}

	public override int SelfCreateTrigger(string[] strdata)
	{
		int currentIndex = base.SelfCreateTrigger(strdata);
		count = GameEventParser.GetStrTypeInt(strdata, currentIndex++);
		isWaitEvent = GameEventParser.GetStrTypeBool(strdata, currentIndex++, false);

		tagCount = GameEventParser.GetStrTypeInt(strdata, currentIndex++);

		// Sized by tagCount, which must equal the number of tag values that follow.
		destroyObjectTags = new string[tagCount];

        for (int index = 0 ; index < destroyObjectTags.Length ; index++)
		{
			destroyObjectTags[index] = GameEventParser.GetStrDataCheck(strdata,currentIndex++);
		}

		return 0;
	}

    public override string ExtractionSetupDataToStr()
    {
        // Writes the type name, count, isWaitEvent and tagCount, then each tag, in the order
        // SelfCreateTrigger reads them.
        string dataString = GameEventParser.StrdataSpliter(this.GetType().Name);

        dataString += GameEventParser.StrdataSpliter(count.ToString());
        dataString += GameEventParser.StrdataSpliter(isWaitEvent.ToString());
        dataString += GameEventParser.StrdataSpliter(tagCount.ToString());

        for (int index = 0 ;index < destroyObjectTags.Length ; index++)
        {
			dataString += GameEventParser.StrdataSpliter(destroyObjectTags[index]);
        }

        return dataString;
    }

}
