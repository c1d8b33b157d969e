/*
 * Event action that, after its delay, finds a tagged stage object and a named map tile, then
 * starts an event move state on that character. It reports completion only after the move state
 * calls back. Setup and UpdateAction drive the currentAccumTime counter that IsCompletable
 * compares with delay. IsCompletable does the lookup and the launch, guarded by IsActing, and
 * OnMoveComplete sets IsComplete, which the next check returns as true. The setup-data pair writes
 * and reads its fields in one fixed order.
 */
using UnityEngine;

public class CharacterMoveAction : EventAction
{
    [SerializeField]
    private StageObjectType objectType = StageObjectType.Monster;
    [SerializeField]
    private string tagname = null;

    [SerializeField]
    private GameMapTile movetile = null;
    [SerializeField]
    private string movetilename = null;
    [SerializeField]
    private int direction = 0;
    [SerializeField]
    private bool IsMoveCamera = false;
    [SerializeField]
    private float speed = 0.07f;

    /// <summary>
    /// Found by tag when the move launches, not during setup.
    /// </summary>
    private Character movingcharacter = null;
    private bool IsActing = false;
    private bool IsComplete = false;

    public CharacterMoveAction()
    {
    }

    public override void Setup()
    {
        base.Setup();
        currentAccumTime = 0f;
    }

    protected override void UpdateAction()
    {
        currentAccumTime += Time.deltaTime;
    }

    protected override bool IsCompletable()
    {
        // Checked first, so the finished state wins even though IsActing stays true after the move
        // starts.
        if( IsComplete )  { return true; }
        if( currentAccumTime < delay ){ return false; }

        if (IsActing == false)
        {
            movetile = GameStage.currentMap.FindTileWithText(movetilename);
            movingcharacter = EventActionManager.instance.GetStageObjectWithTagname(objectType, tagname);

            // With no match there is no launch and IsActing stays false, so the lookup is retried
            // on each later check until the object exists.
            if (movingcharacter == null) { return false; }

            // With direction 8, Unity's integer Random.Range returns 0 through 6; any other value
            // is cast as is, so 2 becomes DirectionType value 2.
            DirectionType ndirection = (DirectionType)((direction == 8) ? Random.Range(0, 7) : direction);

            movestateinfo moveinfo;
            moveinfo.IsCamera = IsMoveCamera;
            moveinfo.movespeed = speed;

            // If the target tile is the tile the character already stands on, null is passed
            // instead, so the move state gets no destination tile.
            if ((movetile != null) && movetile.IsEqualTile(movingcharacter.assets.tile))
            {
                movetile = null;
            }

            // OnMoveComplete is the state's exit callback and the only place IsComplete is set.
            movingcharacter.states.ExecuteState<EventMoveState>(this.OnMoveComplete, movetile, ndirection, moveinfo);

            IsActing = true;
        }

        // Once the move is launched, completion comes only through IsComplete at the top of this
        // method.
        if (IsActing) { return false; }
        return true;
    }

    protected override void DoComplete()
    {
    }

    #region Object Life

    public override void OnSkipEventScript()
    {
        excutionMode = EventAction.ExcutionMode.Completion;
        UtilFunc.Destroy(this);
    }

    private void OnMoveComplete(GameState exitedState)
    {
        IsComplete = true;
    }

    #endregion

    #region Excution Setup Data Converter

    public override string ExtractionSetupDataToStr()
    {
        // Fields follow the base data in the same order SelfSetupData reads them; changing one
        // order without the other shifts every later field.
        string result = base.ExtractionSetupDataToStr();
        result += GameEventParser.StrdataSpliter(objectType.ToString());
        result += GameEventParser.StrdataSpliter(IsMoveCamera.ToString());
        result += GameEventParser.StrdataSpliter(speed.ToString());
        result += GameEventParser.StrdataSpliter(tagname.ToString());
        result += GameEventParser.StrdataSpliter(direction.ToString());
        result += GameEventParser.StrdataSpliter(movetilename);

        return result;
    }

    public override int SelfSetupData(params string[] datas)
    {
        // Reads start at the index the base returns, right after the base fields.
        int idx = base.SelfSetupData(datas);
        objectType = GameEventParser.GetStageObjectType(GameEventParser.GetStrDataCheck(datas, idx++));
        IsMoveCamera = GameEventParser.GetStrTypeBool(datas, idx++, false);
        speed = GameEventParser.GetStrTypeFloat(datas, idx++);
        tagname = GameEventParser.GetStrDataCheck(datas, idx++);
        direction = GameEventParser.GetStrTypeInt(datas, idx++);
        movetilename = GameEventParser.GetStrDataCheck(datas, idx);

        return 0;
    }

    #endregion
}
