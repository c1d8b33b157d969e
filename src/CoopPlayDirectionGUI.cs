using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The cooperative attack direction: the portraits of the members joining the attack, played in
/// with the window's tweens.
/// </summary>
public class CoopPlayDirectionGUI : WindowGUI
{
	[SerializeField]
	private UISprite[] uiMemberPortraits;

	public void StartDirection(List<Character> coopMembers)
	{
		for (int i = 0; i < uiMemberPortraits.Length; ++i)
		{
			bool isShown = i < coopMembers.Count;
			uiMemberPortraits[i].gameObject.SetActive(isShown);
			if (!isShown)
				continue;

			CreatureData creature = CreatureDataManager.GetData(coopMembers[i].data.id);
			string icon = creature == null ? string.Empty : creature.creatureIcon;
			uiMemberPortraits[i].atlas = AtlasManager.GetAtlasAsCreatureIcon(AtlasType.PlayerIcon, icon);
			uiMemberPortraits[i].spriteName = icon;
		}
		OpenWindow();
	}

	public void StartCoopAnimaition()
	{
		AnimationUtil.PlayTweenWithChildren(gameObject, true);
	}
}
