/*
 * Members that set and read a character's placement on the map (tile, direction, angle) and its
 * visuals (HUD, speech bubble, tint, texture swap and VFX). The Reset methods put position and
 * rotation back against the tile. VFX are registered as objects but found and removed by name.
 */
using UnityEngine;

/// <summary>
/// A character's presence on the map: its tile, facing, template, HUD and attached effects.
/// </summary>
public interface ICharacterAsset : IDataContainer
{
	GameMapTile tile { get; set; }
	Color color { get; set; }
	ResourceTemplate template { get; }
	BaseHUDGUI hud { get; set; }
	SpeechBubble speechBubbleGUI { get; set; }
	bool diableRoatate { get; set; }
	float angle { get; }
	DirectionType direction { get; }

	void CreateHud();
	void AttachCharacter(Character other, bool isAttatch);
	void ResetPositionOnTile();
	void ResetRotationOnTile(DirectionType directionType);
	void LookAt(GameMapTile target);
	/// <summary>
	/// When omitted, damageType is DamageType's zero value.
	/// </summary>
	void StartTextureSwapAnimation(DamageType damageType = default(DamageType));
	void ChangeTintColor(Color changedColor);
	/// <summary>
	/// Lookup and removal take a name, while RegisterVFX takes the VFX object itself.
	/// </summary>
	AttachedVFX GetRegisteredVFX(string name);
	void RegisterVFX(AttachedVFX attachedVFx);
	void UnregisterVFX(string name);
	void UpdateAllVFXs();
	void ShowAllVFXs(bool isShow);
}
