using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The battle screen's own layer: turn info, system and notice messages, buff and skill titles,
/// the floating numbers over characters, and the switching of the battle windows (action buttons,
/// battle and strategy info, menu) between the phases of a member's turn.
/// </summary>
public class GameGUI : WindowGUI
{
	public delegate bool OnTutorialDetailInfoHandler(Character targetCharacter);

	/// <summary>
	/// Set by a tutorial step: the detail popup only opens for a character the handler accepts.
	/// </summary>
	public event OnTutorialDetailInfoHandler OnTutorialDetailInfoEvent;

	private const float MessageSeconds = 2f;
	private const float HudTextSeconds = 1.2f;
	private const float HudTextRise = 60f;

	[SerializeField]
	private GameObject uiTurnInfo;
	[SerializeField]
	private UILabel uiTurnLabel;
	[SerializeField]
	private GameObject uiMyKingdomButton;
	[SerializeField]
	private GameObject uiHudRoot;
	[SerializeField]
	private GameObject[] uiAnchorObjects;
	[SerializeField]
	private UILabel uiCampTurnLabel;
	[SerializeField]
	private UILabel uiSystemMessageLabel;
	[SerializeField]
	private UILabel uiBuffTitleLabel;
	[SerializeField]
	private UILabel uiDebuffTitleLabel;
	[SerializeField]
	private UILabel uiLordSkillTitleLabel;
	[SerializeField]
	private UILabel uiOccupyTitleLabel;
	[SerializeField]
	private UILabel uiOccupyMessageLabel;
	[SerializeField]
	private UILabel uiUnderAttackLabel;
	[SerializeField]
	private GameObject uiWaveClearEffect;
	[SerializeField]
	private GameObject uiCoopEffect;
	[SerializeField]
	private GameObject uiHitFrame;
	[SerializeField]
	private GameObject uiCriticalHitFrame;
	[SerializeField]
	private UILabel uiHitNameLabel;
	[SerializeField]
	private GameObject uiDestinationMark;
	[SerializeField]
	private Transform uiEffectStringPanel;
	[SerializeField]
	private UILabel uiHudTextPrefab;
	[SerializeField]
	private Color[] hudTextColors;

	/// <summary>
	/// A popup over the battle (skill info, mini shop, pause...) blocks camera input while set.
	/// </summary>
	public bool isShowPopup;
	/// <summary>
	/// The buff detail button of the battle menu is held.
	/// </summary>
	public bool isBuffIconDetail;

	private ActionPhase uiPhase = ActionPhase.None;
	/// <summary>
	/// Widgets shown for a while, by the time they hide.
	/// </summary>
	private readonly Dictionary<GameObject, float> timedWidgets = new Dictionary<GameObject, float>();
	private readonly List<GameObject> expiredWidgets = new List<GameObject>();

	public bool isShowCharacterDetailPopup
	{
		get { return GUIManager.instance.IsOpen(WindowType.CharacterDetailPopupGUI); }
	}

	protected override void Update()
	{
		expiredWidgets.Clear();
		foreach (KeyValuePair<GameObject, float> pair in timedWidgets)
		{
			if (pair.Value <= Time.time)
				expiredWidgets.Add(pair.Key);
		}
		for (int i = 0; i < expiredWidgets.Count; ++i)
		{
			timedWidgets.Remove(expiredWidgets[i]);
			if (expiredWidgets[i] != null)
				expiredWidgets[i].SetActive(false);
		}
	}

	/// <summary>
	/// Shows the widget; with seconds above zero it hides again after that time, otherwise it stays
	/// until shown again or hidden.
	/// </summary>
	private void ShowFor(GameObject widget, float seconds)
	{
		if (widget == null)
			return;

		widget.SetActive(true);
		if (seconds > 0f)
			timedWidgets[widget] = Time.time + seconds;
		else
			timedWidgets.Remove(widget);
	}

	private void ShowLabel(UILabel label, string text, float seconds)
	{
		if (label == null)
			return;

		label.text = text;
		ShowFor(label.gameObject, string.IsNullOrEmpty(text) ? 0.01f : seconds);
	}

	private static void SetWindowOpen(WindowType windowType, bool open)
	{
		if (open)
			GUIManager.instance.OpenWindow(windowType);
		else
			GUIManager.instance.CloseWindow(windowType);
	}

	#region Turn

	private void UpdateTurnInfo()
	{
		if (uiTurnLabel != null && GameStage.instance != null)
			uiTurnLabel.text = string.Format("{0} {1}", GameStage.instance.currentTurnNo + 1, StringTableManager.GetString(UIText.CommonTurn));
	}

	public void StartCampTurn(GameCampType campType, Camp camp)
	{
		UpdateTurnInfo();
		UIText text = campType == GameCampType.Player ? UIText.CommonYourTurn : UIText.CommonEnemyTurn;
		ShowLabel(uiCampTurnLabel, StringTableManager.GetString(text), MessageSeconds);
	}

	public void EndCampTurn(GameCampType campType)
	{
		EndTurn();
		if (uiCampTurnLabel != null)
			uiCampTurnLabel.gameObject.SetActive(false);
	}

	public void StartTurn()
	{
		UpdateTurnInfo();
		ShowUIAsMoveAction();
	}

	/// <summary>
	/// The member's turn goes on after a lord skill: the battle layer comes back as it was.
	/// </summary>
	public void ResumeStartTurn()
	{
		ShowUIAsBattle();
		UpdateTurnInfo();
	}

	public void EndTurn()
	{
		uiPhase = ActionPhase.None;
		GUIManager.instance.CloseWindow(WindowType.StrategyInfoGUI);
		if (uiOccupyTitleLabel != null)
			uiOccupyTitleLabel.gameObject.SetActive(false);
		if (uiOccupyMessageLabel != null)
			uiOccupyMessageLabel.gameObject.SetActive(false);
	}

	/// <summary>
	/// The member's turn is taken back: its phase marks go and the move phase starts over.
	/// </summary>
	public void ClearTurn()
	{
		EndTurn();
		if (uiDestinationMark != null)
			uiDestinationMark.SetActive(false);
	}

	/// <summary>
	/// The stage is ready, before its start script: the battle layer and its menu and lord skill
	/// windows open and take the stage's settings; the menu's system button opens the pause menu.
	/// </summary>
	public void PreStartGame()
	{
		OpenWindow();
		ShowUIMenuAsBattle();
		MenuButtonGUI menuButtonGUI = GUIManager.instance.GetWindow<MenuButtonGUI>(WindowType.MenuButtonGUI);
		menuButtonGUI.OnMenuPopupEvent -= OnMenuPopup;
		menuButtonGUI.OnMenuPopupEvent += OnMenuPopup;
		menuButtonGUI.PreStartGame();
		GUIManager.instance.GetWindow<LordSkillGUI>(WindowType.LordSkillGUI).PreStartGame();
	}

	/// <summary>
	/// The battle starts: the menu shows the live play settings and its buttons become usable.
	/// </summary>
	public void StartGame()
	{
		GUIManager.instance.GetWindow<MenuButtonGUI>(WindowType.MenuButtonGUI).StartGame();
		GUIManager.instance.GetWindow<LordSkillGUI>(WindowType.LordSkillGUI).StartGame();
		GUIManager.instance.GetWindow<PauseInGameGUI>(WindowType.PauseInGameGUI).StartGame();
		// The helper's tag panel (it closes itself when no helper was hired).
		FriendChangeGUI friendChangeGUI = GUIManager.instance.GetWindow<FriendChangeGUI>(WindowType.FriendChangeGUI);
		friendChangeGUI.OpenWindow();
		friendChangeGUI.StartGame();
		EventGenerator.instance.UpdateGUI(GUIEventType.EnableDungeonMenu);
		RepeatPlayManager.instance.OnStartGame();
	}

	private void OnMenuPopup()
	{
		GUIManager.instance.OpenWindow(WindowType.PauseInGameGUI);
	}

	public void EndGame()
	{
		timedWidgets.Clear();
		RemoveTutorialEvent();
		isShowPopup = false;
		isBuffIconDetail = false;
		uiPhase = ActionPhase.None;

		MenuButtonGUI menuButtonGUI = GUIManager.instance.GetWindow<MenuButtonGUI>(WindowType.MenuButtonGUI);
		if (menuButtonGUI != null)
		{
			menuButtonGUI.OnMenuPopupEvent -= OnMenuPopup;
			menuButtonGUI.EndGame();
		}
		LordSkillGUI lordSkillGUI = GUIManager.instance.GetWindow<LordSkillGUI>(WindowType.LordSkillGUI);
		if (lordSkillGUI != null)
			lordSkillGUI.EndGame();
		FriendChangeGUI friendChangeGUI = GUIManager.instance.GetWindow<FriendChangeGUI>(WindowType.FriendChangeGUI);
		if (friendChangeGUI != null)
			friendChangeGUI.EndGame();

		GUIManager.instance.CloseWindow(WindowType.ActionButtonGUI);
		GUIManager.instance.CloseWindow(WindowType.BattleInfoGUI);
		GUIManager.instance.CloseWindow(WindowType.StrategyInfoGUI);
		GUIManager.instance.CloseWindow(WindowType.CharacterDetailPopupGUI);
		CloseWindow();
	}

	/// <summary>
	/// The whole player camp fell: the turn's windows close until the resurrection choice is made.
	/// </summary>
	public void ResetUIAsPlayerCampAnhilated()
	{
		EndTurn();
		isShowPopup = false;
		GUIManager.instance.CloseWindow(WindowType.ActionButtonGUI);
		GUIManager.instance.CloseWindow(WindowType.BattleInfoGUI);
		GUIManager.instance.CloseWindow(WindowType.CharacterDetailPopupGUI);
	}

	#endregion

	#region Phases of a turn

	public void ShowUIAsMoveAction()
	{
		uiPhase = ActionPhase.Move;
		GUIManager.instance.CloseWindow(WindowType.StrategyInfoGUI);
	}

	public void ShowUIAsMovingEnd()
	{
		if (uiDestinationMark != null)
			uiDestinationMark.SetActive(false);
	}

	public void ShowUIAsTargetOn(Player player)
	{
		uiPhase = ActionPhase.TargetOn;
		GUIManager.instance.CloseWindow(WindowType.StrategyInfoGUI);
		GUIManager.instance.uibattleInfo.UpdateBattleInfo(player);
	}

	/// <summary>
	/// A target is picked for the cast: the strategy markers of caster against target show.
	/// </summary>
	public void ShowUIAsCastTarget(Player player, Character target)
	{
		uiPhase = ActionPhase.Cast;
		if (target == null)
		{
			GUIManager.instance.CloseWindow(WindowType.StrategyInfoGUI);
			return;
		}
		GUIManager.instance.uiStrategyInfo.UpdateBattleInfo(player, target);
		GUIManager.instance.OpenWindow(WindowType.StrategyInfoGUI);
	}

	/// <summary>
	/// An attack plays: the battle layer and the action buttons step aside.
	/// </summary>
	public void UIAsBattle()
	{
		if (uiHudRoot != null)
			uiHudRoot.SetActive(false);
		GUIManager.instance.CloseWindow(WindowType.ActionButtonGUI);
		GUIManager.instance.CloseWindow(WindowType.StrategyInfoGUI);
	}

	/// <summary>
	/// The attack is over: the battle layer comes back; the action buttons come back for the
	/// phase the turn was in.
	/// </summary>
	public void ShowUIAsBattle()
	{
		if (uiHudRoot != null)
			uiHudRoot.SetActive(true);
		if (uiPhase != ActionPhase.None)
			GUIManager.instance.OpenWindow(WindowType.ActionButtonGUI);
	}

	public void HideUIMenuAsBattle()
	{
		SetWindowOpen(WindowType.MenuButtonGUI, false);
		SetWindowOpen(WindowType.LordSkillGUI, false);
	}

	public void ShowUIMenuAsBattle()
	{
		SetWindowOpen(WindowType.MenuButtonGUI, true);
		SetWindowOpen(WindowType.LordSkillGUI, true);
	}

	public void PartGUIActive(GameGUIType type, bool active, bool withTween = true)
	{
		GameObject part = type == GameGUIType.TURNINFO ? uiTurnInfo : uiMyKingdomButton;
		if (part == null)
			return;

		if (active && withTween)
			AnimationUtil.PlayTween(part, true, 0, true);
		else
			part.SetActive(active);
	}

	/// <summary>
	/// The options switched the battle layout (left or right hand): every battle window follows.
	/// </summary>
	public void ChangeUIMode()
	{
		GameRule.ChangeDungeonUIMode(uiAnchorObjects);

		ActionButtonGUI actionButtonGUI = GUIManager.instance.GetWindow<ActionButtonGUI>(WindowType.ActionButtonGUI);
		if (actionButtonGUI != null)
			actionButtonGUI.ChangeUIMode();
		MenuButtonGUI menuButtonGUI = GUIManager.instance.GetWindow<MenuButtonGUI>(WindowType.MenuButtonGUI);
		if (menuButtonGUI != null)
			menuButtonGUI.ChangeUIMode();
		LordSkillGUI lordSkillGUI = GUIManager.instance.GetWindow<LordSkillGUI>(WindowType.LordSkillGUI);
		if (lordSkillGUI != null)
			lordSkillGUI.ChangeUIMode();
		FriendChangeGUI friendChangeGUI = GUIManager.instance.GetWindow<FriendChangeGUI>(WindowType.FriendChangeGUI);
		if (friendChangeGUI != null)
			friendChangeGUI.ChangeUIMode();
		if (GUIManager.instance.uiStrategyInfo != null)
			GUIManager.instance.uiStrategyInfo.ChangeUIMode();
	}

	#endregion

	#region Messages and titles

	public void ShowSystemMessageOnHUD(string message, float seconds = MessageSeconds)
	{
		ShowLabel(uiSystemMessageLabel, message, seconds);
	}

	public void AddBuffTitle(bool isBuff, string title, int skillEffectId, Character owner = null)
	{
		if (string.IsNullOrEmpty(title))
			return;

		if (owner != null)
		{
			ShowHUDTextForEffectPhysical(owner, title, isBuff ? HudTextType.Heal : HudTextType.ReportDebuff, true);
			return;
		}
		ShowLabel(isBuff ? uiBuffTitleLabel : uiDebuffTitleLabel, title, MessageSeconds);
	}

	public void ShowLordSkillTitle(string skillName)
	{
		ShowLabel(uiLordSkillTitleLabel, skillName, MessageSeconds);
	}

	/// <summary>
	/// The title and message of a tile taken by a skill; the labels take the colour of the side
	/// that took it.
	/// </summary>
	public void ShowSkillTileOccupy(string title, string message, bool isPlayer, bool isShow)
	{
		Color color = isPlayer ? new Color(0f, 1f, 1f) : new Color(1f, 0f, 0f);
		if (uiOccupyTitleLabel != null)
			uiOccupyTitleLabel.color = color;
		if (uiOccupyMessageLabel != null)
			uiOccupyMessageLabel.color = color;

		float seconds = isShow ? MessageSeconds : 0.01f;
		ShowLabel(uiOccupyTitleLabel, title, seconds);
		ShowLabel(uiOccupyMessageLabel, message, seconds);
	}

	public void ShowUnderAttackNotice(string attackerName, string ownerName)
	{
		string text = string.Format("{0} : {1}", ownerName, StringTableManager.GetString(UIText.DefenseUnderAttack));
		if (!string.IsNullOrEmpty(attackerName))
			text = string.Format("{0} ({1})", text, attackerName);
		ShowLabel(uiUnderAttackLabel, text, MessageSeconds);
	}

	public void ShowWaveClearEffect()
	{
		ShowFor(uiWaveClearEffect, MessageSeconds);
	}

	public void PlayCoopWithBattle()
	{
		ShowFor(uiCoopEffect, MessageSeconds);
	}

	/// <summary>
	/// The frame of a hit: the attacker's name, in the critical frame for a critical hit.
	/// </summary>
	public void ShowUIAsHITFrame(int creatureId, bool isCritical)
	{
		CreatureData creature = CreatureDataManager.GetData(creatureId);
		if (uiHitNameLabel != null)
			uiHitNameLabel.text = creature == null ? string.Empty : creature.name;
		ShowFor(isCritical ? uiCriticalHitFrame : uiHitFrame, HudTextSeconds);
	}

	public void HideTileMark(GameMapTile tile, GUITileMarkType markType)
	{
		if (markType == GUITileMarkType.Destination && uiDestinationMark != null)
			uiDestinationMark.SetActive(false);
	}

	/// <summary>
	/// Puts a direction popup (boss appearance text and the like) on the battle layer's effect panel.
	/// </summary>
	public void AttachEffectStringPopoupManagerPanel(Transform popup)
	{
		Transform panel = uiEffectStringPanel != null ? uiEffectStringPanel : transform;
		popup.parent = panel;
		popup.localPosition = Vector3.zero;
		popup.localScale = Vector3.one;
		popup.gameObject.SetActive(true);
	}

	#endregion

	#region Floating texts

	public void ShowHUDTextForStat(Character owner, int value, string effectString, HudTextType type, bool isRise = false)
	{
		string text = value.ToString();
		if (type == HudTextType.Heal || type == HudTextType.RecoverMana)
			text = "+" + text;
		else if (type != HudTextType.Dodge)
			text = "-" + text;

		// "-1" is the caller's mark for no effect name.
		if (!string.IsNullOrEmpty(effectString) && effectString != "-1")
			text = effectString + " " + text;

		ShowHUDTextForEffectPhysical(owner, text, type, isRise);
	}

	/// <summary>
	/// A text over the character's head, coloured by its kind; it rises while it shows when asked.
	/// </summary>
	public void ShowHUDTextForEffectPhysical(Character owner, string text, HudTextType type, bool isRise)
	{
		if (owner == null || uiHudTextPrefab == null)
			return;

		CharacterAsset asset = owner.assets as CharacterAsset;
		if (asset == null)
			return;

		UILabel label = Instantiate(uiHudTextPrefab) as UILabel;
		label.text = text;
		if (hudTextColors != null && (int)type < hudTextColors.Length)
			label.color = hudTextColors[(int)type];
		asset.AttatchToHead(label.transform, 0f, 0f);
		label.gameObject.SetActive(true);

		if (isRise)
		{
			TweenPosition rise = UITweener.Begin<TweenPosition>(label.gameObject, HudTextSeconds);
			rise.from = label.transform.localPosition;
			rise.to = rise.from + new Vector3(0f, HudTextRise, 0f);
		}
		Destroy(label.gameObject, HudTextSeconds);
	}

	/// <summary>
	/// While the map-object button is held, the HUDs of the map objects show.
	/// </summary>
	public void MapObjectHud(bool show)
	{
		if (GameStage.instance == null)
			return;

		foreach (Camp camp in GameStage.instance.allCamps)
		{
			foreach (Character character in camp)
			{
				if (character is MapObject && character.assets != null && character.assets.hud != null)
					character.assets.hud.gameObject.SetActive(show);
			}
		}
	}

	#endregion

	#region Detail popup and tutorial

	public void ShowCharacterDetailPopup(Character character)
	{
		if (OnTutorialDetailInfoEvent != null && !OnTutorialDetailInfoEvent(character))
			return;

		CharacterDetailPopupGUI popup = GUIManager.instance.GetWindow<CharacterDetailPopupGUI>(WindowType.CharacterDetailPopupGUI);
		if (popup != null)
			popup.UpdatePopup(character);
	}

	public void RemoveTutorialEvent()
	{
		OnTutorialDetailInfoEvent = null;
	}

	#endregion
}
