/*
 * Fills a serializable set-equipment event entry from one ShopSetEquipEvent record, converting hex
 * code strings to ints through DataFunc.ConvertHexU32 and parsing the five set group codes as
 * decimal integers.
 */
using System;

[Serializable]
public class ShopEventSetEquip
{
	public int eventNumber;

	public int shopID;

	public int setGroupID1;

	public int setGroupID2;

	public int setGroupID3;

	public int setGroupID4;

	public int setGroupID5;

	public string iconName;

	public int titleID;

	public int isOnEvent;

	public int eventTitleStringID;

	public int eventDescriptionStringID;

	public string eventImage;

	public string bannerImage;

	public int bannerTitle;

	public void UpdateShopEventSetEquip(ShopSetEquipEvent shopSetEquipEvent)
	{
		eventNumber = shopSetEquipEvent.event_no;
		shopID = DataFunc.ConvertHexU32(shopSetEquipEvent.shop_code);
		iconName = shopSetEquipEvent.shop_icon;
		// int.TryParse sets the target to 0 when the text is null, empty or not a plain decimal
		// integer, so an unparsable group code becomes 0 instead of throwing.
		if (!int.TryParse(shopSetEquipEvent.set_group_code_01, out setGroupID1))
		{
		}
		if (!int.TryParse(shopSetEquipEvent.set_group_code_02, out setGroupID2))
		{
		}
		if (!int.TryParse(shopSetEquipEvent.set_group_code_03, out setGroupID3))
		{
		}
		if (!int.TryParse(shopSetEquipEvent.set_group_code_04, out setGroupID4))
		{
		}
		if (!int.TryParse(shopSetEquipEvent.set_group_code_05, out setGroupID5))
		{
		}
		// Title and string IDs go through the hex converter, unlike the decimal group codes above.
		titleID = DataFunc.ConvertHexU32(shopSetEquipEvent.title_label);
		isOnEvent = shopSetEquipEvent.event_on;
		eventTitleStringID = DataFunc.ConvertHexU32(shopSetEquipEvent.event_title);
		eventDescriptionStringID = DataFunc.ConvertHexU32(shopSetEquipEvent.event_desc);
		eventImage = shopSetEquipEvent.popup_image;
		bannerImage = shopSetEquipEvent.banner_image;
		bannerTitle = shopSetEquipEvent.banner_title;
	}
}
