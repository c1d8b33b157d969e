/*
 * A list-cell widget that shows one lord skill's icon, name and level and reports clicks through
 * OnButtonPressedEvent with the id it holds. UpdateSkillIcon stores the id and picks the data
 * source by the current stage type: guild skill data for a guild raid dungeon, crystal skills for
 * a world boss, and active skill data otherwise. It then resets every overlay to its default
 * state. Awake hooks the click and creates the reservation effect, and OnDestroy unhooks the
 * click. ReservationOff leaves the reservation marker showing while auto lord skill is on in
 * stages that allow it.
 */
using UnityEngine;

public class LordSkillIcon : cUIScrollListBase
{
	public delegate void OnButtonPressedHandler(int lordSkillId);

	/// <summary>
	/// Raised from the click handler with the current lordSkillId, which is -1 if UpdateSkillIcon
	/// was never called.
	/// </summary>
	public event OnButtonPressedHandler OnButtonPressedEvent;

	[SerializeField]	private GameObject uiOff;
	[SerializeField]	private GameObject uiSelect;
	[SerializeField]	private GameObject uiSelectInGame;
	[SerializeField]	private UISprite uiIcon;
	[SerializeField]	private UILabel uiName;
	[SerializeField]	private UILabel uiLevel;
	[SerializeField]	private GameObject uiReservation;
	[SerializeField]	private GameObject uiPlayGroup;
	[SerializeField]	private GameObject uiBackground;
	[SerializeField]	private GameObject uiLock;
	/// <summary>
	/// Created once in Awake and reparented under uiReservation, so toggling uiReservation also
	/// shows or hides the effect.
	/// </summary>
	private GameObject reservationEffect;
	/// <summary>
	/// -1 means no skill, and UpdateSkillIcon hides the whole cell for it.
	/// </summary>
	[HideInInspector]	public int lordSkillId = -1;

	void Awake()
	{
		UIEventListener.Get(this.gameObject).onClick += OnLordSkillButtonPressed;

		if (this.reservationEffect == null)
		{
			this.reservationEffect = EffectManager.PlayUIEffect(EffectId.ActionButtonOn, this.gameObject, true, true);
			// If the effect cannot be created, the field stays null and no effect is attached.
			if (this.reservationEffect == null)
				return;
			this.reservationEffect.transform.parent = uiReservation.transform;
		}
	}

	void OnEnable()
	{
	}

	void OnDisable()
	{
	}

	void Start()
	{
	}

	void OnDestroy()
	{
		UIEventListener.Get(this.gameObject).onClick -= OnLordSkillButtonPressed;
	}

	public void UpdateSkillIcon(int id)
	{
		this.lordSkillId = id;

		// For -1 the cell is hidden, and its other visuals keep whatever they showed before.
		if (this.lordSkillId == -1)
		{
			this.gameObject.SetActive(false);
			return;
		}


		// Stays -1 when no source gives a level, for example when a world boss skill is not found
		// or the active skill value is null.
		int level =-1;

		if (GameStage.instance != null && GameStage.instance.stageType == GameStageType.GuildRaidDungeon)
		{
			GuildSkillInfo data = GuildSkillInfoManager.GetData(id);

			this.uiIcon.atlas = AtlasManager.GetAtlasSelf(AtlasType.LordSkillIcon);
			this.uiIcon.spriteName = data.skillIcon;
			this.uiName.text = data.skillName;

			level = GuildSystemManager.instance.GuildSkillLevel;
		}
		else if (GameStage.instance != null && GameStage.instance.stageType == GameStageType.WorldBoss)
		{
			CrystalSkill skill = CrystalSkillManager.instance.GetSkillByCrystalSkillId(id);

			// A missing crystal skill leaves the icon and name from the previous update in place.
			if (skill != null)
			{
				this.uiIcon.atlas = AtlasManager.GetAtlasSelf(AtlasType.LordSkillIcon);
				this.uiIcon.spriteName = skill.Data.skillIcon;
				this.uiName.text = skill.Data.skillName;

				level = skill.Skilllevel;
			}
		}
		else
		{
			ActiveData data = ActiveDataManager.GetData(id);
			ActiveSkillValue activeSkillValue = LordActiveSkillManager.instance.GetActiveSkillValue(data.lordskillId);

			this.uiIcon.atlas = AtlasManager.GetAtlasSelf(AtlasType.LordSkillIcon);
			this.uiIcon.spriteName = data.iconString;

			this.uiName.text = data.name;

			if (activeSkillValue != null)
			{
				level = activeSkillValue.skillLevel;
			}
		}

		// The level is shown only outside a game stage; inside any stage the label is blanked.
		// Example: skillLevel 3 outside a stage formats LvPlusValue with 3.
		if (GameStage.instance == null)
		{
			if (Global.IsValidValue(level) == true)
				this.uiLevel.text = string.Format(StringTableManager.GetString(UIText.LvPlusValue), level);
			else
				this.uiLevel.text = string.Empty;
		}
		else

			this.uiLevel.text = string.Empty;

		// Resets the cell to its defaults: off overlay hidden, no selection, play group hidden,
		// lock hidden and reservation cleared (subject to ReservationOff's auto rule), then shows
		// the cell.
		IconOn();
		IconNoneSelect();
		PlayDirect(false);

		HideLock(false);

		ReservationOff();

		this.gameObject.SetActive(true);
	}

	public void PlayDirect(bool isActive)
	{
		if (isActive)
		{
			this.uiPlayGroup.gameObject.SetActive(true);
		}
		else
		{
			this.uiPlayGroup.gameObject.SetActive(false);
		}
	}
	public void IconOn()
	{
		this.uiOff.gameObject.SetActive(false);
	}

	public void IconOff()
	{
		this.uiOff.gameObject.SetActive(true);
		// Clearing the reservation here follows the same auto-skill exception as ReservationOff.
		ReservationOff();
	}

	public void IconSelect()
	{
		// Exactly one of the two highlights is shown: the in-game one while a stage exists, the
		// lobby one otherwise.
		if (GameStage.instance != null)
		{
			this.uiSelectInGame.SetActive(true);
			this.uiSelect.SetActive(false);
		}
		else
		{
			this.uiSelect.SetActive(true);
			this.uiSelectInGame.SetActive(false);
		}
	}

	public void IconNoneSelect()
	{
		this.uiSelectInGame.SetActive(false);
		this.uiSelect.SetActive(false);
	}

	public void ReservationOn()
	{
		this.uiReservation.SetActive(true);
	}

	public void ReservationOff()
	{
		// 영웅 스킬 자동 사용 플레이 중에는 예약 표시를 하지 않는다. 
		if (GameStage.instance != null && GameConfig.instance.isAutoLordSkill == true)
		{
			// Returns early only when auto lord skill is on: either the stage type allows auto
			// use, or the stage is a guild raid dungeon.
			if (GameRule.CanUseAutoLordSkill(GameStage.instance.stageType))
				return;
			else if (GameStage.instance.stageType == GameStageType.GuildRaidDungeon)
				return;
		}
		this.uiReservation.SetActive(false);
	}

	public void ClearIllust()
	{
		this.uiIcon.atlas = null;
	}

	public void HideBackground(bool isActive)
	{
		// The flag is passed straight to SetActive, so true shows the background.
		this.uiBackground.SetActive(isActive);
	}

	public void HideLock(bool isActive)
	{
		// True shows the lock overlay, and UpdateSkillIcon passes false.
		this.uiLock.SetActive(isActive);
	}

	private void OnLordSkillButtonPressed(GameObject go)
	{
		// The null check avoids raising the event when nothing has subscribed.
		if (OnButtonPressedEvent != null)
			OnButtonPressedEvent(this.lordSkillId);
	}
}
