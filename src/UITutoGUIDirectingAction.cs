/*
 * Shows a pointing-hand marker on a specific UI element for a set time during a tutorial. After
 * delay seconds, UpdateAction tries on each call to attach the marker for directEvent, retrying
 * while the target window is not open. Once the marker is attached, IsAtStart starts a second
 * timer that sets IsFinish after directingDelay seconds. IsCompletable reports IsFinish, and
 * DoComplete destroys the markers and the helper parent object; the skip path also does this
 * before destroying the action.
 */
using System;
using UnityEngine;

/// <summary>
/// Tutorial directing action
/// </summary>
public class UITutoGUIDirectingAction : EventAction
{
    [SerializeField]
    private TutorialDirectingEvent directEvent;

    [SerializeField]
    private float directingDelay;

    /// <summary>
    /// Set once the marker has been shown for directingDelay seconds; after that UpdateAction does
    /// no more work.
    /// </summary>
    private bool IsFinish;

    /// <summary>
    /// True once the markers exist; it stops the setup switch from running again and starts
    /// startDirectingDelay.
    /// </summary>
    private bool IsAtStart;

    /// <summary>
    /// The hand markers created for the current event: two for EquipDivertSelectButton, one for
    /// each of the other handled events.
    /// </summary>
    private GameObject[] directingGos;

    /// <summary>
    /// Empty helper object used by the directHandGui cases. It is zeroed under the target, the hand
    /// sits at its origin, and the offset and rotation are applied to this parent instead of the
    /// hand.
    /// </summary>
    private GameObject targetParentGo;

    /// <summary>
    /// Seconds counted since the markers were created, compared against directingDelay.
    /// </summary>
    private float startDirectingDelay;

    public UITutoGUIDirectingAction() { }

    // Set up
    public override void Setup()
    {
        base.Setup();

        // Both timers restart from zero on every Setup, and the flags reset so the markers are
        // created again.
        currentAccumTime = startDirectingDelay = 0;
        IsAtStart = false;
        IsFinish = false;
    }

    // Action
    protected override void UpdateAction()
    {
        if (IsFinish)
            return;

        currentAccumTime += Time.deltaTime;

        if (currentAccumTime >= delay)
            currentAccumTime = delay + 1;

        // Runs on each call after delay until a case succeeds; if the target window is not open
        // yet, IsAtStart stays false and the next call tries again.
        if (currentAccumTime >= delay && !IsAtStart)
        {
            switch (directEvent)
            {
                case TutorialDirectingEvent.EquipDivertSelectButton:
                    // OpenAndReturnWindow is called on every retry until the window reports
                    // isOpened.
                    EquipmentDivertGUI divertGui = GUIManager.instance.OpenAndReturnWindow(WindowType.EquipmentDivert) as EquipmentDivertGUI;

                    if (divertGui.isOpened)
                    {
                        IsAtStart = true;
                        directingGos = new GameObject[2];
                        directingGos[0] = ResourceManager.CreateGUIPrefab(TutorialGUIRes.handPointerSmallGui);
                        directingGos[1] = ResourceManager.CreateGUIPrefab(TutorialGUIRes.handPointerSmallGui);

                        // The two markers are parented to the left and right selection points of
                        // the divert window.
                        directingGos[0].transform.parent = divertGui.leftSelectTrans;
                        directingGos[1].transform.parent = divertGui.rightSelectTrans;

                        for (int i = 0; i < directingGos.Length; i++)
                        {
                            // Moves each hand 2 units up from the local position it has after
                            // reparenting, and resets scale to one, since assigning
                            // transform.parent keeps the world scale. Depth 400 requires the
                            // prefab to carry a UISprite and draws it above sprites with lower
                            // depth in its panel.
                            directingGos[i].transform.localPosition += Vector3.up * 2;
                            directingGos[i].transform.localScale = Vector3.one;
                            directingGos[i].GetComponent<UISprite>().depth = 400;
                            directingGos[i].SetActive(true);
                        }

                    }
                    
                    break;
                case TutorialDirectingEvent.EquipDivertButton:

                    EquipmentDivertGUI divertGui2 = GUIManager.instance.OpenAndReturnWindow(WindowType.EquipmentDivert) as EquipmentDivertGUI;

                    if (divertGui2.isOpened)
                    {
                        IsAtStart = true;
                        directingGos = new GameObject[1];
                        directingGos[0] = ResourceManager.CreateGUIPrefab(TutorialGUIRes.handPointerSmallGui);
                        directingGos[0].transform.parent = divertGui2.divertOkButtonTrans;

                        for (int i = 0; i < directingGos.Length; i++)
                        {
                            directingGos[i].transform.localPosition += Vector3.up * 2;
                            directingGos[i].transform.localScale = Vector3.one;
                            directingGos[i].GetComponent<UISprite>().depth = 400;
                            directingGos[i].SetActive(true);
                        }
                    }
                    break;

                case TutorialDirectingEvent.EquipExtractCompletedGauge:

                    EquipmentAlchemyExpectGUI expectGui = GUIManager.instance.OpenAndReturnWindow(WindowType.EquipmentAlchemyExpect) as EquipmentAlchemyExpectGUI;

                    if (expectGui.isOpened)
                    {
                        IsAtStart = true;
                        // Unlike the divert cases, the hand gets an intermediate parent so its own
                        // local transform stays at zero.
                        targetParentGo = new GameObject("TargetParent");
                        directingGos = new GameObject[1];
                        directingGos[0] = ResourceManager.CreateGUIPrefab(TutorialGUIRes.directHandGui);
                        targetParentGo.transform.parent = expectGui.explainTrans;

                        targetParentGo.transform.localPosition = Vector3.zero;
                        targetParentGo.transform.localScale = Vector3.one;
                        targetParentGo.transform.localRotation = Quaternion.identity;

                        directingGos[0].transform.parent = targetParentGo.transform;

                        for (int i = 0; i < directingGos.Length; i++)
                        {
                            directingGos[i].transform.localPosition = Vector3.zero;
                            directingGos[i].transform.localScale = Vector3.one;
                            directingGos[i].GetComponent<UISprite>().depth = 400;
                            directingGos[i].SetActive(true);
                        }

                        // Raising the parent by 80 units puts the hand 80 units above the
                        // explanation area's origin.
                        targetParentGo.transform.localPosition = new Vector3(0,80,0);
                    }
                    break;

                case TutorialDirectingEvent.EquipMenuButtonInLobby:
                    // Needs the main lobby to be open; otherwise nothing is created and the case
                    // is retried on the next call.
                    if (GUIManager.instance.IsOpen(WindowType.MainLobby))
                    {
                        MainLobbyGUI lobby =GUIManager.instance.GetWindow<MainLobbyGUI>(WindowType.MainLobby);
                        IsAtStart = true;
                        targetParentGo = new GameObject("TargetParent");
                        directingGos = new GameObject[1];
                        directingGos[0] = ResourceManager.CreateGUIPrefab(TutorialGUIRes.directHandGui);
                        targetParentGo.transform.parent = lobby.uiButtonEquipMenu.transform;

                        targetParentGo.transform.localPosition = Vector3.zero;
                        targetParentGo.transform.localScale = Vector3.one;
                        targetParentGo.transform.localRotation = Quaternion.identity;

                        directingGos[0].transform.parent = targetParentGo.transform;

                        for (int i = 0; i < directingGos.Length; i++)
                        {
                            directingGos[i].transform.localPosition = Vector3.zero;
                            directingGos[i].transform.localScale = Vector3.one;
                            directingGos[i].GetComponent<UISprite>().depth = 400;
                            directingGos[i].SetActive(true);
                        }

                        // The hand ends up 30 units above the equip menu button's origin.
                        targetParentGo.transform.localPosition = new Vector3(0, 30, 0);
                    }

                    break;
                //가이드 라인.
                case TutorialDirectingEvent.GuideLineInLobby:
                    if (GUIManager.instance.IsOpen(WindowType.MainLobby))
                    {
                        MainLobbyGUI lobby = GUIManager.instance.GetWindow<MainLobbyGUI>(WindowType.MainLobby);
                        IsAtStart = true;
                        targetParentGo = new GameObject("TargetParent");
                        directingGos = new GameObject[1];
                        directingGos[0] = ResourceManager.CreateGUIPrefab(TutorialGUIRes.directHandGui3);
                        targetParentGo.transform.parent = lobby.uiButtonGuideQuest.transform;

                        targetParentGo.transform.localPosition = Vector3.zero;
                        targetParentGo.transform.localScale = Vector3.one;
                        targetParentGo.transform.localRotation = Quaternion.identity;

                        directingGos[0].transform.parent = targetParentGo.transform;

                        for (int i = 0; i < directingGos.Length; i++)
                        {
                            directingGos[i].transform.localPosition = Vector3.zero;
                            directingGos[i].transform.localScale = Vector3.one;
                            directingGos[i].GetComponent<UISprite>().depth = 400;
                            directingGos[i].SetActive(true);
                        }

                        targetParentGo.transform.localPosition = new Vector3(-410, 10, 0);
                        // Places the hand 410 units left and 10 up from the guide quest button,
                        // then turns the parent 90 degrees about the z axis, which rotates the
                        // hand with it.
                        targetParentGo.transform.localEulerAngles = new Vector3(0, 0, 90);
                    }
                    break;
            }
        }

        // Counting starts on the same call that created the markers, so that call's deltaTime
        // already counts. Example: directingDelay 2 keeps the markers for about 2 seconds after
        // creation.
        if (IsAtStart)
            startDirectingDelay += Time.deltaTime;

        if (IsAtStart && startDirectingDelay >= directingDelay)
            IsFinish = true;
    }

    // Check complete
    protected override bool IsCompletable()
    {
        if (IsFinish)
            return true;

        return false;
    }

    // Complete
    protected override void DoComplete()
    {
        // Null checks let this run both after a normal finish and from a skip that happened before
        // any marker existed.
        if (directingGos != null)
        {
            for (int i = 0; i < directingGos.Length; i++)
            {
                if (directingGos[i] != null)
                    UtilFunc.Destroy(directingGos[i]);
            }
        }
        
        if (targetParentGo != null)
        {
            UtilFunc.Destroy(targetParentGo);
        }
    }

    // Skip
    public override void OnSkipEventScript()
    {
        // Removes the markers before the action is marked complete and destroyed.
        DoComplete();
        excutionMode = ExcutionMode.Completion;

        UtilFunc.Destroy(this);
    }

    // ----- Editer

    // Extraction data
    public override string ExtractionSetupDataToStr()
    {
        string str = base.ExtractionSetupDataToStr();

        // directingDelay is written first, then the event as a byte; SelfSetupData reads them back
        // in that order.
        str += GameEventParser.StrdataSpliter(directingDelay.ToString());
        str += GameEventParser.StrdataSpliter(((byte)directEvent).ToString());

        return str;
    }

    public override int SelfSetupData(params string[] datas)
    {
        int i = base.SelfSetupData(datas);
        directingDelay = GameEventParser.GetStrTypeFloat(datas, i++);
        directEvent = (TutorialDirectingEvent)GameEventParser.GetStrTypeByte(datas, i++);
        return 0;
    }
}
