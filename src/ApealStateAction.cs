/*
 * Waits for the base delay, then on completion runs the stage's scenario mission, plays the winner
 * pose for the player camp and sets turn control to UndoForEndEvent.
 */
using UnityEngine;

public class ApealStateAction : EventAction
{
 

    public override void Setup()
    {
        base.Setup();
    }

    protected override void UpdateAction()
    {
        currentAccumTime += Time.deltaTime;
    }

    protected override bool IsCompletable()
    {   
        if (currentAccumTime < delay) return false;        
        return true;
    }

    protected override void DoComplete()
    {
        GameStage.instance.ScenarioMission();
        GameStage.instance.WinnerActionPose(GameStage.instance.playerCamp);
        GameStage.instance.turnController.SetTurnControl(TurnControlState.UndoForEndEvent);
    }

    public override void OnSkipEventScript()
    {
        excutionMode = ExcutionMode.Completion;
        UtilFunc.Destroy(this);
    }


    public override string ExtractionSetupDataToStr()
    {
        string setupData = base.ExtractionSetupDataToStr();
        return setupData;
    }

    /// <summary>
    /// Adds no fields of its own, so it returns the base index unchanged.
    /// </summary>
    public override int SelfSetupData(params string[] datas)
    {
        int curStrIndex = base.SelfSetupData(datas);
        return curStrIndex;
    }
}
