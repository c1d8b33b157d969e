/*
 * Watches a rectangle of map tiles and becomes triggerable once both camps have had units inside
 * it together and then one camp has none left there. SelfCreateTrigger reads the setup fields from
 * a string array, and ExtractionSetupDataToStr writes them back in the same order. The optional
 * objectParam selects a game object. Its destroy and die handlers are detached when the script
 * destroys itself. The isWaitEvent flag makes those handlers switch the turn controller to the
 * event-wait state.
 */
using UnityEngine;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

public class AnnihilationTrigger : EventTrigger
{
    [SerializeField]
    ObjectParam objectParam;

    [SerializeField]
    CreationType creationType;

    /// <summary>
    /// Inclusive tile bounds checked in IsTriggerable: Left and Right limit a unit's indexZ, and
    /// Top and Bottom limit its indexX.
    /// </summary>
    [SerializeField]
    int Left;
    [SerializeField]
    int Right;
    [SerializeField]
    int Top;
    [SerializeField]
    int Bottom;

    [SerializeField]
    bool isWaitEvent;
    bool isDestroyed;

    /// <summary>
    /// The setter passes every value through UtilFunc.MinMax with bounds 0 and 1, so the count
    /// parsed in SelfCreateTrigger goes through it as well.
    /// </summary>
    public override int count
    {
        get { return base.count; }
        set { base.count = UtilFunc.MinMax<int>(0, value, 1); }
    }

    bool isAttachedNotifier = false;
    /// <summary>
    /// Set on the first check that finds both camps inside the area; from then on IsTriggerable
    /// looks for a camp with no units there instead.
    /// </summary>
    private bool IsInitialized = false;

    public override void Awake()
    {
        base.Awake();

        if (objectParam == null)
            return;

        IsInitialized = false;

    }

    /// <summary>
    /// Detaches the handlers from the selected object before objectParam and the base class clean
    /// up; a dropped-out character keeps its die handler and leaves isDestroyed and isWaitEvent
    /// unchanged.
    /// </summary>
    public override void SelfDestroyScript()
    {
        if (objectParam != null)
        {
            if (objectParam.selectedObject != null)
            {
                var notifer = objectParam.selectedObject.GetComponent<DestroyEventNotifier>();

                if (notifer != null)
                    notifer.OnDestroyEvent -= OnDestroyObject;

                var chr = objectParam.selectedObject.GetComponent<Character>();

                if (chr != null && !chr.DropOut)
                {
                    chr.OnDieEvent -= OnDieEvent;
                    isDestroyed = true;
                    isWaitEvent = false;
                }
            }

            objectParam.SelfDestroyScript();
        }

        base.SelfDestroyScript();
    }

    protected override void UpdateTrigger()
    {
        base.UpdateTrigger();

        if (isAttachedNotifier)
            return;
    }

    protected override bool IsTriggerable()
    {
        if (!base.IsTriggerable())
            return false;

        // With no GameStage instance the trigger never fires.
        if (GameStage.instance != null)
        {
            // Example with Left 2, Right 5, Top 0, Bottom 3: a unit whose original tile has indexZ
            // 4 and indexX 1 is counted, one with indexZ 6 is not.
            int counter = 0;
            List<Character> unitList = null;

            unitList = GameStage.instance.GetPlayerCampMembers();

            // Before initialization an empty camp list keeps the trigger off.
            if (unitList.Count == 0 && !IsInitialized)
                return false;

            foreach (var unit in unitList)
            {
                if (unit.orgPositionTile != null)
                    if (unit.orgPositionTile.indexZ >= Left && unit.orgPositionTile.indexZ <= Right
                    && unit.orgPositionTile.indexX >= Top && unit.orgPositionTile.indexX <= Bottom)
                    {
                        counter++;
                    }
            }

            int monsterCount = 0;

            unitList = GameStage.instance.GetOpponentCampMembers();

            if (unitList.Count == 0 && !IsInitialized)
                return false;

            foreach (var unit in unitList)
            {
                if (unit.orgPositionTile != null)
                    if (unit.orgPositionTile.indexZ >= Left && unit.orgPositionTile.indexZ <= Right
                    && unit.orgPositionTile.indexX >= Top && unit.orgPositionTile.indexX <= Bottom)
                    {
                        monsterCount++;
                    }
            }

            // The first check that finds both counts above zero only sets IsInitialized and
            // returns false; a later check returns true once either count is zero, for example
            // monsters going from 3 to 0.
            if (IsInitialized)
            {
                if (counter == 0 || monsterCount == 0)
                    return true;
            }
            else
            {
                if (counter != 0 && monsterCount != 0)
                    IsInitialized = true;
            }
        }

        return false;
    }

    protected override void DoTrigger()
    {
        base.DoTrigger();
    }

    void OnDestroyObject(DestroyEventNotifier notifier)
    {
        // The handler removes itself before marking the object destroyed; the turn controller is
        // switched only when isWaitEvent is set.
        notifier.OnDestroyEvent -= OnDestroyObject;
        isDestroyed = true;

        if (GameStage.instance == null)
            return;

        if (isWaitEvent)
            GameStage.instance.turnController.SetTurnControl(TurnControlState.WaitMemberEndTurnForEvent);
    }

    void OnDieEvent(Character notifier)
    {
        // Same steps as OnDestroyObject, taken when the selected character dies.
        notifier.OnDieEvent -= OnDieEvent;
        isDestroyed = true;

        if (GameStage.instance == null)
            return;

        if (isWaitEvent)
            GameStage.instance.turnController.SetTurnControl(TurnControlState.WaitMemberEndTurnForEvent);
    }

    public override int SelfCreateTrigger(string[] strdata)
    {
        int count = base.SelfCreateTrigger(strdata);

        // The local count holds the read index, while this.count is the property; the fields
        // follow the base class's data in the order ExtractionSetupDataToStr writes them.
        this.count = GameEventParser.GetStrTypeInt(strdata, count++);

        creationType = GameEventParser.GetCreationTypeStr(GameEventParser.GetStrDataCheck(strdata, count++));

        Left = GameEventParser.GetStrTypeInt(strdata, count++);
        Right = GameEventParser.GetStrTypeInt(strdata, count++);
        Top = GameEventParser.GetStrTypeInt(strdata, count++);
        Bottom = GameEventParser.GetStrTypeInt(strdata, count++);
        isWaitEvent = GameEventParser.GetStrTypeBool(strdata, count++, false);

        GameEventParser.CreateParamData(strdata, base.gameObject, ref count, ref objectParam);

        // Returns 0, not the advanced read index.
        return 0;
    }

    public override string ExtractionSetupDataToStr()
    {
        // Starts with the type name, then count, creationType, the four bounds, isWaitEvent and
        // the object parameter, matching SelfCreateTrigger's read order.
        string returnValue = GameEventParser.StrdataSpliter(GetType().Name);

        returnValue += GameEventParser.StrdataSpliter(count.ToString());
        returnValue += GameEventParser.StrdataSpliter(creationType.ToString());

        returnValue += GameEventParser.StrdataSpliter(Left.ToString());
        returnValue += GameEventParser.StrdataSpliter(Right.ToString());
        returnValue += GameEventParser.StrdataSpliter(Top.ToString());
        returnValue += GameEventParser.StrdataSpliter(Bottom.ToString());

        returnValue += GameEventParser.StrdataSpliter(isWaitEvent.ToString());

        returnValue += GameEventParser.StrDataObjectPram(objectParam);

        return returnValue;
    }
}
