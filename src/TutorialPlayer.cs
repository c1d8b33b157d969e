/*
 * Player subclass for tutorial battles. It marks the character type, sets the tutorial-progress
 * flag when the game starts, and raises OnStartTurnEvent after each base turn start. While
 * IsIgnoreButtonAction is set, every board input must first be accepted by the
 * OnTutorialInputHandlerEvent subscriber; if it is rejected, the tutorial message box is shown
 * instead. Counterattack skills never cast.
 */
using System;
using UnityEngine;

public class TutorialPlayer : Player
{
    /// <summary>
    /// Returns true to let the tile input continue to normal handling.
    /// </summary>
    public delegate bool OnTutorialInputHandler(GameMapTile tile);

    private Transform showMessageBox;
    /// <summary>
    /// When true, input goes through InOnInputButtonForGameEvent before base handling.
    /// </summary>
    public bool IsIgnoreButtonAction;

    public override event OnStartTurnHandler OnStartTurnEvent;
    public event OnTutorialInputHandler OnTutorialInputHandlerEvent;

    protected override void Awake()
    {
        characterType = CharacterType.TutorialPlayer;
    }
    
    public override void StartGame()
    {
        base.StartGame();
        showMessageBox = GUIManager.instance.tutorialGUIManager.showMessgeBox;
        SetTutorialProgress(true);
    }
    public override void StartTurn()
    {
        base.StartTurn();
        // Copied to a local so the null check and the call use the same delegate.
        var onStartTurn = OnStartTurnEvent;
        if (onStartTurn != null)
            onStartTurn();
    }
    protected override void OnGUIMoveButtonPressed(bool isSetMark)
    {
        currentAction = ActionPhase.Move;

        // 2014.10.25 필드의 칸들 marking - Mark Available Tiles on Board Field
        if (isSetMark)
        {
            UnsetGameObjectMarks();
            // Old marks are cleared first, then the reachable tiles are marked from the original
            // tile and the current tile.
            SetGameObjectMarks(currentAction, orgPositionTile, assets.tile, false);
        }
    }

    public override bool HandleInput(GameMapTile inputTile)
    {
        if (IsIgnoreButtonAction)
        {
            // A rejected input returns false before base handling and before the empty-touch
            // handling.
            if (InOnInputButtonForGameEvent(inputTile) == false)
                return false;
        }

        bool isNotHandling = base.HandleInput(inputTile);
        
        // Empty touches
        if (inputTile == null)
        {
            // A null tile is treated as a touch on no tile and is handled after base handling.
            HandleEmptyInput();
        }     
        return isNotHandling;
    }

    private bool InOnInputButtonForGameEvent(GameMapTile inputTile)
    {
        // 2015.05.14 OnTutorialInputHandler 핸들러에서 OK!를 해주면 아무 것도 안하고
        // 그렇지 않으면 tutorialManager에서 메세지 보여줌.
        
        if (OnTutorialInputHandlerEvent != null)
        {
            bool isContinue = OnTutorialInputHandlerEvent(inputTile);
            if (isContinue == false)
            {
                // 2015.05.18 다음 ShowMessage 막기 위해
                if (showMessageBox.gameObject.activeSelf == false)
                {
                    // 터치하면 메세지 보여줌.
                    AnimationUtil.PlayTweenWithChildren(showMessageBox.gameObject, true);
                }

                return false;
            }
            else
            {
                return true;
            }
        }

        // With no subscriber, every input is rejected while IsIgnoreButtonAction is set.
        return false;
    }
    
    public void RemoveTouchEvent()
    {
        // Removing the whole invocation list from itself leaves null, so every subscriber is
        // cleared.
        OnTutorialInputHandlerEvent = Delegate.RemoveAll(OnTutorialInputHandlerEvent, OnTutorialInputHandlerEvent) as OnTutorialInputHandler;
    }

    public override bool CastCounterAttackSkill(GameMapTile castTargetTile)
    {
        return false;
    }

    // 2015.05.22 튜토리얼 진행 상태 입력
    public void SetTutorialProgress(bool IsFlag)
    {
        IsTutorialInProgress = IsFlag;
    }

    /// <summary>
    /// Clears the touch handlers and both flags, so input returns to normal player handling.
    /// </summary>
    public void ResetTutorialInfo()
    {
        RemoveTouchEvent();
        IsIgnoreButtonAction = false;
        IsTutorialInProgress = false;
    }
}
