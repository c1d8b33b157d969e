/*
 * Shows one day cell of an attendance calendar. SetReward fills the cell: it picks the reward icon
 * through SetCustomReward, writes the day label and chooses between two label and effect sets by
 * index parity. It then sets the reward text and calls SetChecked, which shows the checked mark
 * and off-day marker and sets the sprite alphas. SetChecked is public and can also be called on
 * its own with isToday true, which runs the tweens for the current day.
 */
using System;
using UnityEngine;

public class EventAttendanceElement : WindowGUI
{
	[SerializeField]
	private GameObject checkedDay;

	[SerializeField]
	private UILabel dayCount;

	[SerializeField]
	private UILabel dayCount2;

	[SerializeField]
	private GameObject rewardEffect;

	[SerializeField]
	private GameObject rewardEffect2;

	[SerializeField]
	private UILabel checkDayCount;

	[SerializeField]
	private UILabel rewardText;

	[SerializeField]
	private UISprite rewardIcon;

	[SerializeField]
	private UISprite rewardSetIcon;

	[SerializeField]
	public GameObject rootOfEffect;

	[SerializeField]
	private UISprite dayTable;

	[SerializeField]
	private GameObject offObject;

	[SerializeField]
	private GameObject flagCooCooGo;

	[SerializeField]
	private GameObject[] animationObjects;

	private RewardType rewardType;

	private int count;

	private int code;

	private int value;

	private readonly float iconScale = 1f;

	public void SetChecked(bool check, bool isLastMarkCheckDay, bool isOffday, bool isToday = false)
	{
		// Unchecked days only toggle the checked and off-day objects; animation objects keep their
		// state.
		if (check)
		{
			if (this.animationObjects != null)
			{
				for (int i = 0; i < this.animationObjects.Length; i++)
				{
					if (!(this.animationObjects[i] == null))
					{
						TweenScale component = this.animationObjects[i].GetComponent<TweenScale>();
						if (component != null)
						{
							// Tweens run only on today's cell and are disabled on every other
							// checked cell.
							component.enabled = isToday;
						}
						TweenAlpha component2 = this.animationObjects[i].GetComponent<TweenAlpha>();
						if (component2 != null)
						{
							component2.enabled = isToday;
						}
						TweenHelper component3 = this.animationObjects[i].GetComponent<TweenHelper>();
						if (component3 != null)
						{
							component3.enabled = isToday;
						}
						UISprite component4 = this.animationObjects[i].GetComponent<UISprite>();
						if (!(component4 == null))
						{
							// On the last marked day, Bg_Table sprites go fully transparent and
							// others keep their alpha. On other days that are not today, Bg_Table
							// is 0.7 and the rest are 1. Today's cell, when it is not the last
							// marked day, keeps its current alphas.
							if (isLastMarkCheckDay)
							{
								if (this.animationObjects[i].name.Contains("Bg_Table"))
								{
									component4.alpha = 0f;
								}
							}
							else if (!isToday)
							{
								if (this.animationObjects[i].name.Contains("Bg_Table"))
								{
									component4.alpha = 0.7f;
								}
								else
								{
									component4.alpha = 1f;
								}
							}
						}
					}
				}
			}
			this.checkedDay.SetActive(true);
			this.offObject.SetActive(isOffday);
		}
		else
		{
			this.checkedDay.SetActive(false);
			this.offObject.SetActive(isOffday);
		}
	}

	private void SetCustomReward(int index, RewardType rewardType, string spriteName)
	{
		// displayname is parsed as a hex creature id. When no creature data matches, rewardIcon is
		// left unchanged while rewardSetIcon is still hidden.
		if (rewardType == RewardType.HeroPackage)
		{
			this.rewardSetIcon.gameObject.SetActive(false);
			int id = DataFunc.ConvertHexU32(spriteName);
			CreatureData data = CreatureDataManager.GetData(id);
			if (data != null)
			{
				string creatureIcon = data.creatureIcon;
				this.rewardIcon.atlas = AtlasManager.GetAtlasAsCreatureIcon(AtlasType.PlayerIcon, creatureIcon);
				this.rewardIcon.spriteName = creatureIcon;
				this.rewardIcon.gameObject.SetActive(true);
			}
		}
		else if (rewardType == RewardType.Costume)
		{
			this.rewardSetIcon.gameObject.SetActive(false);
			// Costume names are used directly as the sprite name in the player icon atlas.
			this.rewardIcon.atlas = AtlasManager.GetAtlasAsCreatureIcon(AtlasType.PlayerIcon, spriteName);
			this.rewardIcon.spriteName = spriteName;
			this.rewardIcon.gameObject.SetActive(true);
		}
		else if (rewardType == RewardType.GachaSet)
		{
			// Only GachaSet uses rewardSetIcon; every other type shows rewardIcon and hides the
			// set icon.
			this.rewardIcon.gameObject.SetActive(false);
			this.rewardSetIcon.atlas = AtlasManager.GetAtlasAsAtalsTableAttendanceSprite(spriteName, string.Empty);
			this.rewardSetIcon.spriteName = SpriteManager.GetSpriteAsAtlasTableDisplay(spriteName, string.Empty);
			this.rewardSetIcon.gameObject.SetActive(true);
		}
		else
		{
			this.rewardSetIcon.gameObject.SetActive(false);
			this.rewardIcon.atlas = AtlasManager.GetAtlasAsAtalsTableAttendanceSprite(spriteName, string.Empty);
			this.rewardIcon.spriteName = SpriteManager.GetSpriteAsAtlasTableDisplay(spriteName, string.Empty);
			this.rewardIcon.gameObject.SetActive(true);
		}
	}

	public void SetReward(int index, int attendanceCheck, RewardType rewardType, int desc, string displayname, int code, int value, bool check, bool isOffday)
	{
		this.SetCustomReward(index, rewardType, displayname);
		// index is zero-based, so index 0 is labelled 1 followed by the CommonDay text.
		string text = string.Format("{0}{1}", index + 1, StringTableManager.GetString(UIText.CommonDay));
		this.checkDayCount.text = text;
		this.dayCount.text = text;
		this.dayCount.gameObject.SetActive(true);
		if (this.rewardEffect != null)
		{
			this.rewardEffect.gameObject.SetActive(true);
		}
		// When the second label and effect exist, even indexes keep the first set and odd ones
		// switch to the second. For example, index 3 shows "4" plus the day text on dayCount2.
		// Without them only the first set shows.
		if (this.dayCount2 != null && this.rewardEffect2 != null)
		{
			this.dayCount2.text = text;
			if (index % 2 == 0)
			{
				this.dayCount2.gameObject.SetActive(false);
				this.rewardEffect2.gameObject.SetActive(false);
			}
			else
			{
				this.dayCount.gameObject.SetActive(false);
				this.rewardEffect.gameObject.SetActive(false);
				this.dayCount2.gameObject.SetActive(true);
				this.rewardEffect2.gameObject.SetActive(true);
			}
		}
		this.rewardText.text = StringTableManager.instance.GetDataId(DataFunc.ConverHexToDec(desc));
		if (index == 7)
		{
			this.dayTable.color = new Color(0.345f, 1f, 0.698f);
		}
		// The cell whose index equals attendanceCheck is treated as the last marked day. isToday
		// is false on this path, so the tweens are turned off.
		bool flag = index == attendanceCheck;
		this.SetChecked(check, flag, isOffday, false);
	}
}
