/*
 * Menu button behaviour for normal dungeons: the auto-play toggle, the speed button with its
 * cooldown overlay, the time-scale label and press-and-hold buff detail. Awake caches the sibling
 * MenuButtonGUI and registers for GUI events. Update pushes the buff-detail flag every frame, and
 * disabling the component resets the speed cooldown.
 */
using UnityEngine;
using System.Collections;

public class MenuButtonDungeonLogic : MenuButtonBaseLogic
{
    /// <summary>
    /// Colour (0, 1, 1) applied to the speed label when the time scale is above 1x.
    /// </summary>
    private Color blueGreenColor = new Color(0.0f, 1.0f, 1.0f);

    #region "Normal Message"

    private void Awake()
    {
        //For GUI Management
        menuButtonGUI = GetComponent<MenuButtonGUI>();

        EventGenerator.instance.OnGUIEvent += OnGUIEvent;
    }

    private void OnEnable()
    {
    }

    private void OnDisable()
    {
        // Puts the cooldown back to its ready state, so a cooldown cut short by disabling doesn't
        // leave the speed button locked or the overlay partly filled.
        ResetButtonAnimation();
    }

    private void Start()
    {
        gameGUI = GUIManager.instance.uiGameGUI;
    }

    private void OnDestroy()
    {
        if (EventGenerator.instance != null)
        {
            EventGenerator.instance.OnGUIEvent -= OnGUIEvent;
        }
    }

    private void Update()
    {
        ShowBuffIconDetail(isClickingBuffDetail);
    }

    #endregion

    /// <summary>
    /// The overlay drains by 0.06 per frame, so from 1.0 it takes 17 frames (after 16 steps 0.04 is
    /// left, and the 17th step clamps to 0). A further 0.3 s wait follows, then speed changes are
    /// allowed again. The drain is counted in frames, so its length depends on the frame rate.
    /// </summary>
    private IEnumerator IEQuadSpeedWait()
    {
        canAutoSpeedChange = false;
        menuButtonGUI.uiSpeedPreventSprite.fillAmount = 1.0f;

        while (true)
        {
            menuButtonGUI.uiSpeedPreventSprite.fillAmount -= 0.06f;

            if (menuButtonGUI.uiSpeedPreventSprite.fillAmount <= 0.0f)
            {
                menuButtonGUI.uiSpeedPreventSprite.fillAmount = 0.0f;
                break;
            }

            yield return null;
        }

        yield return new WaitForSeconds(0.3f);

        canAutoSpeedChange = true;
    }

    private void ResetButtonAnimation()
    {
        canAutoSpeedChange = true;

        if (menuButtonGUI.uiSpeedPreventSprite != null)
        {
            menuButtonGUI.uiSpeedPreventSprite.fillAmount = 0.0f;
        }
    }

    public override void ShowTimeScale(float value)
    {
        // The scale is truncated to tenths: 1.5 gives 15 and "X1.5", 2.0 gives 20 and "X2", 1.25
        // gives 12 and "X1.2", and 0 leaves the label empty.
        int scaleTimesTen = (int)(value * 10.0f);
        string xValueString = string.Empty;
        Color labelColor = Color.white;

        if (scaleTimesTen != 0)
        {
            int xInteger = scaleTimesTen / 10;
            int xDecimal = scaleTimesTen % 10;

            if (xDecimal == 0)
            {
                xValueString = string.Format("X{0}", xInteger);
            }
            else
            {
                xValueString = string.Format("X{0}.{1}", xInteger, xDecimal);
            }
        }

        // Only speeds above 1x (scaleTimesTen over 10) are tinted.
        if (scaleTimesTen > 10)
        {
            labelColor = blueGreenColor;
        }

        menuButtonGUI.uiSpeedButton.SetLabel(xValueString);
        menuButtonGUI.uiSpeedButton.ColorOnLabel(labelColor);
    }

    /// <summary>
    /// Before the game starts, it flips the config's _ref flag directly and updates the button,
    /// provided the dungeon allows auto play. After the start, it also needs the buttons to be
    /// unlocked. A refusal shows the tutorial message in tutorial regions and the general no-auto
    /// message elsewhere.
    /// </summary>
    public override void OnAutoButtonPressed()
    {
        if (GameStage.instance.isStartGame == false)
        {
            if (GameRule.CanUseAutoPlayAtDungeon(DungeonManager.instance.curDungeon.dgId) == false)
            {
                SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
                return;
            }

            SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
            GameConfig.instance.isAutoPlay_ref = !GameConfig.instance.isAutoPlay_ref;
            menuButtonGUI.SetAutoButtonState(GameConfig.instance.isAutoPlay_ref);
            TutorialManager.instance.SendShowAutoGridBox();
            return;
        }

        if (isUsableButtons == false)
        {
            SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
            return;
        }

        if (GameRule.CanUseAutoPlayAtDungeon(DungeonManager.instance.curDungeon.dgId) == false)
        {
            GameStageType currentGameType = GameRule.GetGameStageTypeFromRegionId(DungeonManager.instance.curDungeon.regionId);

            if (currentGameType == GameStageType.Tutorial)
            {
                gameGUI.ShowSystemMessageOnHUD(StringTableManager.GetString(BattleString.CantMenuButtonsInTutorialMap));
            }
            else
            {
                gameGUI.ShowSystemMessageOnHUD(StringTableManager.GetString(BattleString.CantAutoPlay));
            }

            SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
            return;
        }

        SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

        GameConfig.instance.ToggleAutoPlay();
        TutorialManager.instance.SendShowAutoGridBox();
    }

    /// <summary>
    /// Each refusal plays the cancel sound, except a character action in progress, which returns
    /// silently.
    /// </summary>
    public override void OnSpeedButtonPressed()
    {
        if (menuButtonGUI.uiSpeedButton.state == ButtonState.Off)
        {
            SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
            return;
        }

        if (GameStage.instance.isStartGame == false)
        {
            SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
            return;
        }

        if (BattleManager.instance.IsCharacterActionIgnoreMoving())
        {
            return;
        }

        if (isUsableButtons == false)
        {
            SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
            return;
        }

        if (canAutoSpeedChange == false)
        {
            SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
            return;
        }

        if (DirectionManager.instance.IsDirecting(GameDirectionType.Critical))
        {
            SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
            return;
        }

        SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

        // The cooldown starts before the member check, so a press with no current member still
        // locks the button without changing the speed.
        StartCoroutine(IEQuadSpeedWait());

        if (GameStage.instance.currentMember == null)
        {
            return;
        }

        // Each accepted press adds 0.5, then the label is redrawn from GameConfig.timeScale.
        GameConfig.instance.dungeonTimeScale += 0.5f;
        menuButtonGUI.UpdateTimeScale();
    }

    /// <summary>
    /// Before the game starts, a press only plays the cancel sound. After the start, the map HUD
    /// and isClickingBuffDetail follow the press state, so the detail shows only while the button
    /// is held.
    /// </summary>
    public override void OnBuffDetailButtonPressed(GameObject go, bool pressed)
    {
        if (GameStage.instance.isStartGame == false)
        {
            if (pressed == true)
            {
                SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
            }

            return;
        }

        GUIManager.instance.uiGameGUI.MapObjectHud(pressed);


        if (pressed == true)
        {
            SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
        }

        isClickingBuffDetail = pressed;
    }
}
