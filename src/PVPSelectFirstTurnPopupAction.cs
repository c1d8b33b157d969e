/*
 * Opens the PVP first-turn selection popup as an event step and keeps the event waiting until the
 * popup reports isAllCompleted, then closes and destroys the window. The window is created through
 * EventGenerator and fetched from GUIManager. It is then reparented under the UI camera's first
 * child, with position and scale reset, before InitData runs.
 */
using UnityEngine;

public class PVPSelectFirstTurnPopupAction : EventAction 
{
    private PVPSelectFirstTurnPopup pvpSelectFirstTurnPopup = null;
    public PVPSelectFirstTurnPopupAction() : base()
    {
    }

    public override void ExecuteAction()
    {
        base.ExecuteAction();
        EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.PVPSelectFirstTurn);
        pvpSelectFirstTurnPopup = GUIManager.instance.GetWindow(WindowType.PVPSelectFirstTurn) as PVPSelectFirstTurnPopup;
        pvpSelectFirstTurnPopup.OpenWindow();
        Transform pT = pvpSelectFirstTurnPopup.gameObject.transform;
        pT.parent = GUIManager.uiCamera.transform.GetChild(0).transform;
        pT.localPosition = Vector3.zero;
        pT.localScale = Vector3.one;
        pvpSelectFirstTurnPopup.InitData();
    }

    protected override void UpdateAction()
    {
    }

    protected override bool IsCompletable()
    {
        // With no popup, the step never holds the event back.
        if (pvpSelectFirstTurnPopup == null)
            return true;

        if (pvpSelectFirstTurnPopup.isAllCompleted)
            return true;

        return false;
    }

    protected override void DoComplete()
    {
        if (pvpSelectFirstTurnPopup == null)
            return;

        pvpSelectFirstTurnPopup.CloseWindow();
        EventGenerator.instance.UpdateGUI(GUIEventType.Destory, WindowType.PVPSelectFirstTurn);
    }

    public override void OnSkipEventScript()
    {
        // Skipping closes and destroys the popup exactly as normal completion does.
        DoComplete();
    }
}
