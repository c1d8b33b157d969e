/*
 * Waits delay seconds, then finishes on the next screen touch, left mouse click or back-button
 * flag. UpdateAction only advances the timer and sets IsExecute; the input itself is sampled
 * inside IsCompletable.
 */
using System;
using UnityEngine;

public class UITutoGUIPushToSkipAction : EventAction
{
   
    private bool IsExecute;

    private bool isBackButton;

    public UITutoGUIPushToSkipAction() { }

    // Set up
    public override void Setup()
    {
        base.Setup();

        currentAccumTime = 0;
     
        IsExecute = false;
        isBackButton = false;
    }

    // Action
    protected override void UpdateAction()
    {
        currentAccumTime += Time.deltaTime;

        if (currentAccumTime >= delay && !IsExecute)
        {
            IsExecute = true;
        }
           
		if (currentAccumTime >= delay)
            currentAccumTime = delay + 1;

    }

    // Check complete
    protected override bool IsCompletable()
    {
        if (IsExecute)
        {
            // touchCount counts every finger on screen, including one held since before the delay
            // ended, while GetMouseButtonDown is true only on the frame the button goes down.
            if(Input.touchCount >0 || Input.GetMouseButtonDown(0))
                return true;

            if (isBackButton)
                return true;
        }

        return false;
    }

    /// <summary>
    /// Sets the flag that IsCompletable also accepts once the delay has passed.
    /// </summary>
    private void OnBackButton(GameObject go)
    {
        isBackButton = true;
    }

    // Complete
    protected override void DoComplete()
    {
    }

    // Skip
    public override void OnSkipEventScript()
    {
        excutionMode = ExcutionMode.Completion;

        UtilFunc.Destroy(this);
    }

    // ----- Editer

    // Extraction data
    public override string ExtractionSetupDataToStr()
    {
        string str = base.ExtractionSetupDataToStr();

        return str;
    }

    public override int SelfSetupData(params string[] datas)
    {
        int i = base.SelfSetupData(datas);
        return 0;
    }
}
