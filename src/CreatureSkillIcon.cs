/*
 * Shows one skill as a clickable icon with a lock grade, passive marker, level label, max-level
 * badge and level-up badge, and forwards touches as events that carry the icon itself.
 * UpdateDisplay resets the availability state and both badges, so UpdateLevel and
 * UpdatePossibleLevelUP must be called after it. UpdatePossibleLevelUP compares against the level
 * and maximum stored by the last UpdateLevel call.
 */
using UnityEngine;

public class CreatureSkillIcon : MonoBehaviour
{
	public delegate void OnSkillIConClickHandler(CreatureSkillIcon icon);
	public event OnSkillIConClickHandler OnSkillIConClickEvent;
	
	public delegate void OnSkillIConPressHandler(CreatureSkillIcon icon, bool state);
	public event OnSkillIConPressHandler OnSkillIConPressEvent;

    [SerializeField] private UISprite uiIllust;
    [SerializeField] private SpriteOnOff uiOnOff;
    [SerializeField] private GameObject uiPassive;
    [SerializeField] private GameObject uiSelect;			// selected skill --> active
    [SerializeField] private GameObject uiSelectOff;			// selected skill --> inactive
    [SerializeField] private GameObject uiCanLevelup;
    [SerializeField] private GameObject uiMaxLevel;
    [SerializeField] private GradesGroupGUI uiLockGrade;
    [SerializeField] private UILabel uiLevel;
	
	private string instanceID;
    [HideInInspector]
    public SkillData curSkillData;
    [HideInInspector]
    public int curIndex = -1;

    private int skillLevel = -1;
    private int skillMaxLevel = -1;
	
	/// <summary>
	/// Only the Off state counts; the None state set by UpdateDisplayInactive reads as not
	/// impossible.
	/// </summary>
	public bool IsImpossible { get { return uiOnOff.state == ButtonState.Off; } }
	
	void Awake()
	{
	}
	
	void OnEnable()
	{
		UIEventListener.Get(this.gameObject).onClick += OnClickIcon;
		UIEventListener.Get(this.gameObject).onPress += OnPressIcon;
	}

	void OnDisable()
	{
		UIEventListener.Get(this.gameObject).onClick -= OnClickIcon;
		UIEventListener.Get(this.gameObject).onPress -= OnPressIcon;
	}
	
	// Use this for initialization
	void Start ()
	{
	}
	
	void OnDestroy()
	{
	}
	
	///////////////////////
	// Public Section
	
	public void UpdateDisplay(SkillData data, int index)
	{
		this.curSkillData = data;
		this.curIndex = index;
		
		// A null skill hides the whole icon, though the data and index are still stored.
		if (curSkillData == null)
		{
			this.gameObject.SetActive(false);
			return;
		}

		//반복적인 get 호출 코드를 개선하기 위해서 여기서 먼저 get 함.
		
		LearnSkillTable learnSkillTable = LearnSkillTableManager.instance.GetLearnSkillbySkillIndex(index);
		
		// Skills with a learn table row show the grade needed to unlock them; others hide the lock
		// marker.
		if(learnSkillTable == null)
		{
			uiLockGrade.gameObject.SetActive(false);
		}
		else
		{
			uiLockGrade.UpdateDisplay(learnSkillTable.grade);
		}
		
		// Awakening skill icons come from the creature icon atlas; other skills use an atlas
		// looked up from the icon name.
		if (data.IsAwakeningSkill)
			uiIllust.atlas = AtlasManager.GetAtlasAsCreatureIcon(AtlasType.PlayerIcon, data.iconName);
		else
			uiIllust.atlas = AtlasManager.GetAtlasSelf(AtlasManager.GetAtlasAsSkillIconName(data.iconName));
		uiIllust.spriteName = data.iconName;
		
		// skillType 1 hides the passive marker; every other value shows it.
		if(data.skillType == 1)
			uiPassive.gameObject.SetActive(false);
		else
			uiPassive.gameObject.SetActive(true);
		
		// Each refresh returns the icon to the usable On state and clears both badges.
		UpdateDisplayAtImpossible(false);
		
		uiMaxLevel.SetActive(false);
	 	uiCanLevelup.SetActive(false);
		
		this.gameObject.SetActive(true);
	}
	
	public void UpdateDisplayAtSelect(bool select)
	{
		uiSelect.SetActive(select);
	}

	public void UpdateDisplayAtNotUseInAuto(bool notUseInAuto)
	{
		uiSelectOff.SetActive(notUseInAuto);
	}

	public void UpdateDisplayAtImpossible(bool impossible)
	{
		if (impossible)
		{
			uiOnOff.state = ButtonState.Off;
		}
		else
		{
			uiOnOff.state = ButtonState.On;
		}
	}
	
	public void UpdateDisplayInactive()
	{
		uiOnOff.state = ButtonState.None;
	}
	
	public void HideBoxCollider(bool isHide)
	{
		// Turning off the collider stops the icon from receiving touches, because the listener's
		// click and press come through it.
		BoxCollider collider = GetComponent<BoxCollider>();
		
		if(collider == null)
		{
			return;
		}
		
		if(isHide == true)
		{
			collider.enabled = false;
		}
		else
		{
			collider.enabled = true;
		}
	}
	
	public void UpdateLevel(int level, int maxLevel = -1)
	{
		skillLevel = level;
		// Both values are kept for UpdatePossibleLevelUP.
		skillMaxLevel = maxLevel;

		if(Global.IsInvalidValue(level))
		{
			uiLevel.gameObject.SetActive(false);
		}
		else
		{
			uiLevel.text = string.Format(StringTableManager.GetString(UIText.LvPlusValue), level);

			// At or above a valid maximum, the max badge replaces the level label; for example,
			// level 5 with maxLevel 5.
			if(Global.IsValidValue(skillMaxLevel) && level >= skillMaxLevel)
			{
				uiMaxLevel.SetActive(true);
				uiLevel.gameObject.SetActive(false);
			}
			else
			{
				uiMaxLevel.SetActive(false);
				uiLevel.gameObject.SetActive(true);
			}
		}
	}
	
	public void UpdatePossibleLevelUP(bool possibleLevelup)
	{
		// The badge needs both the flag and room to grow. Level 3 with max 5 shows it and level 5
		// with max 5 does not. Before any UpdateLevel call both values are -1, so it stays hidden.
		if (possibleLevelup && skillLevel < skillMaxLevel)
		{
			uiCanLevelup.SetActive(true);
		}
		else
		{
			uiCanLevelup.SetActive(false);
		}
	}

	public void ClearIllust()
	{
		uiIllust.atlas = null;
	}
    
    //Event Section
	///////////////////////
	// Private Section

	void OnClickIcon(GameObject go)
	{
		// Raised only when at least one listener is registered.
		if (OnSkillIConClickEvent != null)
		{
			OnSkillIConClickEvent(this);
		}
	}

	void OnPressIcon(GameObject go, bool state)
	{
		if (OnSkillIConPressEvent != null)
		{
			OnSkillIConPressEvent(this, state);
		}
	}
}
