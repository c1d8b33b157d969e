/*
 * Reward popup element that shows the creature unlocked at an intimacy index of an owned creature.
 * The manager calls UpdateFriendly to fill it and keeps it only on success. PlayDirect runs the
 * base tutorial handling, then the sound and tween. OnCompleteDisappearTweenPosition ends it
 * through the base completion, which destroys it.
 */
using UnityEngine;

public class RebirthRewardDirectFriendlyElement : LevelUPRewardDirectBaseElement
{
	[SerializeField] private UISprite	uiFriendSprite;
	[SerializeField] private UILabel	uiCreatureTitle;
	[SerializeField] private UILabel	uiCreatureName;
	[SerializeField] private UILabel	uiPopupTitle;

	void Awake()
	{
		uiPopupTitle.text = StringTableManager.GetString(UIText.CommonFriendly);
	}
	void OnEnable() { }
	void OnDisable() { }
	// Use this for initialization
	void Start () { }
	void OnDestroy() { }

	public override RewardPopupDirectionType GetRewardPopupDirectionType()
	{
		return RewardPopupDirectionType.CreatureFriendly;
	}

	/// <summary>
	/// Returns false when the instance is no longer in the inventory or the unlocked creature has
	/// no data; the caller then does not queue this element.
	/// </summary>
	public bool UpdateFriendly(long instanceID, int index)
	{
		InventoryCreatureData invenData = InventoryCreatureManager.instance.GetItem(instanceID);
		if(invenData == null)
			return false;

		int creatureID = IntimacyDataManager.GetCreatureIDAtIndex(invenData.dataId, index);
		CreatureData creatureData = CreatureDataManager.GetData(creatureID);
		if(creatureData == null)
			return false;

		InventoryCreatureData invenCreatureData = InventoryCreatureManager.instance.GetItemAsSameCreature(creatureData.creatureId);
		// If the player owns the same creature, that copy's illustration is used. Otherwise the
		// illustration is built from the creature icon at Normal grade.
		string illustSpriteName = invenCreatureData != null? invenCreatureData.illustName : GameRule.GetCreatureIllustSpriteName( creatureData.creatureIcon, (int)GradeType.Normal );
		uiFriendSprite.atlas = AtlasManager.GetAtlasAsCreatureIcon(AtlasType.PlayerIcon, illustSpriteName);
		uiFriendSprite.spriteName = illustSpriteName;
		
		uiCreatureTitle.text = creatureData.title;
		uiCreatureName.text = creatureData.name;

		return true;
	}
	public override void PlayDirect()
	{
		base.PlayDirect();

		SoundManager.PlaySFX(UISoundType.ResultPopup, this.gameObject);
		AnimationUtil.PlayTween(this.gameObject, true, 0, true);
	}
	/// <summary>
	/// Must run exactly once per play: completion restores any tutorial lock, notifies the manager
	/// and destroys this object.
	/// </summary>
	public void OnCompleteDisappearTweenPosition()
	{
		OnCompleteDirect();
	}
}
