using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Fixed values of the game: versions and addresses, layers, screen positions and rule constants.
/// </summary>
public static class GameDefs
{
	#region Versions and addresses

	public const string GameVersion = "1.0.0";
	/// <summary>Folder of the current data on the patch server.</summary>
	public const string DataVersion = "1";
	/// <summary>Folder of the current voice pack on the patch server.</summary>
	public const string VoiceVersion = "1";
	public const string GooglePlayUrl = "market://details?id=com.example.tactics";

	/// <summary>
	/// Set at sign-in: false when the sign-in service answers the "hongCheck" mark, else true.
	/// </summary>
	public static bool isHongCheck = false;

	public static string nativePlatformOptionFilePath
	{
		get { return Global.defaultDataPath + "/nativePlatformOption"; }
	}

	#endregion

	#region Layers

	/// <summary>Layer of the map tiles.</summary>
	public const int tileRayMask = 8;
	/// <summary>Ray mask that hits only the map tiles.</summary>
	public const int tileTouchRayMask = 1 << tileRayMask;
	/// <summary>Ray mask of every layer but the engine's "Ignore Raycast" (2).</summary>
	public const int ignoreRayMask = ~(1 << 2);
	/// <summary>The battle camera draws every layer but the UI layer (5).</summary>
	public const int gameCameraRayMask = ~(1 << 5);

	#endregion

	#region Positions and looks

	/// <summary>Popups stand at this depth in front of the windows.</summary>
	public static readonly Vector3 PopupPosition = new Vector3(0f, 0f, -100f);
	/// <summary>A place out of every camera's view.</summary>
	public static readonly Vector3 InfinityPosition = new Vector3(100000f, 100000f, 100000f);
	/// <summary>The lobby shows models this many times their battle size.</summary>
	public const float modelScaleMultiInLobby = 400f;
	/// <summary>Euler rotation a model in a view window turns to face the camera.</summary>
	public static readonly Vector3 CreatureViewRotation = new Vector3(0f, 180f, 0f);
	/// <summary>Tint of units that can no longer act this turn.</summary>
	public static readonly Color TintColorOfNonactableCharacter = new Color(0.5f, 0.5f, 0.5f, 1f);

	#endregion

	#region Rules

	/// <summary>Critical damage rate before bonuses (150%).</summary>
	public const float BaseCDR = 1.5f;
	/// <summary>Damage rate bonus on a tile of the unit's own moving type.</summary>
	public const float DamageRateBonusWithMovingType = 0.2f;
	/// <summary>Damage rate of cooperative attacks in PVP (ordinary ones deal 1.0).</summary>
	public const float CoopDamageRateInPVP = 0.5f;

	/// <summary>Shop items that buy back a region's entry count, by recharges done so far.</summary>
	public static readonly int[] RegionLeftCountRechargeCost = { 0x280001, 0x280002, 0x280003, 0x280004, 0x280005 };
	/// <summary>Shop items that buy back a dungeon's entry count, by recharges done so far.</summary>
	public static readonly int[] DungeonLeftCountRechargeCost = { 0x280011, 0x280012, 0x280013, 0x280014, 0x280015 };

	/// <summary>Daily regions where rock, scissors and paper material creatures are caught.</summary>
	public const int RegionRock = (int)DailyRegionType.RockCooCoo;
	public const int RegionScissor = (int)DailyRegionType.ScissorCooCoo;
	public const int RegionPaper = (int)DailyRegionType.PaperCooCoo;
	public static readonly int[] CoocooRegionID = { RegionRock, RegionScissor, RegionPaper };

	/// <summary>Daily regions where equipment is smelted.</summary>
	public const int RegionSmeltWeapon = (int)DailyRegionType.WeaphonSmelt;
	public const int RegionSmeltShield = (int)DailyRegionType.ShieldSmelt;
	public const int RegionSmeltAccessary = (int)DailyRegionType.AccessorySmelt;
	public const int RegionSmelt = (int)DailyRegionType.Equip;

	/// <summary>The daily delivery products a lord can hold at once (each with its renewal).</summary>
	public static readonly List<MonthlyDeliveryType> DailyCoocooList = new List<MonthlyDeliveryType> { MonthlyDeliveryType.Normal, MonthlyDeliveryType.Premium };

	/// <summary>Codes of the world boss contribution activities, by the activity's index.</summary>
	public static readonly int[] ContributeActivityId = { 1, 2, 3, 4, 5 };

	#endregion
}
