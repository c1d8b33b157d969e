/*
 * Switches the AI behaviour of a tagged opponent-camp character once a living player-camp
 * character comes within a tile range of it. Settings are written by ExtractionSetupDataToStr and
 * read back by SelfSetupData in the same field order. When the delay has passed, DoComplete runs
 * the check for the Recognition condition. On the first success it changes the AI, then removes
 * the event and finishes any GameTurnTrigger on the same object. While the check fails,
 * isDoCompleted stays false and the event is not removed.
 */
using System;
using UnityEngine;

public class ParticularActChangeAiAction : EventAction
{
	[SerializeField]
	private StageObjectType objectType;

	[SerializeField]
	private string tagName;

	[SerializeField]
	private ChangeAiCondition changeAicondition;

	/// <summary>
	/// The largest tile distance, as measured by GameMapTile.GetDistance, at which a player
	/// character triggers the change.
	/// </summary>
	[SerializeField]
	private int recognintionRange;

	[SerializeField]
	private ChangeAIType changeAiType;

	private Character tagCharacter;

	private CharactersAI tagCharacterAI;

	/// <summary>
	/// Set once a target with a CharactersAI is found, so the camp search runs only until it
	/// succeeds.
	/// </summary>
	private bool isInitComplete;

	/// <summary>
	/// Set when the AI change has been applied; DoComplete calls RemoveEvent only after this.
	/// </summary>
	private bool isDoCompleted;

	public ParticularActChangeAiAction()
	{
	}

	public override void Setup()
	{
		base.Setup();
		this.currentAccumTime = 0f;
	}

	protected override void UpdateAction()
	{
		this.currentAccumTime += Time.deltaTime;
	}

	protected override bool IsCompletable()
	{
		return this.currentAccumTime >= this.delay;
	}

	protected override void DoComplete()
	{
		ChangeAiCondition changeAiCondition = this.changeAicondition;
		// Only the Recognition condition is handled; any other condition never sets isDoCompleted,
		// so the event is not removed.
		if (changeAiCondition == ChangeAiCondition.Recognition)
		{
			this.DoChangeAI();
		}
		if (!this.isDoCompleted)
		{
			return;
		}
		this.RemoveEvent();
	}

	public override void OnSkipEventScript()
	{
		this.excutionMode = EventAction.ExcutionMode.Completion;
		UtilFunc.Destroy(this);
	}

	private void DoChangeAI()
	{
		if (!this.isInitComplete)
		{
			Camp opponentCamp = GameStage.instance.opponentCamp;
			// Skips null, dropped-out, destroyed and dead characters; when several carry the tag,
			// the last one met in the camp wins.
			foreach (Character character in opponentCamp)
			{
				if (character == null)
				{
					continue;
				}
				if (character.DropOut)
				{
					continue;
				}
				if (character.IsDestroyed())
				{
					continue;
				}
				if (character.stats.IsDead())
				{
					continue;
				}
				if (character.gametag.IsEqualTagName(this.tagName))
				{
					this.tagCharacter = character;
					this.tagCharacterAI = (this.tagCharacter.ai as CharactersAI);
				}
			}
			// If no live tagged character with a CharactersAI was found, initialization runs again
			// on the next call.
			if (this.tagCharacterAI == null)
			{
				return;
			}
			this.isInitComplete = true;
		}
		if (this.isInitComplete && this.IsCompareRecognition(this.objectType))
		{
			this.isDoCompleted = true;
			this.tagCharacterAI.ChangeAIBeheavior(this.changeAiType);
		}
	}

	private void RemoveEvent()
	{
		// Flags the action for removal and finishes the turn trigger on the same GameObject, if
		// there is one.
		this.IsRemoveDestroy = true;
		GameTurnTrigger turnTrigger = base.gameObject.GetComponent<GameTurnTrigger>();
		if (turnTrigger != null)
		{
			turnTrigger.FinishiTrigger();
		}
	}

	private bool IsCompareRecognition(StageObjectType stageObjecType)
	{
		// The cached target may have been destroyed since it was found.
		if (this.tagCharacter.IsDestroyed())
		{
			return false;
		}
		GameMapTile tile = this.tagCharacter.assets.tile;
		Camp playerCamp = GameStage.instance.playerCamp;
		if (playerCamp == null)
		{
			return false;
		}
		if (playerCamp.Count <= 0)
		{
			return false;
		}
		for (int i = 0; i < playerCamp.Count; i++)
		{
			Character character = playerCamp[i];
			if (!(character == null))
			{
				if (!character.DropOut)
				{
					if (!character.IsDestroyed())
					{
						if (!character.stats.IsDead())
						{
							GameMapTile tile2 = character.assets.tile;
							if (tile2 != null)
							{
								// Returns true as soon as any living player character is in range;
								// with a range of 3, a player at distance 3 counts and one at 4
								// does not.
								if (tile2.GetDistance(tile, false) <= this.recognintionRange)
								{
									return true;
								}
							}
						}
					}
				}
			}
		}
		return false;
	}

	public override string ExtractionSetupDataToStr()
	{
		string setupData = base.ExtractionSetupDataToStr();
		// Enums are written as their byte values, and the order here must match SelfSetupData.
		setupData += GameEventParser.StrdataSpliter(((byte)this.objectType).ToString());
		setupData += GameEventParser.StrdataSpliter(this.tagName);
		setupData += GameEventParser.StrdataSpliter(((byte)this.changeAiType).ToString());
		setupData += GameEventParser.StrdataSpliter(((byte)this.changeAicondition).ToString());
		return setupData + GameEventParser.StrdataSpliter(this.recognintionRange.ToString());
	}

	public override int SelfSetupData(params string[] datas)
	{
		int dataIdx = base.SelfSetupData(datas);
		this.objectType = (StageObjectType)GameEventParser.GetStrTypeByte(datas, dataIdx++);
		this.tagName = GameEventParser.GetStrDataCheck(datas, dataIdx++);
		this.changeAiType = (ChangeAIType)GameEventParser.GetStrTypeByte(datas, dataIdx++);
		this.changeAicondition = (ChangeAiCondition)GameEventParser.GetStrTypeByte(datas, dataIdx++);
		this.recognintionRange = GameEventParser.GetStrTypeInt(datas, dataIdx++);
		// Returns the next unread index so parsing can continue after these fields.
		return dataIdx;
	}
}
