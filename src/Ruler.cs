/// <summary>
/// A turn-taking Character with empty data and assets that always reports its turn as started. Each
/// turn it queues StartActionState, and its RulerAI runs the default AI step and then executes
/// DeathState on itself.
/// </summary>
public class Ruler : Character
{
    public override bool IsStartTurn()
    {
        return true;
    }

    public override void Init(CreatureData chardata)
    {
        base.Init(chardata);
        stats = new StatContainer(this);
        data = new EmptyDataContainer();
        assets = new EmptyCharacterAsset();
        ai = new RulerAI(this);
    }

    protected override void Awake()
    {
        characterType = CharacterType.Ruler;
    }

    public override void StartAction()
    {
        base.StartAction();
    }

    public override void StartTurn()
    {
        base.StartTurn();
        states.PushToBack<StartActionState>();
    }

    /// <summary>
    /// Starting this unit's turn only calls stats.StartCharacterTurn.
    /// </summary>
    public override void SetStartTurnCharacter()
    {
        stats.StartCharacterTurn();
    }

    protected override void RemoveAllEvents()
    {
        base.RemoveAllEvents();
    }
}
public class RulerAI : DefaultAI
{
    public RulerAI (Character owner) : base (owner)
    {
    }

    /// <summary>
    /// The default step runs first; DeathState then runs at once on the owner.
    /// </summary>
    public override void Execute ()
    {
        base.Execute ();
        owner.states.ExecuteState<DeathState>();
    }
}
