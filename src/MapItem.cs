/// <summary>
/// Represents a pickup on the map that is neither ally nor opponent to anyone and takes its skills
/// from map object data. Use checks who may pick it up, selects the item's skill and queues a use
/// state; when that state exits, OnExitState queues death.
/// </summary>
public class MapItem : Character
{
	public MapObjectData odata { get; set; }
	#region Basic function
	public MapItem()
	{	
	}
	
	public override bool IsAlly(Character rhs)
	{
		return false;
	}
	
	public override bool IsOpponent(Character rhs)
	{
		return false;
	}
	
	public void Init(MapObjectData odata)
	{
		base.Init(null);		
		this.odata = odata;
		stats = new StatContainer(this);
		
		data = new MapObjectDataContainer(this, odata);
		assets = new MapItemAsset(this);
		ai = new MapItemAI(this);
		for (int i=0; i<5; ++i)
			skills.AddSkill(data.skillId(i));
	}
	
	protected override void Awake()
	{
		characterType = CharacterType.MapItem;
	}
	
	protected override void OnDestroy()
	{
		base.OnDestroy();
	}	
	
	public override void StartGame()
	{
		base.StartGame();

	}
	
	public override void StartAction()
	{
		base.StartAction();
	}
	
	public override void EndAction()
	{
		base.EndAction();
	}

	public bool Use(Character user)
	{
		// A monster may use the item only when the acquire type is byMonster; any other character
		// type passes this check.
		ItemAquireType itemAcuqireType = (ItemAquireType)odata.getitem;

		if (user.characterType == CharacterType.Monster && itemAcuqireType != ItemAquireType.byMonster)
			return false;
		
		skills.SelectSkillWithId(data.skillId(1));
		states.PushToBack<UseItemState>(OnExitState, user.assets.tile);
		
		return true;
	}
	
	public override void OnExitState(GameState exitedState)
	{
		// Queuing DeathState right after the use state ends is what removes the item; other exited
		// states go to the base handling.
		if(exitedState is UseItemState)
		{
			states.PushToBack<DeathState>();
		}
		else
		{
			base.OnExitState(exitedState);
		}
	}
	
	protected override void DyingEffect()
	{
		base.DyingEffect();
	}
	
	protected override void DeadEffect()
	{
		base.DeadEffect();
	}
	
	protected override void RemoveAllEvents()
	{
		base.RemoveAllEvents();
	}
	#endregion
	
}
