/*
 * Plays a named cut-scene effect and its sound over the stage, hiding the game camera and GUI
 * until it ends. ExecuteAction spawns the effect, reads its lifetime from DestoryEffectTimer into
 * cutSceneEndFrame and hooks up the awakening skill skip button. UpdateAction marks the scene
 * ended once the added-up time passes that lifetime, and SkipSkillPlay can mark it ended early.
 * DoComplete destroys the effect, brings back the camera and GUI and unhooks the button. On low
 * graphics quality no effect is shown and the scene is marked ended at once.
 */
using UnityEngine;

public class PlayCutSceneAction : EventAction
{
	private GameObject cutSceneGo;

	private bool cutSceneEnded;

	/// <summary>
	/// Seconds after which the cut-scene counts as ended; it stays 0 when the effect has no
	/// DestoryEffectTimer, so the scene ends on the first update with any elapsed time.
	/// </summary>
	private float cutSceneEndFrame;

	[SerializeField]
	private string _cutsceneName;

	private string cutsceneName
	{
		get
		{
			return this._cutsceneName;
		}
		set
		{
			this._cutsceneName = value;
		}
	}

	protected override void UpdateAction()
	{
		this.currentAccumTime += Time.deltaTime;
		if (this.cutSceneEndFrame < this.currentAccumTime)
		{
			this.cutSceneEnded = true;
		}
	}

	protected override bool IsCompletable()
	{
		if (this.cutSceneEnded)
		{
			return true;
		}
		return false;
	}

	protected override void DoComplete()
	{
		if (this.cutSceneGo != null && this.cutSceneGo.gameObject != null)
		{
			this.cutSceneGo.SetActive(false);
			UtilFunc.Destroy(this.cutSceneGo);
		}
		this.cutSceneGo = null;
		GameCamera.instance.gameObject.SetActive(true);
		GameGUI gameGUI = GUIManager.instance.GetWindow(WindowType.GameGUI) as GameGUI;
		gameGUI.OpenWindow();
		AwakeningSkillSkipButton awakeningSkillSkipButton = GameStage.instance.awakeningSkillSkipButton;
		if (awakeningSkillSkipButton != null)
		{
			awakeningSkillSkipButton.gameObject.SetActive(false);
			// Unsubscribes so that a later skip press does not reach this finished action.
			awakeningSkillSkipButton.OnSkipButtonPressedEvent -= new AwakeningSkillSkipButton.OnSkipButtonPressedHandler(this.SkipSkillPlay);
		}
	}

	public override void OnSkipEventScript()
	{
		this.excutionMode = EventAction.ExcutionMode.Completion;
		UtilFunc.Destroy(this);
	}

	public override void ExecuteAction()
	{
		base.ExecuteAction();
		if (GameConfig.instance.optionGraphicQuality != GameConfig.OptionGraphicQuality.Low)
		{
			GameObject gameObject = EffectManager.PlayEffect(this.cutsceneName, GameStage.instance.gameObject, true, true, -1f);
			if (gameObject != null)
			{
				this.cutSceneGo = gameObject;
				GameCamera.instance.gameObject.SetActive(false);
				GameGUI gameGUI = GUIManager.instance.GetWindow(WindowType.GameGUI) as GameGUI;
				gameGUI.CloseWindow();
				AwakeningSkillSkipButton awakeningSkillSkipButton = GameStage.instance.awakeningSkillSkipButton;
				if (awakeningSkillSkipButton != null)
				{
					awakeningSkillSkipButton.gameObject.SetActive(true);
					// Removing the handler before adding it keeps exactly one subscription if
					// ExecuteAction runs more than once.
					awakeningSkillSkipButton.OnSkipButtonPressedEvent -= new AwakeningSkillSkipButton.OnSkipButtonPressedHandler(this.SkipSkillPlay);
					awakeningSkillSkipButton.OnSkipButtonPressedEvent += new AwakeningSkillSkipButton.OnSkipButtonPressedHandler(this.SkipSkillPlay);
				}
				DestoryEffectTimer destoryEffectTimer = gameObject.GetComponent<DestoryEffectTimer>();
				if (destoryEffectTimer)
				{
					this.cutSceneEndFrame = destoryEffectTimer.destoryTime;
				}
				gameObject.gameObject.SetActive(true);
			}
			// The sound clip has the same name as the cut-scene and plays even if the effect
			// failed to spawn.
			SoundManager.PlaySFXForStop(ResourceManager.GetSoundClip(SoundDirectoryType.Skill, this.cutsceneName), GameStage.instance.gameObject, false);
		}
		else
		{
			// On low quality no effect is shown and the action is marked ended right away.
			this.SkipSkillPlay();
		}
	}

	public override string ExtractionSetupDataToStr()
	{
		string text = base.ExtractionSetupDataToStr();
		return text + GameEventParser.StrdataSpliter(this._cutsceneName.ToString());
	}

	public override int SelfSetupData(params string[] datas)
	{
		int num = base.SelfSetupData(datas);
		this._cutsceneName = GameEventParser.GetStrDataCheckWithEmpty(datas, num++);
		return 0;
	}

	private void SkipSkillPlay()
	{
		SoundManager.StopSFX(GameStage.instance.gameObject);
		// Stops stage sounds and ends the scene, so the next IsCompletable check returns true.
		this.cutSceneEnded = true;
	}
}
