using UnityEngine;

/// <summary>
/// The lord's info on the lobby: nickname, level and the gold, jewels and mana stones held, with
/// the shop function menu that opens from it.
/// </summary>
public class LordInfoLobbyGUI : WindowGUI
{
	[SerializeField]
	private UILabel uiNickNameLabel;
	[SerializeField]
	private UILabel uiLevelLabel;
	[SerializeField]
	private UILabel uiGoldLabel;
	[SerializeField]
	private UILabel uiCashLabel;
	[SerializeField]
	private UILabel uiManaStoneLabel;
	[SerializeField]
	private GameObject uiShopFunctionMenu;

	public void UpdateLordInfo()
	{
		LordUser user = LordUserManager.instance.lordUser;
		LordData data = LordUserManager.instance.lordData;
		uiNickNameLabel.text = user.nickName;
		uiLevelLabel.text = data.lordLevel.ToString();
		uiGoldLabel.text = user.gold.ToString();
		uiCashLabel.text = user.cash.ToString();
		uiManaStoneLabel.text = user.manaStone.ToString();
	}

	public void OpenShopFuntion()
	{
		uiShopFunctionMenu.SetActive(true);
	}
}
