/// <summary>
/// Builds a lord-controlled player from gender data and leaves its turn, action and death hooks
/// empty, passing only event removal on to the base class.
/// </summary>
public class LordPlayer : Player
{		
	#region Basic function
	public LordPlayer()
	{	
	}
	
	public void Init(LordGenderData chardata)
	{
		// These components are created before the loop because the loop reads skill ids from data
		// and registers them on skills, so both must already be assigned.
		states = new GameStateMachine(this);
		skills = new SkillContainer(this);
		effects = new StatusEffectContainer(this);
		stats = new StatContainer(this);	
		data = new LordPlayerDataContainer(this, chardata);
		assets = new CharacterAsset(this);
		ai = new DefaultAI(this);
		
		for (int i=0; i < 5; ++i)
		{
			skills.AddSkill(data.skillId(i));
		}
	}
	
	public override void StartGame()
	{
	}
	
	public override void StartTurn()
	{	
	}
	
	// Update is called once per frame
	private void Update ()
	{
	}
	
	public override void EndTurn()
	{
	}
	#endregion
	
	#region Menu state function
	/// <summary>
	/// 행동게이지가 차서 행동 메뉴가 열림.
	/// </summary>
	public override void StartAction()
	{
	}

	public override void EndAction()
	{
	}
	#endregion
	
	#region Dead function
	public override void CallDeadHandler()
	{
	}
	
	protected override void RemoveAllEvents()
	{
		base.RemoveAllEvents();
	}
	#endregion
}
