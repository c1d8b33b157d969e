/*
 * Shows which of four strategy factors an attack earns: cooperation, job, tile and attack
 * direction. UpdateBattleInfo filters out invalid or allied pairs, resets every factor to Off
 * through Init and stores the caster and target. It then either evaluates all four at once in
 * auto-play or runs StrategyWithSound, which lights them one by one with 0.1 second gaps and
 * rising sounds. EmitScoreBall, called separately, launches one score particle per lit factor and
 * keeps the spawned objects in scoreObjects, so later emits, DestroyEmitBall and OnDestroy can
 * remove them. The indexer, scoreParticels and scoreObjects all share the same 0 to 3 order.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;

public class StrategyInfoGUI : WindowGUI 
{
#pragma warning disable 649
	[SerializeField] private SpriteOnOff uiCoopFactor;
	[SerializeField] private SpriteOnOff uiJobFactor;
	[SerializeField] private SpriteOnOff uiTileFactor;
	[SerializeField] private SpriteOnOff uiDirectionFactor;
	[SerializeField] private GameObject[] uiAnchorObjects;
#pragma warning restore 649
	
	//---------------------------------------------
	private Character	strategyCaster;
	/// <summary>
	/// Caster and target are set by UpdateBattleInfo before StrategyWithSound or StartegyInAuto
	/// reads them.
	/// </summary>
	private Character	strategyTarget;
	/// <summary>
	/// One particle effect per factor, filled in Awake in indexer order so EmitScoreBall can pick
	/// it by the same index.
	/// </summary>
	private EffectId[] scoreParticels;
	/// <summary>
	/// Bit set of StrategyAdvantageType values ORed in by ShowTutorialStrategyInfo; it is reset to
	/// 0 at the start of each StrategyWithSound run.
	/// </summary>
	private int advantage;

	/// <summary>
	/// One spawned score effect per factor slot, indexed like the indexer. The next emit for a slot
	/// destroys the old entry and replaces it.
	/// </summary>
	private GameObject[] scoreObjects = new GameObject[4];

	//======================================================================================
	private SpriteOnOff this[int index]
	{
		get
		{
			// Maps 0 to cooperation, 1 to job, 2 to tile and 3 to direction; any other index falls
			// back to cooperation.
			switch(index)
			{
				case 0: return uiCoopFactor;
				case 1: return uiJobFactor;
				case 2: return uiTileFactor;
				case 3: return uiDirectionFactor;
				default: return uiCoopFactor;
			}
		}
	}
	//------------------------------------------------------------------------------------
	private int Length
	{
		// Fixed at 4 to match the indexer cases, scoreParticels and scoreObjects.
		get { return 4; }
	}

	//======================================================================================
	#region MonoBehaviour
	protected override void	Awake() 
	{ 
		scoreParticels = new EffectId[]{ EffectId.ScoreBallCoop, EffectId.ScoreBallJob, EffectId.ScoreBallMovExplosioning , EffectId.ScoreBallDirection };
		// Every factor starts Off before any battle info arrives.
		Init();
	}
	//------------------------------------------------------------------------------------
	protected override void	OnEnable() { }
	//------------------------------------------------------------------------------------
	protected override void	OnDisable() 
	{
		StopCoroutine(StrategyWithSound());
		// Any tutorial hint opened by ShowTutorialStrategyInfo closes along with this panel.
		GUIManager.instance.CloseWindow(WindowType.TutorialStrategyInfoGUI);
	}
	//------------------------------------------------------------------------------------
	protected override void	Start() 
	{
		uiCoopFactor.SetLabel(StringTableManager.GetString(UIText.CommonCoop));
		uiJobFactor.SetLabel(StringTableManager.GetString(UIText.CommonJobType));
		uiTileFactor.SetLabel(StringTableManager.GetString(UIText.CommonTile));
		uiDirectionFactor.SetLabel(StringTableManager.GetString(UIText.CommonDirection));
	}
	//------------------------------------------------------------------------------------
	protected override void OnDestroy() 
	{
		// Removes any score effects still alive when the panel is destroyed.
		for (int i = 0; i < scoreObjects.Length; i++)
		{
			if(scoreObjects[i] != null)
			{
				UtilFunc.Destroy(scoreObjects[i]);
			}
		}
	}
	//======================================================================================
	#endregion

	//------------------------------------------------------------------------------------
	public void ChangeUIMode()
	{
		GameRule.ChangeDungeonUIMode(uiAnchorObjects);

		// The tutorial hint window, when it exists, follows the same UI mode.
		TutorialStrategyInfoGUI tutorialStrategyGUI = GUIManager.instance.GetWindow(WindowType.TutorialStrategyInfoGUI) as TutorialStrategyInfoGUI;
		if(tutorialStrategyGUI != null)
			tutorialStrategyGUI.ChangeUIMode();
	}
	//------------------------------------------------------------------------------------
	public void UpdateBattleInfo(Character caster, Character target)
	{
		// Returns with nothing changed when the battle is exiting, when either side is missing or
		// when either has dropped out. For allies the panel is hidden instead.
		if (GameStage.instance.IsBattleExitState)		return;
		if (caster == null || target == null)			return;
		if (caster.DropOut || target.DropOut)			return;
		if (caster.IsAlly(target))
		{
			gameObject.SetActive(false);
			return;
		}

		// Resets all four factors to Off and closes any tutorial hint left from the previous
		// attack.
		Init();

		//공동공격한 유닛이 플레이어나 NPC인 경우만 표기할수 있게 수정
		//공격한사람이 플레이어, NPC인데 대상이 몬스터, 광장 NPC인경우 공동공격이 가능할수 있으니
		//대상을 제한하는것보다 공동공격한 Unit이 플레이어나 NPC인경우 공동공격 표기를 한다.
		if (caster.characterType == CharacterType.Player || caster.characterType == CharacterType.TutorialPlayer || caster.characterType == CharacterType.NightmareNPCPlayer)
		{
			uiCoopFactor.gameObject.SetActive(true);
			uiDirectionFactor.gameObject.SetActive(true);
		}
		else
		{
			uiCoopFactor.gameObject.SetActive(false);
			uiDirectionFactor.gameObject.SetActive(false);
		}
		
		strategyCaster = caster;
		strategyTarget = target;
		gameObject.SetActive(true);
		
		// Auto-play sets the states instantly and plays one sound; otherwise the coroutine reveals
		// the factors with delays.
		if (GameConfig.instance.isAutoPlay)
		{
			StartegyInAuto();
			return;
		}	
	
		StartCoroutine(StrategyWithSound());
	}

	//------------------------------------------------------------------------------------
	private void Init()
	{
		uiCoopFactor.state = ButtonState.Off;
		uiJobFactor.state = ButtonState.Off;
		uiTileFactor.state = ButtonState.Off;
		uiDirectionFactor.state = ButtonState.Off;
		GUIManager.instance.CloseWindow(WindowType.TutorialStrategyInfoGUI);
	}

	//------------------------------------------------------------------------------------
	private IEnumerator StrategyWithSound()
	{
		// count is the number of factors lit so far and picks the sound. With cooperation off and
		// job and direction on, job plays Strategy1 and direction plays Strategy2.
		int count = 0;
		advantage = 0;
		if (strategyCaster.camp.CanGetCoopPlayAdvantage(strategyCaster, strategyTarget))
		{
			uiCoopFactor.state = ButtonState.On;
			PlaySoundAtIndex(count);
			count++;
			yield return new WaitForSeconds(0.1f);
		}
		else
		{
			uiCoopFactor.state = ButtonState.Off;
		}

		if (GameRule.CompareJobAdvantage(strategyCaster, strategyTarget) == BattleAdvantageType.Advantage)
		{
			// Tutorial hints appear only for Player and TutorialPlayer casters, not for
			// NightmareNPCPlayer, and only for the job, tile and direction factors.
			if (strategyCaster.characterType == CharacterType.Player || strategyCaster.characterType == CharacterType.TutorialPlayer)
			{
				ShowTutorialStrategyInfo(StrategyAdvantageType.Jop);
			}

			uiJobFactor.state = ButtonState.On;
			PlaySoundAtIndex(count);
			count++;
			yield return new WaitForSeconds(0.1f);
		}
		else
		{
			uiJobFactor.state = ButtonState.Off;
		}

		if (GameRule.CompareMovingTypeAdvantage(strategyCaster) == BattleAdvantageType.Advantage)
		{
			if (strategyCaster.characterType == CharacterType.Player || strategyCaster.characterType == CharacterType.TutorialPlayer)
			{
				ShowTutorialStrategyInfo(StrategyAdvantageType.Tile);
			}

			uiTileFactor.state = ButtonState.On;
			PlaySoundAtIndex(count);
			count++;
			yield return new WaitForSeconds(0.1f);
		}
		else
		{
			uiTileFactor.state = ButtonState.Off;
		}
	
		if (GameRule.CompareAttackDirectionAdvantage(strategyCaster, strategyTarget) == BattleAdvantageType.Advantage)
		{
			if (strategyCaster.characterType == CharacterType.Player || strategyCaster.characterType == CharacterType.TutorialPlayer)
			{
				ShowTutorialStrategyInfo(StrategyAdvantageType.Direction);
			}

			uiDirectionFactor.state = ButtonState.On;
			PlaySoundAtIndex(count);
			count++;
			yield return new WaitForSeconds(0.1f);
		}
		else
		{
			uiDirectionFactor.state = ButtonState.Off;
		}
	}

	//------------------------------------------------------------------------------------
	private void ShowTutorialStrategyInfo(StrategyAdvantageType advantageType )
	{
		//튜토리얼 던전이 아니면 표시를 할 이유가 없다.
		if (DungeonManager.instance.curRegionId != 256)
			return;
		
		// One saved flag per advantage type, keyed by the type's name inside the file name; a
		// missing file counts as not yet shown.
		string filePath = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOUserData, string.Format("isShowedStrategyAdvantageType{0}", advantageType));
		bool isShowed = ES2.Exists(filePath) ? ES2.Load<bool>(filePath) : false;
		if (!isShowed)
		{
			// The type is recorded before the checks below, so they see it together with any types
			// recorded earlier in the same run.
			advantage |= (int)advantageType;

			// Types without a case here, such as Jop, go straight on to showing the hint.
			switch (advantageType)
			{
				case StrategyAdvantageType.Tile:
					if ((advantage & 8) == 8 || (advantage & 1) == 1)
						return;
					break;
				case StrategyAdvantageType.Direction:
					if ((advantage & 1) == 1)
						return;
					break;
			}
			

			Transform parent = transform;
			// The hint window is created under this panel's transform and then told which
			// advantage to show.
			var strategyInfo = GUIManager.instance.CreateGUI<TutorialStrategyInfoGUI>(WindowType.TutorialStrategyInfoGUI, parent);
			if (strategyInfo != null)
			{
				strategyInfo.OpenWindow();
				strategyInfo.ShowAdvantage(advantageType);
			}
				
		}
	}
	//------------------------------------------------------------------------------------
	private void StartegyInAuto()
	{
		// Here count is the total of lit factors, used once to pick the sound: 0 plays Strategy1,
		// 2 plays Strategy3, and 4 matches no case in PlaySoundAtIndex.
		int count = 0;
		// 협동 공격
		if (strategyCaster.camp.CanGetCoopPlayAdvantage(strategyCaster, strategyTarget))
		{
			uiCoopFactor.state = ButtonState.On;
			count++;
		}
		else
		{
			uiCoopFactor.state = ButtonState.Off;
		}

		// 직업 상성
		if (GameRule.CompareJobAdvantage(strategyCaster, strategyTarget) == BattleAdvantageType.Advantage)
		{
			uiJobFactor.state = ButtonState.On;
			count++;
		}
		else
		{
			uiJobFactor.state = ButtonState.Off;
		}

		// 이동 방향 공격 상성
		if (GameRule.CompareMovingTypeAdvantage(strategyCaster) == BattleAdvantageType.Advantage)
		{
			uiTileFactor.state = ButtonState.On;
			count++;
		}
		else
		{
			uiTileFactor.state = ButtonState.Off;
		}

		// 공격방향 상성
		if (GameRule.CompareAttackDirectionAdvantage(strategyCaster, strategyTarget) == BattleAdvantageType.Advantage)
		{
			uiDirectionFactor.state = ButtonState.On;
			count++;
		}
		else
		{
			uiDirectionFactor.state = ButtonState.Off;
		}
		
		PlaySoundAtIndex(count);
	}

	//------------------------------------------------------------------------------------
	private void PlaySoundAtIndex(int index)
	{
		// Indices outside 0 to 3 play no sound.
		switch (index)
		{
			case 0:
				SoundManager.PlaySFX(UISoundType.Strategy1, gameObject);
				break;
			case 1:
				SoundManager.PlaySFX(UISoundType.Strategy2, gameObject);
				break;
			case 2:
				SoundManager.PlaySFX(UISoundType.Strategy3, gameObject);
				break;
			case 3:
				SoundManager.PlaySFX(UISoundType.Strategy4, gameObject);
				break;
		}
	}

	//------------------------------------------------------------------------------------
	public void EmitScoreBall()
	{
		// The first pass counts the lit factors so every emitted ball gets the same total, e.g. 3
		// when three factors are On.
		int count = 0;
		for (int i = 0; i < Length; ++i)
		{

			if (this[i] != null)
			{
				count += this[i].state == ButtonState.On ? 1 : 0;
			}
		}

		for (int i = 0; i < Length; ++i)
		{
			if (this[i] != null && this[i].state == ButtonState.On)
			{
				ScoreBallEmitter ball = this[i].GetComponent<ScoreBallEmitter>() as ScoreBallEmitter;
				// A slot without a ScoreBallEmitter or without a matching particle is skipped and
				// keeps its previous object.
				if (ball == null) continue;
				if (scoreParticels == null) continue;
				if (i >= scoreParticels.Length) continue;
				ball.Emit(scoreParticels[i], 1, count, -1);
				// The previous object in this slot is destroyed before the new effect object
				// replaces it.
				if( scoreObjects[i] != null )
				{
					UtilFunc.Destroy(scoreObjects[i]);
				}
				scoreObjects[i] = ball.effectObject;
			}
		}
	}

	//------------------------------------------------------------------------------------
	public void PlayAllStragegiesGUIEffect()
	{
		// Plays the shared sound once, then plays an effect on each lit factor.
		SoundManager.PlaySFXOfCreature("UI_AllStrategy", gameObject);

		for (int i = 0; i < Length; ++i)
		{
			if (this[i].state == ButtonState.On)
			{
				EffectManager.PlayUIEffect(EffectId.AllStrategiesGUIUEffect, this[i].gameObject, true);
			}
		}
	}

	//------------------------------------------------------------------------------------
	public void DestroyEmitBall()
	{
		for (int i = 0; i < scoreObjects.Length; i++)
		{
			if (scoreObjects[i] != null)
			{
				// HOTween tweens on the transform are stopped first, so none keeps running against
				// the destroyed object.
				HOTween.Kill(scoreObjects[i].transform);
				UtilFunc.Destroy(scoreObjects[i].gameObject);
			}
		}
	}
}
