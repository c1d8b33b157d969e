/*
 * Runs the repeat-play window, which shows the remaining repeat count on a control button and
 * reacts to repeat-play events from EventGenerator. The event subscription lasts from Awake until
 * OnDestroy. The click handler is registered with InputController's popup stack, and with the
 * button's listener, only while the window is enabled. BeginTimerToNextStep starts a gauge
 * countdown that raises a NextStep event, and disabling the window stops that countdown.
 */
using System;
using UnityEngine;
using System.Collections;

public class RepeatPlayGUI : WindowGUI {
	[SerializeField] GameObject background;
	[SerializeField] SpriteOnOff controlButton;

	[SerializeField] GameObject leftTimeGaugeParent;
	[SerializeField] GameObject[] leftTimeGauge;
	/// <summary>
	/// Seconds per gauge element. With 4 elements each wait is 0.5s, so the whole gauge empties in
	/// 2s.
	/// </summary>
	float hideNextGameObjectsTime;

	protected override void Awake()
	{
		hideNextGameObjectsTime = 2f / leftTimeGauge.Length;

        EventGenerator.instance.OnRepeatPlay += OnRepeatPlay;
	}

    protected override void OnEnable()
    {
        // Puts the click handler on the popup stack; OnDisable removes it again.
        InputController.instance.PushPopup(OnClickControlButton, false);
		controlButton.state = ButtonState.On;
		UpdateRepeatCount();

		// Dungeon scenes hide the background and gauge, and other scenes show them. Without a
		// GameApp, both keep their current state.
		if(GameApp.instance != null) {
			if(GameApp.instance.gameSceneType == GameSceneType.Dungeon) {
				background.SetActive(false);
				leftTimeGaugeParent.SetActive(false);
			} else {
				background.SetActive(true);
				leftTimeGaugeParent.SetActive(true);
			}
		}

        UIEventListener.Get(controlButton.gameObject).onClick += OnClickControlButton;
    }

    protected override void OnDisable()
    {
        if(InputController.instance != null) {
            InputController.instance.RemoveAtPopupAction(OnClickControlButton);
        }

        // Stops a countdown in progress so it cannot raise NextStep after the window closes.
        StopAllCoroutines();

		if(controlButton != null) {
			UIEventListener.Get(controlButton.gameObject).onClick -= OnClickControlButton;
		}
    }

    protected override void OnDestroy()
    {
        EventGenerator.instance.OnRepeatPlay -= OnRepeatPlay;
    }

    public void BeginTimerToNextStep()
    {
        StartCoroutine(OnTimeToNextStep());
    }

    IEnumerator OnTimeToNextStep()
    {
        // Elements are hidden from the last one backward, so the gauge shrinks from its end.
        int hideObjectCount = leftTimeGauge.Length - 1;

        for(int i=0;i<leftTimeGauge.Length;++i) {
            leftTimeGauge[i].SetActive(true);
        }

		// Both are shown again here because OnEnable hides them in dungeon scenes.
		background.SetActive(true);
		leftTimeGaugeParent.SetActive(true);

        // 가로 게이지 만큼 시간을 대기하며 사라지는 코드

        while(true) {
            yield return new WaitForSeconds(hideNextGameObjectsTime);
            leftTimeGauge[hideObjectCount].SetActive(false);
            hideObjectCount--;

            // Once index 0 is hidden the count reaches -1 and NextStep fires exactly once. With 3
            // elements that happens after three waits.
            if(hideObjectCount < 0) {
                EventGenerator.instance.RepeatPlay(RepeatPlayEvent.NextStep);
                break;
            }
        }
    }

    private void UpdateRepeatCount()
    {
		// A missing region is only reported, and the label then falls back to the count text.
		if (DungeonManager.instance.CurRegion == null) {
			DebugUI.SendLogAndStackToServer ("DungeonManager.instance.curRegion == null", false);
		}
		
		// Infinity dungeons show the endless-play label instead of the remaining count.
		if (DungeonManager.instance.CurRegion != null && DungeonManager.instance.CurRegion.regionType == (int)RegionType.InfinityDungeon) {
			controlButton.SetLabel(StringTableManager.GetString(UIText.RepeatInfinityPlaying));
		} else {
			controlButton.SetLabel (String.Format (StringTableManager.GetString (UIText.RepeatPlayTimes), RepeatPlayManager.instance.repeatCount.ToString ()));
		}
    }

    public void OnClickControlButton(GameObject go)
    {
		// A hidden button ignores clicks, including back-button calls from OnRepeatPlay.
		if(!controlButton.gameObject.activeSelf) {
			return;
		}
        // Removing and then pushing moves the handler back to the top of the popup stack.
        if(InputController.instance != null) {
            InputController.instance.RemoveAtPopupAction(OnClickControlButton);
            InputController.instance.PushPopup(OnClickControlButton, false);
        }

		// While the button is Off, a click only plays the cancel sound.
		if(controlButton.state != ButtonState.On) {
			SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
			return;
		}
        
		GUIManager.instance.OpenWindow(WindowType.RepeatPlayRewardGUI);
    }

	private void OnRepeatPlay(RepeatPlayEvent repeatPlayEvent)
	{
		if (repeatPlayEvent == RepeatPlayEvent.ChangeRepeatCount) {
			UpdateRepeatCount();
		} else if (repeatPlayEvent == RepeatPlayEvent.ShowBackground) {
			background.SetActive(true);
		} else if (repeatPlayEvent == RepeatPlayEvent.EnableControlButton) {
			controlButton.state = ButtonState.On;
		} else if (repeatPlayEvent == RepeatPlayEvent.DisableControlButton) {
			controlButton.state = ButtonState.Off;
		} else if (repeatPlayEvent == RepeatPlayEvent.BackButtonOnRepeat) {
			// Treats the back-button event as a click, passing a null GameObject that the handler
			// does not read.
			OnClickControlButton(null);
		} else if (repeatPlayEvent == RepeatPlayEvent.RegisterBackButtonToTheTop) {
			if(!controlButton.gameObject.activeSelf) {
				return;
			}
			if(InputController.instance != null) {
				InputController.instance.RemoveAtPopupAction(OnClickControlButton);
				InputController.instance.PushPopup(OnClickControlButton, false);
			}
		}
	}
}
