/// <summary>
/// Models a map object whose targeting, turn behaviour and despawn come from its map object data.
/// Init copies the attacked-type and turn-skip flags, builds the data container and a MapObjectAI,
/// and, for the lord object, attaches a defence effect and listens for lord events until OnDestroy
/// unsubscribes. Each turn, StartTurn returns early under a controller event, skips the turn unless
/// the AI reports a skill is ready, and otherwise queues an action. On death, DeadEffect picks a
/// sound and an effect before hiding the object.
/// </summary>
public class MapObject : Character
{
	#region Basic function
    /// <summary>
    /// Set to false by Init and to true only by InitActionEvent(true); while true, StartTurn
    /// returns before any AI check.
    /// </summary>
    public bool isContollerEvent;

    private MapObjectAI mapObjAi;
	
	/// <summary>
	/// Only the lord object gets this effect; it stays null otherwise, which is why DyingEffect
	/// checks it.
	/// </summary>
	private UnityEngine.GameObject attachedEffect;

	public MapObjectPropertyType _MapObjAttackedType;
	
	public MapObject()
	{
	}
	
	public bool isNotControllObject { get; private set; }	
	#region MapObject Datas
	/// <summary>
	/// Gets the odata.
	/// 굳이 Assigner로 값을 넘겨줘야 하는 데이터는 Mapobject에서 갖고 있고 아니면 추가/갱신없이 odata를 갱신 없이 읽어와서 사용.
	/// </summary>
	/// <value>
	/// The odata.
	/// </value>
	public MapObjectData odata { get; private set; }	
	
	public bool IsActCameraMove
	{
		get
		{
			// Zero in actioncameraskip enables the action camera; any other value disables it.
			return odata.actioncameraskip == 0 ? true : false;
		}
	}
	#endregion Mapobject Attribute

	public override bool IsAlly(Character rhs)
	{
		return false;
	}

	/// <summary>
	/// A player is an opponent when the attacked type is Player or OnlyObject, a monster when it is
	/// Monster or All; any other character or type is not.
	/// </summary>
	public override bool IsOpponent(Character rhs)
	{
		if (rhs is Player && (MapObjAttackedType == MapObjectPropertyType.Player || MapObjAttackedType == MapObjectPropertyType.OnlyObject))
			return true;

		else if (rhs is Monster && (MapObjAttackedType == MapObjectPropertyType.Monster || MapObjAttackedType == MapObjectPropertyType.All))
			return true;
		return false;
	}

	/// <summary>
	/// Decides by camp: NoneTarget never, OnlyObject for every camp, Player only for the Player
	/// camp, Monster only for Opponent0; e.g. Monster with the Player camp returns false.
	/// </summary>
	public bool IsEnableEffectable(GameCampType campType)
	{

		if (MapObjAttackedType == MapObjectPropertyType.NoneTarget)
			return false;

		if (MapObjAttackedType == MapObjectPropertyType.OnlyObject)
			return true;

		if (MapObjAttackedType == MapObjectPropertyType.Player && campType == GameCampType.Player )
			return true;
		
		if (MapObjAttackedType == MapObjectPropertyType.Monster && campType == GameCampType.Opponent0)
			return true;

		return false;
	}
	
	public override bool IsLordMapObject()
	{
		if (odata.objectId == 655465)
			return true;
		return false;
	}
	
	public override bool IsMapObject()
	{
		return true;
	}
	public void Init(MapObjectData odata)
	{
		base.Init(null);
		this.odata = odata;
		stats = new StatContainer(this);
		
		data = new MapObjectDataContainer(this, odata);
		assets = new MapObjectAsset(this);
		ai = mapObjAi = new MapObjectAI(this);

		isContollerEvent = false;
		// A turnskip of 1 marks the object as not controlled; InitActionEvent and StartTurn can
		// only set this to true, so Init is the one place it can become false.
		isNotControllObject = odata.turnskip == 1 ? true : false;
		
		for(int i=0; i<5; ++i)
			skills.AddSkill(data.skillId(i));

        _MapObjAttackedType = (MapObjectPropertyType)odata.attacked;

		// Only the lord object subscribes, while OnDestroy removes the handler for every map
		// object; removing a handler that was never added leaves the event unchanged.
		if (IsLordMapObject())
		{
			attachedEffect = EffectManager.PlayEffect("ETC_Lord_Defence_01", gameObject, false, false);
			EventGenerator.instance.OnLordEvent += OnLordEvent;
		}
	}
	
	public void InitActionEvent(bool controllEvent)
	{
		if (!controllEvent)
			return;
		
		isContollerEvent = true;
		isNotControllObject = true;
	}
	
	protected override void Awake()
	{
		characterType = CharacterType.MapObject;
	}

	protected override void OnDestroy()
	{
		EventGenerator.instance.OnLordEvent -= OnLordEvent;
		base.OnDestroy();
	}
	
	#endregion
	
	#region Game Life Cycle
	public override void StartGame()
	{
        base.StartGame();
		InitDataStartTurn();
	}

    public override void EndCampTurn()
    {		
        base.EndCampTurn();
    }

	/// <summary>
	/// Starts the turn.
	/// </summary>
	public override void StartTurn()
	{
		InitDataStartTurn();

		isRunningAI = true;

		if (isContollerEvent)
		{
			isNotControllObject = true;
			return;			
		}

		// The turn is skipped unless the AI reports a state skill in use, skill uses remaining and
		// this turn as a skill turn; only when all three hold does an action start and the battle
		// info panel refresh.
		if (!mapObjAi.IsUsingStateSkill || 
			!mapObjAi.IsRemainSkillCount ||
			!mapObjAi.IsOccurSkillTurn)
		{
			SkipTurn(true);
			return;
		}
		states.PushToBack<StartActionState>();
		
		
		GUIManager.instance.uibattleInfo.UpdateBattleInfo(this);
	}
	
	public override void EndTurn()
	{
		base.EndTurn();
	}

    public override void StartAction()
    {
        base.StartAction();
    }

    public override void EndAction()
    {
		 base.EndAction();
    }	
	#endregion
	
	#region Special Functions
	public MapObjectPropertyType MapObjAttackedType { get { return _MapObjAttackedType; } }
	
	public override void SelectSkillWithId(int skillId)
	{
		// Reselecting the current skill while already targeting would clear the marks again, so
		// that case returns early.
		if( skills.IsEqualCurrentSkillWithId(skillId) && currentAction == ActionPhase.TargetOn )
			return;

        currentAction = ActionPhase.TargetOn;
        UnsetGameObjectMarks(true);
        skills.SelectSkillWithId(skillId);
	}
	
	public void SetPortentEffect(PortentEffect getPortentInfo)
	{
		// Init stores a MapObjectAI in ai; the effect is forwarded only when that AI expects a
		// skill on the next turn.
		var mapAI = ai as MapObjectAI;
		if (!mapAI.IsOccurSkillTurnNext)
			return;
		
		mapAI.SetPortentEffect(getPortentInfo);
	}
	#endregion
	
	#region Dead method
	protected override void DyingEffect()
	{
		if (attachedEffect != null)
			attachedEffect.SetActive(false);
		
		base.DyingEffect();
	}
	
	protected override void DeadEffect()
	{
		// toDespawn turns false when a despawn sound plays, and it is passed only to the
		// data-driven effect below.
		bool toDespawn = true;
		if (assets.template != null && !string.IsNullOrEmpty(assets.template.despawnSoundName))
		{
			SoundManager.PlayEffect(SoundDirectoryType.SFXOfCommon, assets.template.despawnSoundName, gameObject);
			toDespawn = false;
		}
		
		// Without a template effect name, endEtcfx picks the effect: -1 means DespawnOpponent and
		// any other value is cast straight to EffectId.
		if (assets.template == null || string.IsNullOrEmpty(assets.template.despawnEffectPrefabName))
		{
			MapObject mapObject = this;
			EffectId effectId = EffectId.None;
			
			int dataEffectId = mapObject.odata.endEtcfx;
			
			if (dataEffectId == -1)
				effectId = EffectId.DespawnOpponent;
			else
				effectId = (EffectId)dataEffectId;
			EffectManager.PlayEffect(effectId, gameObject, true, toDespawn);
		}
        else
		{
            EffectManager.PlayEffect(assets.template.despawnEffectPrefabName, gameObject, false);
		}
		
		gameObject.SetActive(false);
	}
	
	protected override void RemoveAllEvents()
	{
		base.RemoveAllEvents();
	}
	#endregion
	
	private void OnLordEvent(LordEventType lordEventType, int param)
	{
		// StartSkill hides the object and FinishSkill shows it again with a spawn effect; other
		// event types are ignored.
		if (lordEventType == LordEventType.StartSkill)
			gameObject.SetActive(false);
		
		else if (lordEventType == LordEventType.FinishSkill)
		{
			gameObject.SetActive(true);
			EffectManager.PlayEffect(EffectId.SpawnAlly, gameObject, true);
		}
	}
}
