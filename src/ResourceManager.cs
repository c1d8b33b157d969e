/*
 * Central loader and factory for the game's visual assets. It turns directory constants and asset
 * names into asset bundle paths under Global.defaultDataPath, loads prefabs, text and audio
 * through AssetBundleManager, and remembers each loaded object in a static dictionary keyed by
 * bundle path and asset name. Factory methods build on that loader to instantiate tile marks and
 * effects, characters, lobby models, map objects and soul gear, while GUI prefabs come from
 * Resources and try a "_CN"-suffixed variant before the plain name. SetEquipment dresses a spawned
 * character with weapon glow, tweens and soul gear, and effects spawned outside dungeons are
 * tracked in a list that counted deactivate and activate requests hide and show together. Most
 * helpers are static but read inspector arrays and that list through instance, so one
 * ResourceManager must exist in the scene.
 */
using System.Collections.Generic;
using System.Collections;
using System;
using System.IO;
using System.Diagnostics;
using System.Reflection;
using UnityEngine;
using NLibCs;
using Debug = UnityEngine.Debug;

using Vectrosity;

/// <summary>
/// One component of this type must be present in the scene: every static helper that touches
/// inspector data or the lobby effect list goes through instance, which locates this object on
/// first use.
/// </summary>
public class ResourceManager : MonoBehaviour
{
	public AllStrategiesDirectingParams allStrategiesDirectingParams = new AllStrategiesDirectingParams();
	/// <summary>
	/// Static, so the cache outlives any single manager object and any scene. LoadAssetBundle fills
	/// it under keys of the form "bundlePath/assetName", and only ClearLoadedAssetBundles empties
	/// it.
	/// </summary>
	static Dictionary<string, UnityEngine.Object> assetLoadedCache = new Dictionary<string, UnityEngine.Object>();

	[SerializeField]
	UISprite[] _tileIconPrefabs	= new UISprite[(int)TileAttribute.Count];
	public UISprite[] tileIconPrefabs { get { return _tileIconPrefabs; } }

	[SerializeField]
	Color[] _tileColors			= new Color[(int)TileAttribute.Count];
	public Color[] tileColors { get { return _tileColors; } }

	[SerializeField]
	Color[] potentialGradeColors = new Color[(int)PotentialGradeType.Max];
	[SerializeField]
	Color[] jobTypeColors = new Color[(int)JobType.Max];
	[SerializeField]
	Color[] equipQualityColors = new Color[(int)EquipQuality.Max];
	[SerializeField]
	Color[] combatPowerColors = new Color[(int)CombatPowerColors.Count];

	/// <summary>
	/// Default node under which SetEquipment parents non-weapon soul gear; the lookup ignores case.
	/// </summary>
	static string SoulGearParentNameSpine = "Bip001 Spine";
	/// <summary>
	/// Used instead of the spine node when the soul gear's lowercased prefab name contains "_pet_";
	/// soul gear placed here also gets its local position reset to zero.
	/// </summary>
	static string SoulGearParentNamePetDummy = "PetDummy";

	[SerializeField]
	private Color equipTranscendColor;

	[SerializeField]
	private UIFont _systemFontPrefab;
	/// <summary>
	/// Static shortcut that reads the inspector field through instance, so it needs the scene
	/// object to exist.
	/// </summary>
	public static UIFont systemFontPrefab { get { return instance._systemFontPrefab; } }

	/// <summary>
	/// Downloaded textures keyed by image name only. OnDownloadTexture fills it, DownloadTexture
	/// answers from it without a network request, and RemoveDownloadText removes and destroys an
	/// entry.
	/// </summary>
	private Dictionary<string, Texture2D> downloadTextures = new Dictionary<string, Texture2D>();

	// 캐릭터 주시 증가
	[SerializeField]
	private AnimationCurve _characterTouchCurve;
	public AnimationCurve characterTouchCurve { get { return _characterTouchCurve; } }

	/// <summary>
	/// Backing field for the lazily loaded equipment tween template; it holds the component on the
	/// cached bundle prefab, which is cloned and never placed in the scene itself.
	/// </summary>
	private ETCEquipmentEffectTween _etcEquipmentEffectTween = null;
	/// <summary>
	/// The first read loads the "ETC_EquipmentEffectTween" prefab from the effect bundle folder;
	/// later reads return the stored component. SetEquipment and CreateSoulGearEffectTween
	/// instantiate copies of it.
	/// </summary>
	private ETCEquipmentEffectTween etcEquipmentEffectTween
	{
		get
		{
			if (_etcEquipmentEffectTween == null)
			{
				_etcEquipmentEffectTween = ResourceManager.instance.GetEquipAttachEffect("ETC_EquipmentEffectTween");
			}
			return _etcEquipmentEffectTween;
		}
	}

	/// <summary>
	/// Number of outstanding deactivate requests. Lobby effects stay hidden while it is above zero;
	/// RequestDeactive raises it, RequestActive lowers it and clamps it back to zero.
	/// </summary>
	int deactiveLobbyCharacterEffectRequestCount = 0;
	/// <summary>
	/// Effect objects spawned outside dungeons. Entries can be destroyed elsewhere, which makes
	/// them compare equal to null, so the add, remove and request methods prune them lazily.
	/// </summary>
	List<GameObject> lobbyCharacterEffectList = new List<GameObject>();

	/// <summary>
	/// Bundle directories are appended directly after Global.defaultDataPath, so they start with a
	/// slash. With underscore splitting, prefab "Knight_02" in this folder resolves to
	/// defaultDataPath + "/Resources/Character/Player/Knight.unity3d".
	/// </summary>
	public static readonly string PlayerPrefabDirectory			= "/Resources/Character/Player";
	public static readonly string SoulGearPrefabDirectory		= "/Resources/Character/SoulGear/Prefab";
	public static readonly string MonsterPrefabDirectory		= "/Resources/Character/Monster";
	public static readonly string LordPrefabDirectory			= "/Resources/Character/Lord";
	public static readonly string MapObjectPrefabDirectory		= "/Resources/MapObject";
	public static readonly string CharacterSFXDirectory			= "Sound/SFX/Character/";
	/// <summary>
	/// Followed in GetDungeonTextAsset by the region path from GameStage, which is why it ends with
	/// a slash.
	/// </summary>
	public const string GameDataResPath							= "/Resources/GameData/";
	public const string TutorialDataPath						= "/Resources/Tutorial/";

	// Slots of PathOfTileComponentPrefabs, in its order.
	public enum PrefabType
	{
		Tile,
		Decoration,
		DecorationObject,
		Ground
	}

	/// <summary>
	/// Order must match the PrefabType enum above, so (int)PrefabType can index this array.
	/// </summary>
	public static readonly string[] PathOfTileComponentPrefabs = { "/Resources/Map/Component/Tile",	
														"/Resources/Map/Component/Decoration",
														"/Resources/Map/Component/GameObject",
														"/Resources/Map/Component/Ground" };

	public const string		InputTilePath						= "Map/Component/Resources/Input/InputTile";
	public const string		TileMarkPath						= "/Resources/Map/Component/Mark";


	public const string		OpeningMoviePath					= "/Resources/Movie/OpeningMovie_CN";
	public const string		EpilogueMoviePath					= "/Resources/Movie/EpilogueMovie";
	public const string		GuildSenarioMoviePath				= "/Resources/Movie/GuildSenarioMovie";
	public const string		BridgeScenarioMoviePath				= "/Resources/Movie/BridgeScenarioMovie";

	public const string		VideoPath							= "/Resources/Video";

	public const string      resTutorialButtonFileName			= "/Resources/OpeningMovie";

	/// <summary>
	/// These three name folders under Resources, loaded with Resources.Load in GetSoundClip, so
	/// they carry no "/Resources" prefix and no leading slash, unlike the bundle directories below.
	/// </summary>
	public static readonly string SoundBGMGameTitle				= "DefineResources";
	public static readonly string SoundUIEffectDefine			= "DefineResources";
	public static readonly string SoundIntroVoice				= "DefineResources/Voice_CN";

	/// <summary>
	/// Bundle directories for the remaining sound types; GetSoundClip combines them with the sound
	/// name through GetAssetBundlePath.
	/// </summary>
	public static readonly string	SoundBGMDirectory			= "/Resources/Sound/BGM";
	public static readonly string	SoundUIEffectDirectory		= "/Resources/Sound/UI";
	public static readonly string	SoundSFXOfCreature			= "/Resources/Sound/SFX/Common";
	public static readonly string	SoundSFX					= "/Resources/Sound/SFX/Skill_CN";
	public static readonly string	SoundVoice					= "/Resources/Sound/Voice";

	public const string	CharacterLowQualityShader				= "MatCap/Vertex/Textured Multiply";
	public const string	CharacterHighQualityShader				= "MatCap/Vertex/Textured Multiply with Outline";
	public const string	CharacterHighQualityUVShader			= "MatCap/Vertex/Textured Multiply with Outline and UV";

	public const string ResourceVersionInfoFileName				= "/ResourceInfo.txt";

	public const string HeadPartName							= "Head";
	public const string BodyPartName							= "Body";
	/// <summary>
	/// SetEquipment keeps only "Soul" children whose names contain this text when it collects soul
	/// gear weapons from an earlier call.
	/// </summary>
	public const string WeaponPartName							= "Weapon";


	// 타일의 라인들에 대한 정보.
	[SerializeField]
	Material[]		_tileLineMaterials = new Material[(int)TileLineType.Count];
	public Material[] tileLineMaterials { get { return _tileLineMaterials; } }
	[SerializeField]
	Color[]			_tileLineColors = new Color[(int)TileLineType.Count];
	public Color[] tileLineColors { get { return _tileLineColors; } }
	[SerializeField]
	float[]			_tileLineWidths = new float[(int)TileLineType.Count];
	public float[] tileLineWidths { get { return _tileLineWidths; } }

	[SerializeField]
	Color	_touchSpawnColor = new Color(0.5f, 0.5f, 0.5f);
	public Color touchSpawnColor { get { return _touchSpawnColor; } }

	//UI 관련
	private const string SystemPrefabPath = "System";
	/// <summary>
	/// Folders relative to a Resources root: CreateSystemPrefab uses the System folder directly,
	/// and the GUI folders go through LoadLocalizePrefab.
	/// </summary>
	private const string GUIPath = "GUI/Game/Prefab";
	private const string TutorialGUIPath = "GUI/Game/Prefab/Tutorial";
	private const string PopupImgGUIPath = "GUI/Game/Prefab/Tutorial/PopupImage";

	/// <summary>
	/// Looks the component up on the manager's own GameObject on every read; it returns null when
	/// none is attached.
	/// </summary>
	public static TextureSwapAnimator textureSwapAnimatorTemplate
	{
		get
		{
			return instance.gameObject.GetComponent<TextureSwapAnimator>();
		}
	}

	static ResourceManager _instance = null;
	/// <summary>
	/// FindObjectOfType runs whenever the cached reference is null, which also covers a destroyed
	/// manager because Unity's equality treats destroyed objects as null. With no manager in the
	/// scene every read repeats the search and returns null, and the static helpers then fail on
	/// their first member access.
	/// </summary>
	public static ResourceManager instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType(typeof(ResourceManager)) as ResourceManager;
			}
			return _instance;
		}
	}

	/// <summary>
	/// Maps a tile attribute to the effect prefab used as its floor mark. Attributes mapped to an
	/// empty string, and any not listed, get string.Empty, which callers treat as no mark.
	/// CastableTile and CastableTileWithEnemy share the opponent asset, as do AffectedTile and
	/// AffectedTileWithEnemy.
	/// </summary>
	public static string GetTileMarkName(TileAttribute markType)
	{
		string markName = string.Empty;

		switch (markType)
		{
		case TileAttribute.MovableTile		: markName = "ETC_T_Move_01"; break;
		case TileAttribute.NonMovableTile	: markName = string.Empty; break;
		case TileAttribute.CastableTile		: markName = "ETC_T_Castrange_Opponent_01"; break;
		case TileAttribute.CastableTileWithAlly		: markName = "ETC_T_Castrange_Ally_01"; break;
		case TileAttribute.CastableTileWithEnemy	: markName = "ETC_T_Castrange_Opponent_01"; break;
		case TileAttribute.AffectedTile		: markName = "ETC_T_Affectedrange_Opponent_01"; break;
		case TileAttribute.AffectedTileWithAlly		: markName = "ETC_T_Affectedrange_Ally_01"; break;
		case TileAttribute.AffectedTileWithEnemy	: markName = "ETC_T_Affectedrange_Opponent_01"; break;
		case TileAttribute.SelectedObject	: markName = string.Empty; break;
		case TileAttribute.LockonObject		: markName = string.Empty; break;
		case TileAttribute.TransparentTile	: markName = string.Empty; break;
		case TileAttribute.AppointAttack	: markName = "ETC_T_PassiveRange_01"; break;
		case TileAttribute.OpponentAppointAttack	: markName = "ETC_T_PassiveRange_02"; break;
		case TileAttribute.AllAppointAttack : markName = "ETC_T_PassiveRange_03"; break;
		}

		return markName;
	}

	/// <summary>
	/// Reads the localScale stored on the mark prefab without instantiating it, so callers can size
	/// marks consistently. Attributes without a mark yield Vector3.one.
	/// </summary>
	public static Vector3 GetScaleOfTileMark(TileAttribute markType)
	{
		string markName = GetTileMarkName(markType);
		if (string.IsNullOrEmpty(markName))
		{
			return Vector3.one;
		}

		string prefabDirectory = string.Format("{0}/{1}", EffectManager.EffectPath, markName);

		GameObject go = LoadPrefabFromAssetBundle(prefabDirectory, markName);

		return go.transform.localScale;
	}

	// 물체의 Top, Bot Mark 생성. (각 위/아래의 숫자 의미)
	public static GameObject CreateTileMark(TileAttribute markType)
	{
		// Attribute values that Global.IsInvalidValue rejects return null before any name lookup
		// or loading.
		if (Global.IsInvalidValue((byte)markType)) { return null; }

		string markName = GetTileMarkName(markType);
		if (string.IsNullOrEmpty(markName)) { return null; }

		// The bundle and the prefab share the mark name, e.g. "ETC_T_Move_01" resolves to
		// defaultDataPath + EffectPath + "/ETC_T_Move_01.unity3d".
		string prefabDirectory = GetAssetBundlePath(EffectManager.EffectPath, markName);

		GameObject go = LoadPrefabFromAssetBundle(prefabDirectory, markName);

		// Instantiates a copy so the cached prefab, which later loads return again, stays
		// untouched.
		return Instantiate(go) as GameObject;
	}

	// 타일에 표시되는 라인에 대한 정보를 읽어들인다. 
	public static Material GetLineMaterial(TileLineType tileLineType)
	{
		// These three lookups read the inspector arrays through instance with the enum value as
		// index.
		return instance.tileLineMaterials[(int)tileLineType];
	}
	public static Color GetLineColor(TileLineType tileLineType)
	{
		return instance.tileLineColors[(int)tileLineType];
	}
	public static float GetLineWidth(TileLineType tileLineType)
	{
		return instance.tileLineWidths[(int)tileLineType];
	}

	#region 1.28 with version control

	/// <summary>
	/// Returns version information from a text file
	/// </summary>
	/// <param name="filePath">File containing version</param>
	/// <returns>Version Info (0 if fails or not exist)</returns>
	public static float GetVersionInfoFromFile(string filePath)
	{
		float returnValue = 0f;

		try
		{
			NDataReader reader = new NDataReader();

			if (reader.Load(filePath))
			{
				returnValue = (float)reader["Local"]["PatchedVersion"];
			}
		}
		catch (Exception)
		{
		}


		return returnValue;
	}
	#endregion 1.28 with version control

	// Path for AssetBundle using Street Path.
	public static string GetAssetBundlePath(string prefabDirectoryName, string prefabName, bool splitNameWithUnderscore = false)
	{
		// A prefab name that Global.IsInvalidValue rejects returns the directory string unchanged,
		// without the data path prefix or the .unity3d extension.
		if (Global.IsInvalidValue(prefabName))
		{
			return prefabDirectoryName;
		}

		// With splitting on, only the text before the first underscore names the bundle, so
		// "Knight_01" and "Knight_02" both map to Knight.unity3d while the asset itself is still
		// loaded by its full name. A name without an underscore stays whole.
		prefabName = splitNameWithUnderscore ? prefabName.Split('_')[0] : prefabName;

		return string.Format("{0}{1}/{2}.unity3d", Global.defaultDataPath, prefabDirectoryName, prefabName);
	}
	/// <summary>
	/// For bundles named by the directory path itself: "/Resources/X" becomes defaultDataPath +
	/// "/Resources/X.unity3d".
	/// </summary>
	public static string GetAssetBundlePath(string prefabDirectoryName)
	{
		return string.Format("{0}{1}.unity3d", Global.defaultDataPath, prefabDirectoryName);
	}

	/// <summary>
	/// True unless the name contains any of the listed substrings. The checks are case-sensitive,
	/// so "Hero_eyeL" is rejected while "Hero_EyeL" passes.
	/// </summary>
	public static bool IsChangableForOutline(string materialName)
	{
		bool result = false;
		result = !(materialName.Contains("eye") || 
				   materialName.Contains("Shadow") || 
				   materialName.Contains("VFX") || 
				   materialName.Contains("ETC_") || 
				   materialName.Contains("NotOutline") || 
				   materialName.Contains("Glow")
				   );
		return result;
	}

	/// <summary>
	/// Both the renderer's object name and the material name must pass the substring test; a null
	/// renderer or material answers false.
	/// </summary>
	public static bool IsChangableForOutline(Renderer renderer, Material material)
	{
		if (renderer == null || material == null) { return false; }

		return IsChangableForOutline(renderer.name) && IsChangableForOutline(material.name);
	}

	/// <summary>
	/// Runs once when the component wakes; tile color slots left black in the inspector are turned
	/// into Global.InvalidColor.
	/// </summary>
	void Awake()
	{
		for (int i = 0; i < tileColors.Length; ++i) 
		{
			if(tileColors[i] == Color.black) 
			{
				tileColors[i] = Global.InvalidColor;
			}
		}
	}

	/// <summary>
	/// LoadTileEffect returns the cached prefab or null; the copy made here is what goes into the
	/// scene.
	/// </summary>
	public static GameObject CreateTileEffect(TileAttribute effectType)
	{
		GameObject effectObject = LoadTileEffect(effectType);
		if (effectObject == null) { return null; }

		GameObject returnEffect = Instantiate(effectObject) as GameObject;

		RestoreShader(returnEffect);

		return returnEffect;
	}

	/// <summary>
	/// Maps a tile attribute to its highlight effect prefab. Ally variants share one prefab and
	/// enemy variants another; attributes mapped to string.Empty, or not listed such as
	/// AppointAttack, produce no effect.
	/// </summary>
	public static string GetTileEffectFileName(TileAttribute effectType)
	{
		string effectName = string.Empty;

		switch (effectType)
		{
		case TileAttribute.MovableTile		: effectName = string.Empty; break;
		case TileAttribute.NonMovableTile	: effectName = string.Empty; break;
		case TileAttribute.CastableTile		: effectName = string.Empty; break;
		case TileAttribute.CastableTileWithAlly		: effectName = "ETC_target_party_01"; break;
		case TileAttribute.CastableTileWithEnemy	: effectName = "ETC_target_creature_02"; break;
		case TileAttribute.AffectedTile		: effectName = string.Empty; break;
		case TileAttribute.AffectedTileWithAlly		: effectName = "ETC_target_party_01"; break;
		case TileAttribute.AffectedTileWithEnemy	: effectName = "ETC_target_creature_02"; break;
		case TileAttribute.SelectedObject	: effectName = "ETC_target_player_01"; break;
		case TileAttribute.LockonObject		: effectName = "ETC_lockon_Floor_01"; break;
		case TileAttribute.TransparentTile	: effectName = string.Empty; break;
		case TileAttribute.TeleportAffectedAlly	: effectName = "ETC_target_teleport_01"; break;
		case TileAttribute.TeleportAffectedTile	: effectName = string.Empty; break;
		}

		return effectName;
	}

	/// <summary>
	/// Returns the cached prefab itself rather than an instance, so callers must instantiate it
	/// before use; invalid attributes and attributes without an effect name give null.
	/// </summary>
	public static GameObject LoadTileEffect(TileAttribute type)
	{
		if (Global.IsInvalidValue((byte)type)) { return null; }

		string effectName = GetTileEffectFileName(type);
		if (string.IsNullOrEmpty(effectName)) { return null; }

		string effectDirectory = GetAssetBundlePath(EffectManager.EffectPath, effectName);

		GameObject goEffect = LoadPrefabFromAssetBundle(effectDirectory, effectName);

		return goEffect;
	}

	public static UISprite CreateTileIcon(TileAttribute iconType)
	{
		// Null for attribute values that Global.IsInvalidValue rejects and for slots left empty in
		// the inspector.
		if (Global.IsInvalidValue((byte)iconType)) { return null; }

		if (instance.tileIconPrefabs[(int)iconType] == null) { return null; }

		return Instantiate(instance.tileIconPrefabs[(int)iconType]) as UISprite;
	}

	public static Color GetTileColor(TileAttribute colorType)
	{
		// Invalid attributes answer white; valid ones return the inspector color, which may be
		// Global.InvalidColor after Awake.
		if (Global.IsInvalidValue((byte)colorType)) { return Color.white; }

		return instance.tileColors[(int)colorType];
	}

	public static Color GetPotentialGradeColor(int grade)
	{
		// Grades are one-based: grade 1 reads index 0 and grade Length reads the last slot, while
		// 0 or Length + 1 return white.
		if(grade < 1 || instance.potentialGradeColors.Length < grade) { return Color.white; }

		return instance.potentialGradeColors[grade - 1];
	}

	public static Color GetJobTypeColor(JobType type)
	{
		// JobType.Max answers white; every other value indexes the array directly.
		if(type == JobType.Max) { return Color.white; }

		return instance.jobTypeColors[(int)type];
	}

	public static Color GetEquipQualityColor(EquipQuality quality, bool isTranscend)
	{
		// Quality 0 returns white before the transcend check, so a quality-0 item stays white even
		// when transcended.
		if((int)quality == 0) {return Color.white; }

		if(isTranscend) { return instance.equipTranscendColor; }
		
		return instance.equipQualityColors[(int)quality];
	}

	public static Color GetCombatColor(bool isHigher)
	{
		// Slot 0 when the compared power is higher, slot 1 in every other case, including equal
		// values.
		if (isHigher) { return instance.combatPowerColors[0]; }

		return instance.combatPowerColors[1];
	}

	// 캐릭터 생성.
	// 3가지 방식에 따라 각각 3가지 types 처럼 생성.
	// Code, Demo, Inventory(AttackTeam)
	#region CreateCharacter

	// 캐릭터 생성.
	public static Character CreateCharacter(Type charType, int dataId, SpawnContainerAdditionalData specaialSpawn, bool[] isActiveEquip, InventoryCreatureData characterItem, GameObject charGo = null)
	{
		// Ruler is routed to its own builder, which needs no table data; every other type goes
		// through the creature and monster tables.
		Character character = null;

		if (charType == typeof(Ruler))
		{
			character = CreateCharacterWithRuler(charGo);
		}
		else
		{
			character = CreateCharacterWithNormal(charType, dataId, specaialSpawn, isActiveEquip, characterItem, charGo);
		}

		return character;
	}

	// 소환할 때, 없을 경우 "Ruler" 프리팹 만들어서 소환해야해.
	// 그냥 만들 경우, "meshCollider" 유발하여 Error 발생.
	private static Character CreateCharacterWithRuler(GameObject charGo = null)
	{
		// Builds a bare GameObject named "Ruler" when none is passed, reuses an existing Ruler
		// component or adds one, and initializes it with no data.
		if (charGo == null)
		{
			charGo = new GameObject("Ruler");
		}

		Character character = charGo.GetComponent<Ruler>();
		if ( character == null)
		{
			character = charGo.AddComponent<Ruler>();	
		}

		character.Init(null);


		return character;
	}


	private static Character CreateCharacterWithNormal(Type charType, int dataId, SpawnContainerAdditionalData specaialSpawn, bool[] isActiveEquip, InventoryCreatureData characterItem, GameObject charGo)
	{
		// 몬스터 레벨 제어.
		MonsterData		monsterData = MonsterDataManager.GetData(dataId);
		// Monster and NightmareNPCPlayer receive a monster table id; it is swapped for that row's
		// creature id before the creature table is read. For example, monster 5001 whose row holds
		// creatureid 120 loads creature row 120. A missing monster row aborts with null.
		if(charType == typeof(Monster) || charType == typeof(NightmareNPCPlayer))
		{
			if(monsterData == null)
			{
				return null;
			}
			dataId = monsterData.creatureid;
		}

		// Any type whose creature row is missing returns null without loading a prefab.
		CreatureData	data = CreatureDataManager.GetData(dataId);

		if (data == null)
		{
			return null;
		}

		string prefabName = data.graphicPrefeb;

		if (charGo == null)
		{
			string[] prefabDirectoryNames;

			// Player-like types search the player folder first, all others the monster folder
			// first, and both fall back to the lord folder; the first folder whose bundle yields
			// the prefab wins.
			if(charType == typeof(Player) || charType == typeof(Npc) || charType == typeof(TutorialPlayer) || charType == typeof(PVPMonster))
			{
				prefabDirectoryNames = new string[] { PlayerPrefabDirectory, MonsterPrefabDirectory, LordPrefabDirectory };
			}
			else
			{
				prefabDirectoryNames = new string[] { MonsterPrefabDirectory, PlayerPrefabDirectory, LordPrefabDirectory };
			}

			// With no GameObject supplied, the prefab is loaded and instantiated; otherwise the
			// character component is attached to the given object.
			return ResourceManager.instance.CreateCharacterGoFromPrefab(charType, dataId, specaialSpawn, characterItem, data, monsterData, prefabName, prefabDirectoryNames, isActiveEquip);
		}
		else
		{
			return ResourceManager.instance.CreatingCharacterGoFromPrefab(charType, dataId, specaialSpawn, characterItem, data, monsterData, charGo, isActiveEquip);
		}
	}

	// 주어진 프리팹으로 캐릭터 생성해서 리턴.
	// AttackTeam or Demo 에 이용.
	private Character CreatingCharacterGoFromPrefab(Type charType, int dataId, SpawnContainerAdditionalData specaialSpawn, InventoryCreatureData characterItem, CreatureData cdata, MonsterData mdata, GameObject charGo,bool[] isActiveEquip)
	{
		// Reuses a component of the requested type already on the object, otherwise adds one;
		// specialspawn is assigned before Init runs.
		if (charGo == null) return null;

		Character	character		= charGo.GetComponent(charType) as Character;
		if (character == null)
		{
			character = charGo.AddComponent(charType) as Character;
		}
		character.specialspawn = specaialSpawn;

		// Types are compared exactly, so a subclass of one of these falls through to the generic
		// Init. Player, TutorialPlayer and PVPMonster receive the inventory entry and creature
		// data, Monster and NightmareNPCPlayer receive creature and monster data, and all others,
		// including Npc, receive creature data only.
		if (charType == typeof(Player))
		{
			(character as Player).Init(characterItem, cdata);
		}
		else if(charType == typeof(TutorialPlayer))
		{
			(character as TutorialPlayer).Init(characterItem, cdata);
		}
		else if( charType == typeof(NightmareNPCPlayer) ) 
		{
			(character as NightmareNPCPlayer).Init(cdata, mdata);
		}
		else if (charType == typeof(Monster))
		{
			(character as Monster).Init(cdata, mdata);
		}
		else if(charType == typeof(PVPMonster))
		{
			(character as PVPMonster).Init(characterItem, cdata);
		}
		else
		{
			character.Init(cdata);
		}

		// Player 캐릭터만. 장비 붙힘.
		if (charType == typeof(Player) || charType == typeof(Npc) || charType == typeof(PVPMonster))
		{
			if (characterItem != null)
			{
				List<InventoryEquipmentData> equipItems = new List<InventoryEquipmentData>();
				foreach(InventoryEquipmentData each in characterItem.GetAllEquipment())
				{
					if(each == null) {continue;}
					equipItems.Add(each);
				}

				bool isHaveGradeEffect;
				// A creature without a costume passes null costume data instead of dereferencing
				// it.
				CostumeData	costumeData = characterItem.costume == null ? null : characterItem.costume.data;
				SetEquipment(charGo, cdata, costumeData, characterItem.GetActiveSoulGearTables(), characterItem, equipItems, isActiveEquip, out isHaveGradeEffect);
			}
		}

		return character;
	}
	#endregion

	// 3D 로비 캐릭터 생성. 복제 & 총 스케일 줄여서 생성. (대략 2 / 9).
	// 방장 하나만 생성하기 때문에, BattleData.Instance.isBattleMember[0]는 true 이며, 0번째 인덱스의 캐릭터를 보여준다.
	public static GameObject CreateLordPrefabInLobby(bool isAnimation = false)
	{
		// The lord's model name comes from LordUserManager, and its bundle is chosen by the name's
		// first underscore segment; the "_CN" variant is tried first inside that bundle.
		string lordPrefabFileName = LordUserManager.instance.lordData.modelPrefabName;
		string prefabDirectory = GetAssetBundlePath(LordPrefabDirectory, lordPrefabFileName, true);

		GameObject lordResource = LoadPrefabFromAssetBundle(prefabDirectory, lordPrefabFileName, true, true);
		if (lordResource == null) { return null; }

		// AddModelScale is applied to the loaded prefab before instantiation, not to the copy.
		GUIManager.instance.AddModelScale(lordResource);

		GameObject		lordGo	= Instantiate(lordResource) as GameObject;

		RestoreShader(lordGo);

		// Strips every "ETC_" descendant that UtilFunc.FindChildren returns, unregistering each
		// from the lobby effect list before destroying it so the list keeps no reference to it.
		List<GameObject> children = UtilFunc.FindChildren(lordGo.transform);
		foreach(GameObject child in children)
		{
			if(child.name.StartsWith("ETC_") == false)
			{
				continue;
			}

			ResourceManager.instance.RemoveLobbyCharacterEffect(child);
			UtilFunc.Destroy(child);
		}

		// Animation mode guarantees a PrefabAnimationPlay component and a SpinWithMouse that
		// starts disabled, so touch rotation stays off until the caller enables it.
		if (isAnimation)
		{
			PrefabAnimationPlay prefabAnimationPlay = lordGo.GetComponent<PrefabAnimationPlay>();
			if (prefabAnimationPlay == null)
			{
				prefabAnimationPlay = lordGo.AddComponent<PrefabAnimationPlay>();
			}

			SpinWithMouse spinWithMouse = lordGo.GetComponent<SpinWithMouse>();
			if (spinWithMouse == null)
			{
				spinWithMouse = lordGo.AddComponent<SpinWithMouse>();
			}
			spinWithMouse.enabled = false;
		}

		return lordGo;
	}

	// 3D 로비 캐릭터 생성. 복제 & 총 스케일 줄여서 생성. (대략 2 / 9).
	// 방장 하나만 생성하기 때문에, BattleData.Instance.isBattleMember[0]는 true 이며, 0번째 인덱스의 캐릭터를 보여준다.
	public static GameObject CreateCreaturePrefabInLobby(int dataID, bool isAnimation = false, bool isShowEffect = true, bool[] isActiveEquip = null, CostumeData costumeData = null,
		InventoryCreatureData invenData = null, SoulGearTable[] soulGearTables = null)
	{
		// Three steps: resolve creature data and prefab name, load the prefab with folder
		// fallbacks, then instantiate and dress it. The lambda captures both outputs of the first
		// step.
		CreatureData creatureData = null;
		string prefabName = string.Empty;
		instance.CreateCreaturePrefabInLobby_GetData((v1, v2) => { creatureData = v1; prefabName = v2; }, dataID, costumeData);

		GameObject creaturePrefab = instance.CreateCreaturePrefabInLobby_LoadCreaturePrefab(creatureData, prefabName);
		return instance.CreateCreaturePrefabInLobby_CreateCreature(creaturePrefab, isAnimation, isShowEffect, isActiveEquip, invenData, creatureData, costumeData, soulGearTables);
	}

	/// <summary>
	/// Invokes the result callback synchronously, exactly once, with the creature row and the
	/// prefab name chosen from the costume or the creature.
	/// </summary>
	private void CreateCreaturePrefabInLobby_GetData(Action<CreatureData, string> result, int dataID, CostumeData costumeData)
	{
		CreatureData creatureData = CreatureDataManager.GetData(dataID);
		string prefabName = ResourceManager.instance.GetCreaturePrefabName(creatureData, costumeData);
		result(creatureData, prefabName);
	}

	/// <summary>
	/// Lord creature ids search the lord folder and others the player folder, each falling back to
	/// the monster folder; if neither has the prefab an error is logged and null is returned after
	/// AddModelScale.
	/// </summary>
	private GameObject CreateCreaturePrefabInLobby_LoadCreaturePrefab(CreatureData creatureData, string prefabName)
	{
		GameObject creaturePrefab = null;
		string prefabDirectory = null;
		if(GameRule.instance.IsLordTableID(creatureData.creatureId))
		{
			prefabDirectory = GetAssetBundlePath(LordPrefabDirectory, prefabName, true);
		}
		else
		{
			prefabDirectory = GetAssetBundlePath(PlayerPrefabDirectory, prefabName, true);
		}

		creaturePrefab = LoadPrefabFromAssetBundle(prefabDirectory, prefabName, true, true);
		if (creaturePrefab == null)
		{
			prefabDirectory = GetAssetBundlePath(MonsterPrefabDirectory, prefabName, true);
			creaturePrefab = LoadPrefabFromAssetBundle(prefabDirectory, prefabName, true, true);
		}
		if (creaturePrefab == null)
		{
			Debug.LogError("[ERROR] Don't have a prefab : " + prefabDirectory);
		}

		GUIManager.instance.AddModelScale(creaturePrefab);
		return creaturePrefab;
	}

	private GameObject CreateCreaturePrefabInLobby_CreateCreature(GameObject creaturePrefab, bool isAnimation, bool isShowEffect, bool[] isActiveEquip, InventoryCreatureData invenData, CreatureData creatureData, CostumeData costumeData, SoulGearTable[] soulGearTables)
	{
		// A missing prefab is reported to the server with the creature name and id, or the text
		// "null" when the data itself is missing, and nothing is created.
		if (creaturePrefab == null)
		{
			DebugUI.SendLogAndStackToServer(string.Format("creaturePrefab == null creature : {0}, creatureId : {1}", creatureData != null ? creatureData.name : "null", creatureData != null ? creatureData.creatureId.ToString() : "null"), false, false);
			return null;
		}
		GameObject creatureGo = Instantiate(creaturePrefab) as GameObject;
		// Rotation is copied from the prefab onto the instance explicitly.
		creatureGo.transform.localRotation = creaturePrefab.transform.localRotation;
		// The prefab must carry an Animation component, because this line dereferences it without
		// a check.
		creatureGo.GetComponent<Animation>().playAutomatically = true;

		// Instantiate copies the prefab's active flag, so the copy is switched on here regardless
		// of how the asset was saved.
		creatureGo.SetActive(true);
		RestoreShader(creatureGo);

		// Effect children built into the prefab are removed before equipment is attached, so only
		// the effects SetEquipment adds remain.
		List<GameObject> children = UtilFunc.FindChildren(creatureGo.transform);
		foreach (GameObject child in children)
		{
			if (child.name.StartsWith("ETC_") == false)
			{
				continue;
			}

			UtilFunc.Destroy(child);
		}

		// PostAttachEquipment contains no yield that suspends, and Unity runs a coroutine
		// synchronously up to its first yield, so the equipment is already attached when this call
		// returns.
		instance.StartCoroutine(instance.PostAttachEquipment(creatureGo, invenData, creatureData, costumeData, soulGearTables, isShowEffect, isActiveEquip));

		// Same animation setup as the lord model: PrefabAnimationPlay ensured and SpinWithMouse
		// present but disabled.
		if (isAnimation)
		{
			PrefabAnimationPlay prefabAnimationPlay = creatureGo.GetComponent<PrefabAnimationPlay>();
			if (prefabAnimationPlay == null)
			{
				prefabAnimationPlay = creatureGo.AddComponent<PrefabAnimationPlay>();
			}

			SpinWithMouse spinWithMouse = creatureGo.GetComponent<SpinWithMouse>();
			if (spinWithMouse == null)
			{
				spinWithMouse = creatureGo.AddComponent<SpinWithMouse>();
			}
			spinWithMouse.enabled = false;
		}

		return creatureGo;
	}

	/// <summary>
	/// Collects the non-null equipment of the inventory entry, attaches it with SetEquipment, then
	/// decides per "ETC_" child whether the effect stays. A missing creature ends the coroutine at
	/// once.
	/// </summary>
	private IEnumerator PostAttachEquipment(GameObject creature, InventoryCreatureData invenCreature, CreatureData lastCreature, CostumeData costumeData, SoulGearTable[] soulGearTables, bool isShowEffect, bool[] isActiveEquip)
	{
		if (creature == null) { yield break; }

		bool isHaveGradeEffect = false;
		// 장비 장착.
		List<InventoryEquipmentData> invenEquips = null;
		if (invenCreature != null)
		{
			invenEquips = new List<InventoryEquipmentData>();
			foreach (InventoryEquipmentData each in invenCreature.GetAllEquipment())
			{
				if (each == null) { continue; }
				invenEquips.Add(each);
			}
		}
		SetEquipment(creature, lastCreature, costumeData, soulGearTables, invenCreature, invenEquips, isActiveEquip, out isHaveGradeEffect);

		// Any scene type other than Dungeon counts as lobby here.
		bool isLobby = GameApp.instance.gameSceneType == GameSceneType.Dungeon ? false : true;

		List<GameObject> hierarchyChildList = UtilFunc.FindChildren(creature.transform);
		foreach (GameObject child in hierarchyChildList)
		{
			if (child.name.StartsWith("ETC_") == false) { continue; }

			// Effects stay when the caller asked for them or when SetEquipment attached a grade
			// effect; otherwise they are unregistered and destroyed.
			if (isShowEffect || isHaveGradeEffect)
			{
				// Kept effects get render queue 3599, the same value AttachEffect assigns, and in
				// the lobby they join the list that the deactivate and activate requests toggle.
				child.renderer.material.renderQueue = 3599;

				if (isLobby)
				{
					ResourceManager.instance.AddLobbyCharacterEffect(child);
				}
			}
			else
			{
				ResourceManager.instance.RemoveLobbyCharacterEffect(child);
				UtilFunc.Destroy(child);
			}
		}
	}


	// 장비 붙힘.
	public static void SetEquipment(GameObject creatureObject, CreatureData creatureData, CostumeData costumeData, SoulGearTable[] soulGearTables, InventoryCreatureData invenCreature, List<InventoryEquipmentData> invenEquips, bool[] isShowSoulGear, out bool isHaveGradeEffect)
	{
		// The out flag is assigned before any early return so every exit leaves it defined.
		isHaveGradeEffect = false;
		if (creatureObject == null) { return; }

		ResourceTemplate resourceTemplate = creatureObject.GetComponent<ResourceTemplate>();
		// Creatures without a ResourceTemplate, or without weapon nodes on it, are left untouched.
		if (resourceTemplate == null) { return; }

		if (resourceTemplate.weaponNode == null) { return; }

		int maxMinCount = 0;
		int equipBestGrade = 0;
		EquipQuality equipBestQuality = EquipQuality.None;
		int equipBestStarCount = 0;
		EffectId bestStarEffectID = EffectId.None;

		if (invenEquips != null)
		{
			foreach (InventoryEquipmentData each in invenEquips)
			{
				if (each.data.equipCategory != (byte)EquipCategory.Weapon) { continue; }
				if (maxMinCount < each.enchantCount)
				{
					maxMinCount = each.enchantCount;
				}
			}

			// The best weapon must be a non-Normal weapon with at least 10 enchants and a grade no
			// lower than the current best; ties go to the later piece. Secret grades 0..3 give
			// 3..6 stars, otherwise platinum gives 2 and anything else 1. A grade 2 weapon with 12
			// enchants and secret grade 1 yields 4 stars.
			foreach (InventoryEquipmentData each in invenEquips)
			{
				EquipTable equipData = each.data;

				if (equipData.equipCategory != (byte)EquipCategory.Weapon) { continue; }
				if (equipData.quality == (byte)EquipQuality.Normal) { continue; }
				if (equipData.equipGrade < equipBestGrade) { continue; }
				if (each.enchantCount < 10) { continue; }

				equipBestGrade = each.data.equipGrade;
				equipBestQuality = (EquipQuality)equipData.quality;
				if(equipData.secretegrade >= 0 && equipData.secretegrade <= 3)
				{
					equipBestStarCount = equipData.secretegrade + 3;
				}
				else if (each.isPlatinumEquip())
				{
					equipBestStarCount = 2;
				}
				else
				{
					equipBestStarCount = 1;
				}
			}

			// Star count picks the dungeon or lobby glow; zero stars, meaning no qualifying
			// weapon, yields EffectId.None.
			bestStarEffectID = GetEquipmentEffectID(equipBestGrade, equipBestStarCount);
		}

		ETCEquipmentEffectTween etcEquipmentEffectTween = null;

		// Index i of the three flags corresponds to SoulGearParts value i + 1. A slot is enabled
		// only when its caller flag is true, a table entry exists for it, and it is not the
		// Accessory part.
		bool[] isSoulGearEffect = new bool[3];
		for(int i = 0; i < isSoulGearEffect.Length; ++i)
		{
			isSoulGearEffect[i] = false;

			if (isShowSoulGear == null) continue;
			if (i >= isShowSoulGear.Length) continue;
			if ((SoulGearParts)(byte)(i + 1) == SoulGearParts.Accessory) continue;
			if (isShowSoulGear[i] == false) continue;

			if (soulGearTables == null) continue;
			if (i >= soulGearTables.Length) continue;

			SoulGearTable each = soulGearTables[i];
			if (each == null) continue;

			// Without an inventory entry the slot is treated as enchant 1: GetSoulGearEffectID(1)
			// returns None and CreateSoulGearEffectTween(1) returns null, so the preview shows
			// soul gear with no glow.
			if (invenCreature == null)    //Show Team editor
			{
				bestStarEffectID = GetSoulGearEffectID(1);
				etcEquipmentEffectTween = CreateSoulGearEffectTween(1);

				isSoulGearEffect[i] = true;
			}
			else
			{
				// Only the weapon slot's enchant count drives the weapon glow and tween; count 10
				// yields ItemOpt6 and a six-star Grade5 tween, any other count yields None and no
				// tween.
				if ((byte)(i + 1) == (byte)SoulGearParts.Weapon)
				{
					InventorySoulGearData weaponData = invenCreature.GetActiveSoulGear(SoulGearParts.Weapon);
					if (weaponData != null)
					{
						bestStarEffectID = GetSoulGearEffectID(weaponData.enchantCount);
						etcEquipmentEffectTween = CreateSoulGearEffectTween(weaponData.enchantCount);
					}
				}

				// The slot is enabled even when no active weapon soul gear data was found.
				isSoulGearEffect[i] = true;
			}
		}
		// Without a soul gear tween and without weapon soul gear, a template clone is always made
		// here, since the two branches cover every star count: 0..4 gets Grade4 and 5 or more gets
		// Grade5.
		if (etcEquipmentEffectTween == null && isSoulGearEffect[0] == false)
		{
			if (equipBestStarCount <= 4)
			{
				ETCEquipmentEffectTween effect = Instantiate(ResourceManager.instance.etcEquipmentEffectTween) as ETCEquipmentEffectTween;
				etcEquipmentEffectTween = effect.GetComponent<ETCEquipmentEffectTween>();

				etcEquipmentEffectTween.equipStarCount = equipBestStarCount;
				etcEquipmentEffectTween.effectGradeType = ETCEquipmentEffectTween.EffectGradeType.Grade4;
			}
			else if(equipBestStarCount >= 5)
			{
				ETCEquipmentEffectTween effect = Instantiate(ResourceManager.instance.etcEquipmentEffectTween) as ETCEquipmentEffectTween;
				etcEquipmentEffectTween = effect.GetComponent<ETCEquipmentEffectTween>();

				etcEquipmentEffectTween.equipStarCount = equipBestStarCount;
				etcEquipmentEffectTween.effectGradeType = ETCEquipmentEffectTween.EffectGradeType.Grade5;
			}
		}
		// Gathers soul gear weapons left by an earlier call: "Soul" children of each weapon node's
		// parent whose names contain "Weapon", deduplicated by name.
		List<GameObject> weapons = new List<GameObject>();
		for (int i = 0; i < resourceTemplate.weaponNode.Length; i++)
		{
			if (resourceTemplate.weaponNode[i] == null) 
			{
				// Null weapon nodes are reported to the server and skipped.
				SendExceptionLog(resourceTemplate, i, MethodBase.GetCurrentMethod().Name);

				continue; 
			}

		    List<GameObject> children = UtilFunc.FindChildrenIncludeName(resourceTemplate.weaponNode[i].transform.parent, "Soul");
		    for(int j = 0; j < children.Count; j++)
		    {
                if(children[j].name.IndexOf(WeaponPartName) < 0) { continue; }

		        // List.Find returns a GameObject, and UnityEngine.Object converts to true only
		        // when the reference is live, so this tests whether a same-named object was
		        // already collected.
		        if(weapons.Find(o => o.name.CompareTo(children[j].name) == 0)) { continue; }
                weapons.Add(children[j]);
		    }
		}

		for (int i = 0; i < resourceTemplate.weaponNode.Length; i++)
		{
			GameObject node = resourceTemplate.weaponNode[i];
			if (resourceTemplate.weaponNode[i] == null)
			{
				SendExceptionLog(resourceTemplate, i, MethodBase.GetCurrentMethod().Name);
				continue;
			}

			// With weapon soul gear, the text after the last underscore of the node name is
			// appended to the table prefab name: node "Weapon_R" with prefab "SG_Blade" looks for
			// "SG_Blade_R".
			if (isSoulGearEffect[0] == true)	// Bip001 R Hand
			{
				Transform weaponSlot = node.transform;
				string[] soulGearName = weaponSlot.name.Split('_');
				string postSoulGearName = string.Format("{0}_{1}", soulGearTables[0].prefeb, soulGearName[soulGearName.Length - 1]);

				GameObject soulGear = weapons.Find(o => o.name.CompareTo(postSoulGearName) == 0);
				// A soul gear weapon from an earlier call is stripped of its effects and reused;
				// otherwise a new one is created under the node's parent at the node's local
				// position and rotation.
				if (soulGear != null)
				{
					DetachAndDestroyEffect(soulGear);
				}

				if (soulGear == null)
				{
					soulGear = CreateSoulGearFromPrefab(postSoulGearName, soulGearTables[0].iconFolder, weaponSlot.parent);
					if (soulGear == null) { continue; }

					Transform soulGearSlot = soulGear.transform;
					soulGearSlot.localPosition = weaponSlot.localPosition;
					soulGearSlot.localRotation = weaponSlot.localRotation;
				}

				// Any tween already on the soul gear is removed so only the copy made from the
				// current template remains.
				ETCEquipmentEffectTween soulGearEffect = soulGear.GetComponent<ETCEquipmentEffectTween>();
				if (soulGearEffect != null)
				{
					UtilFunc.Destroy(soulGearEffect);
				}

				if (etcEquipmentEffectTween != null)
				{
					ETCEquipmentEffectTween soulGearEffectInWeaponParts = null;
					// The template's values are copied onto the soul gear, which is then linked to
					// this creature's ResourceTemplate.
					soulGearEffectInWeaponParts = UtilFunc.CopyComponent<ETCEquipmentEffectTween>(etcEquipmentEffectTween, soulGear);
					soulGearEffectInWeaponParts.resourceTemplate = resourceTemplate;
				}

				// The regular weapon node is hidden while soul gear stands in its place.
				node.gameObject.SetActive(false);

				if (AttachEquipEffect(bestStarEffectID, soulGear) == true)
				{
					isHaveGradeEffect = true;
				}
			}
			else
			{
				// Without weapon soul gear the node is cleaned, shown again and given the glow; a
				// tween copy is added only if the node reports none.
				DetachAndDestroyEffect(node);
				node.gameObject.SetActive(true);

				if (AttachEquipEffect(bestStarEffectID, node) == true)
				{
					isHaveGradeEffect = true;
				}

				if (etcEquipmentEffectTween != null && node.GetComponent<ETCEquipmentEffectTween>() == null)
				{
					ETCEquipmentEffectTween nodeEffectInWeaponParts = null;
					nodeEffectInWeaponParts = UtilFunc.CopyComponent<ETCEquipmentEffectTween>(etcEquipmentEffectTween, node);
					nodeEffectInWeaponParts.resourceTemplate = resourceTemplate;
				}
			}
		}

		// The template clone only served as a source for the copies and is destroyed after all
		// nodes are processed.
		if (etcEquipmentEffectTween != null)
		{
			UtilFunc.Destroy(etcEquipmentEffectTween.gameObject);
		}

		// When weapon soul gear is off, leftover soul gear weapons from earlier calls are
		// destroyed.
		if (isSoulGearEffect[0] == false)
			for(int i = 0; i < weapons.Count; i++)
			{
				UtilFunc.Destroy(weapons[i]);
			}

		 // soulgear setting
		string[] soulGearNodeName = new string[] { string.Empty, "Wing", string.Empty };
		Transform root = resourceTemplate.transform;
		for(int i = 0; i < soulGearNodeName.Length; i++)
		{
			// Weapon and Accessory are skipped here, so this loop handles only the remaining
			// parts.
			if((SoulGearParts)(byte)(i + 1) == SoulGearParts.Weapon) { continue; }
			if((SoulGearParts)(byte)(i + 1) == SoulGearParts.Accessory) { continue; }

			List<GameObject> flys = null;

			// "Fly" descendants are gathered only for the Wing part; they are hidden when wing
			// soul gear is placed and shown again when the slot is disabled.
			if ((SoulGearParts)(byte)(i + 1) == SoulGearParts.Wing)
			{
				flys = UtilFunc.FindChildrenIncludeName(root, "Fly");
			}

			// Without a table array or an entry for this slot, the slot is skipped entirely,
			// including the fly objects.
			if (soulGearTables == null) { continue; }
			if (soulGearTables[i] == null) { continue; }

			string soulGearParentName = SoulGearParentNameSpine;

			// The lowercased prefab name is searched for "_pet_" to choose the parent node.
			string key = "_pet_";
			string value = soulGearTables[i].prefeb.ToLower();

			if (value.IndexOf(key) >= 0)
				soulGearParentName = SoulGearParentNamePetDummy;

			GameObject soulGearParent = UtilFunc.FindChildWithIgnoreCaseName(root, soulGearParentName);
			if (soulGearParent == null) 
			{ 
				Debug.LogError(string.Format("SetEquipment() ERROR! soulGearParent == null soulGearParentName : {0}", soulGearParentName));
				continue; 
			}

			Transform soulGearParentTransform = soulGearParent.transform;
			if (isSoulGearEffect[i] == true)
			{
				// Enchant count defaults to 1 when there is no inventory entry or no active soul
				// gear for this part, so only count 10 later yields a glow.
				int enchantCount = 1;
				if (invenCreature != null)
				{
					InventorySoulGearData invenSoulgear = invenCreature.GetActiveSoulGear((SoulGearParts)(byte)(i + 1));
					if (invenSoulgear != null)
					{
						enchantCount = invenSoulgear.enchantCount;
					}
				}
				EffectId effectId = EffectId.None;


				// A child already named after the prefab means this soul gear was placed before;
				// it is cleaned and only its glow is attached again.
				Transform isPossibleSoulGear = UtilFunc.FindChildTransformWithName(soulGearParentTransform, soulGearTables[i].prefeb);
				if (isPossibleSoulGear != null)
				{
					DetachAndDestroyEffect(isPossibleSoulGear.gameObject);
				}


				if (isPossibleSoulGear != null)
				{
					effectId = GetSoulGearEffectID(enchantCount);
					if (effectId != EffectId.None && AttachEquipEffect(effectId, isPossibleSoulGear.gameObject) == true)
					{
						isHaveGradeEffect = true;
					}
				}
				else
				{
					// The slot's existing child whose name contains the slot name is removed
					// before new soul gear is created with the prefab's own position and rotation.
					GameObject targetSlot = UtilFunc.FindDirectChildIncludeName(soulGearParentTransform, soulGearNodeName[i]);
					UtilFunc.Destroy(targetSlot);

					GameObject soulGear = CreateSoulGearFromPrefab(soulGearTables[i].prefeb, soulGearTables[i].iconFolder, soulGearParentTransform, true);
					if (soulGear == null) { continue; }
					if (soulGearParentName == SoulGearParentNamePetDummy)
					{
						soulGear.transform.localPosition = Vector3.zero;
					}

					// The tween template is copied onto each renderer object that has none and
					// flagged as a wing tween; the template clone is destroyed afterwards.
					ETCEquipmentEffectTween soulgearEffect = CreateSoulGearEffectTween(enchantCount);
					if (soulgearEffect != null)
					{
						Renderer[] renderers = soulGear.GetComponentsInChildren<Renderer>();
						if (renderers != null)
						{
							for (int j = 0; j < renderers.Length; j++)
							{
								GameObject go = renderers[j].gameObject;
								if (!go.GetComponent<ETCEquipmentEffectTween>())
								{
									ETCEquipmentEffectTween soulgearEffectInWeaponParts = UtilFunc.CopyComponent<ETCEquipmentEffectTween>(soulgearEffect, go);
									soulgearEffectInWeaponParts.resourceTemplate = resourceTemplate;
									soulgearEffectInWeaponParts.isSoulGearWing = true;
								}
							}
						}

						UtilFunc.Destroy(soulgearEffect.gameObject);
					}

					effectId = GetSoulGearEffectID(enchantCount);
					if (effectId != EffectId.None && AttachEquipEffect(effectId, soulGear) == true)
					{
						isHaveGradeEffect = true;
					}

					if (flys != null)
					{
						for (int k = 0; k < flys.Count; ++k)
						{
							flys[k].SetActive(false);
						}
					}
				}
			}
			else
			{
				// A disabled slot removes the named slot child, when the slot has a name, and
				// shows the fly objects again.
				if (soulGearNodeName[i] != string.Empty)
					if (soulGearNodeName[i] != string.Empty)
					{
						GameObject targetSlot = UtilFunc.FindDirectChildIncludeName(soulGearParentTransform, soulGearNodeName[i]);
						UtilFunc.Destroy(targetSlot);
					}

				if (flys != null)
				{
					for (int k = 0; k < flys.Count; ++k)
					{
						flys[k].SetActive(true);
					}
				}
			}
		}
	}

	/// <summary>
	/// Reports a missing weapon node as an exception only when a LogReporter instance exists; the
	/// message holds the template name and index, and the callstack text is
	/// "ResourceManager.&lt;method&gt;() ".
	/// </summary>
	private static void SendExceptionLog(ResourceTemplate template, int i, string methodName)
	{
		string exceptionMessage = string.Format("template.weaponNode[i] == null template.name : {0}, i : {1}",
					template.name, i);
		if(LogReporter.instance != null)
		{
			string exceptionCallstack = string.Format("{0}.{1}() ", "ResourceManager", methodName);

			LogReporter.instance.SendLogToServer(exceptionMessage, exceptionCallstack, LogType.Exception);
		}
	}

	/// <summary>
	/// Maps a star count of 1..6 to the dungeon or lobby glow of the same level; 0 and any other
	/// count yield EffectId.None.
	/// </summary>
	private static EffectId GetEquipmentEffectID(int equipBestGrade, int equipBestStarCount)
	{
		bool isDungeon = GameApp.instance.gameSceneType == GameSceneType.Dungeon ? true : false;

		switch (equipBestStarCount)
		{
		case 0: return EffectId.None;
		case 1: return isDungeon ? EffectId.ItemOpt1_Dungeon : EffectId.ItemOpt1_Lobby;
		case 2: return isDungeon ? EffectId.ItemOpt2_Dungeon : EffectId.ItemOpt2_Lobby;
		case 3: return isDungeon ? EffectId.ItemOpt3_Dungeon : EffectId.ItemOpt3_Lobby;
		case 4: return isDungeon ? EffectId.ItemOpt4_Dungeon : EffectId.ItemOpt4_Lobby;
		case 5: return isDungeon ? EffectId.ItemOpt5_Dungeon : EffectId.ItemOpt5_Lobby;
		case 6: return isDungeon ? EffectId.ItemOpt6_Dungeon : EffectId.ItemOpt6_Lobby;
		}
		return EffectId.None;
	}

	private static EffectId GetEquipmentEffectID(int equipBestGrade, EquipQuality equipBestQuality)
	{
		bool isDungeon = GameApp.instance.gameSceneType == GameSceneType.Dungeon ? true : false;
		switch (equipBestGrade)
		{
		case 0:
			break;

		case 1: switch (equipBestQuality)
			{
			case EquipQuality.None:
			case EquipQuality.Normal: break;
			case EquipQuality.Rare: return isDungeon ? EffectId.ItemMagRare_Dungeon : EffectId.ItemMagRare_Lobby;
			case EquipQuality.Epic: return isDungeon ? EffectId.ItemMagEpic_Dungeon : EffectId.ItemMagEpic_Lobby;
			case EquipQuality.Unique: return isDungeon ? EffectId.ItemMagUnique_Dungeon : EffectId.ItemMagUnique_Lobby;
			case EquipQuality.Legend: return isDungeon ? EffectId.ItemMagLegend_Dungeon : EffectId.ItemMagLegend_Lobby;
			}
			break;

		case 2: switch (equipBestQuality)
			{
			case EquipQuality.None:
			case EquipQuality.Normal: break;
			case EquipQuality.Rare: return isDungeon ? EffectId.ItemMythRare_Dungeon : EffectId.ItemMythRare_Lobby;
			case EquipQuality.Epic: return isDungeon ? EffectId.ItemMythEpic_Dungeon : EffectId.ItemMythEpic_Lobby;
			case EquipQuality.Unique: return isDungeon ? EffectId.ItemMythUnique_Dungeon : EffectId.ItemMythUnique_Lobby;
			case EquipQuality.Legend: return isDungeon ? EffectId.ItemMythLegend_Dungeon : EffectId.ItemMythLegend_Lobby;
			}
			break;

		case 3: switch (equipBestQuality)
			{
			case EquipQuality.None:
			case EquipQuality.Normal: break;
			case EquipQuality.Rare: return isDungeon ? EffectId.ItemLegendRare_Dungeon : EffectId.ItemLegendRare_Lobby;
			case EquipQuality.Epic: return isDungeon ? EffectId.ItemLegendEpic_Dungeon : EffectId.ItemLegendEpic_Lobby;
			case EquipQuality.Unique: return isDungeon ? EffectId.ItemLegendUnique_Dungeon : EffectId.ItemLegendUnique_Lobby;
			case EquipQuality.Legend: return isDungeon ? EffectId.ItemLegendLegend_Dungeon : EffectId.ItemLegendLegend_Lobby;
			}
			break;

		case 4: switch (equipBestQuality)
			{
			case EquipQuality.None:
			case EquipQuality.Normal: break;
			case EquipQuality.Rare: return isDungeon ? EffectId.ItemSaintRare_Dungeon : EffectId.ItemSaintRare_Lobby;
			case EquipQuality.Epic: return isDungeon ? EffectId.ItemSaintEpic_Dungeon : EffectId.ItemSaintEpic_Lobby;
			case EquipQuality.Unique: return isDungeon ? EffectId.ItemSaintUnique_Dungeon : EffectId.ItemSaintUnique_Lobby;
			case EquipQuality.Legend: return isDungeon ? EffectId.ItemSaintLegend_Dungeon : EffectId.ItemSaintLegend_Lobby;
			}
			break;

		case 5: switch (equipBestQuality)
			{
			case EquipQuality.None:
			case EquipQuality.Normal: break;
			case EquipQuality.Rare: return isDungeon ? EffectId.ItemElentRare_Dungeon : EffectId.ItemElentRare_Lobby;
			case EquipQuality.Epic: return isDungeon ? EffectId.ItemElentEpic_Dungeon : EffectId.ItemElentEpic_Lobby;
			case EquipQuality.Unique: return isDungeon ? EffectId.ItemElentUnique_Dungeon : EffectId.ItemElentUnique_Lobby;
			case EquipQuality.Legend: return isDungeon ? EffectId.ItemElentLegend_Dungeon : EffectId.ItemElentLegend_Lobby;
			}
			break;
		}

		return EffectId.None;
	}

	/// <summary>
	/// Only enchant count 10 yields a glow, the ItemOpt6 variant for the current scene type; every
	/// other count yields None.
	/// </summary>
	private static EffectId GetSoulGearEffectID(int enchantCount)
	{
		bool isDungeon = GameApp.instance.gameSceneType == GameSceneType.Dungeon ? true : false;

		switch(enchantCount)
		{
		case 10: return isDungeon ? EffectId.ItemOpt6_Dungeon : EffectId.ItemOpt6_Lobby;
		}
		return EffectId.None;
	}

	/// <summary>
	/// Only enchant count 10 produces a tween, a six-star Grade5 clone of the template; the caller
	/// must destroy the clone's GameObject after copying it. Every other count returns null.
	/// </summary>
	private static ETCEquipmentEffectTween CreateSoulGearEffectTween(int enchantCount)
	{
		ETCEquipmentEffectTween soulGearEffect = null;

		switch (enchantCount)
		{
		case 10: 
            {
			    ETCEquipmentEffectTween effect = Instantiate(ResourceManager.instance.etcEquipmentEffectTween) as ETCEquipmentEffectTween;
			    soulGearEffect = effect.GetComponent<ETCEquipmentEffectTween>();
			
			    soulGearEffect.equipStarCount = 6;
			    soulGearEffect.effectGradeType = ETCEquipmentEffectTween.EffectGradeType.Grade5;
			    break;
            }
		}

		return soulGearEffect;
	}

	/// <summary>
	/// Returns the component of the cached prefab itself, not of an instance, which is why users
	/// always instantiate it.
	/// </summary>
	private ETCEquipmentEffectTween GetEquipAttachEffect(string prefabName)
	{
		string prefabDirectory = ResourceManager.GetAssetBundlePath(EffectManager.EffectPath, prefabName);
		GameObject origin = LoadPrefabFromAssetBundle(prefabDirectory, prefabName);
		return origin.GetComponent<ETCEquipmentEffectTween>();
	}

	/// <summary>
	/// Attaches the effect to every descendant whose lowercased name contains "weapon_light" and
	/// answers true if at least one was found; EffectId.None attaches nothing.
	/// </summary>
	private static bool AttachEquipEffect(EffectId effectId, GameObject equipObject)
	{
		if (effectId == EffectId.None) { return false; }

		bool result = false;
		List<GameObject> children = UtilFunc.FindChildren(equipObject.transform);
		foreach (GameObject child in children)
		{
			string name = child.name.ToLower();
			if (name.IndexOf("weapon_light") < 0) { continue; }

			AttachEffect(effectId, child);
			result = true;
		}
		return result;
	}

	/// <summary>
	/// Plays the effect, parents it to the owner at zero local position and rotation, and outside
	/// dungeons assigns render queue 3599 and registers it so lobby hide and show requests reach
	/// it. Returns null when EffectManager yields nothing.
	/// </summary>
	private static GameObject AttachEffect(EffectId effectId, GameObject effectOwner)
	{
		GameObject effect = EffectManager.PlayEffect(effectId, effectOwner, false, true);
		if (effect == null) { return null; }

		Transform effectTransform = effect.transform;
		Vector3 originalLocalScale = effectTransform.localScale;

		effectTransform.parent = effectOwner.transform;
		effectTransform.localPosition = Vector3.zero;
		effectTransform.localRotation = Quaternion.Euler(Vector3.zero);

		bool isDungeon = GameApp.instance.gameSceneType == GameSceneType.Dungeon ? true : false;

		if(isDungeon == false)
		{
			effect.renderer.material.renderQueue = 3599;
			instance.AddLobbyCharacterEffect(effect);
		}

		return effect;
	}

	private static void DetachAndDestroyEffect(GameObject effectOwner)
	{
		// The tween is told to recover before its component is destroyed.
		ETCEquipmentEffectTween effectTween = effectOwner.GetComponent<ETCEquipmentEffectTween>();
		if (effectTween != null)
		{
			effectTween.OnRecoveryTween();
			UtilFunc.Destroy(effectTween);
		}

		// All iTween components on the owner are removed as well.
		iTween[] allTweens = effectOwner.GetComponents<iTween>();
		for(int i = 0; i < allTweens.Length; ++i)
		{
			UtilFunc.Destroy(allTweens[i]);
		}

		List<GameObject> children = UtilFunc.FindChildren(effectOwner.transform);
		for (int i = 0; i < children.Count; ++i)
		{
			if (children[i] == null) { continue; }
			
			// Names are uppercased first, so "etc_" and "ETC_" children are both unregistered from
			// the lobby list and destroyed.
			string name = children[i].name.ToUpper();
			if (name.IndexOf("ETC_") < 0) { continue; }

			instance.RemoveLobbyCharacterEffect(children[i]);
			UtilFunc.Destroy(children[i]);
		}
	}

	/// <summary>
	/// Loads soul gear from SoulGearPrefabDirectory/&lt;theme&gt;/&lt;first name
	/// segment&gt;.unity3d and instantiates it. The copy is renamed to the plain name so the name
	/// lookups in SetEquipment find it on later calls; scale always comes from the prefab, position
	/// and rotation only when the flag is set, and the parent is assigned after these values are
	/// set.
	/// </summary>
	private static GameObject CreateSoulGearFromPrefab(string name, string soulGearThemeName, Transform parent, bool isApplyPrefabTrasfrom = false)
	{
		string prefabPath					= GetAssetBundlePath(string.Format("{0}/{1}", SoulGearPrefabDirectory, soulGearThemeName), name, true);
		GameObject soulGearResource			= LoadPrefabFromAssetBundle(prefabPath, name);

		if(soulGearResource == null)
		{
			return null;
		}

		GameObject soulGear					= Instantiate(soulGearResource) as GameObject;
		// Works on sharedMaterials, so the change applies to every renderer that uses those
		// materials.
		MakeOutLineSmall(soulGear);
		soulGear.name						= name;

		Transform soulGearTransform			= soulGear.transform;
		Transform soulGearResourceTransform	= soulGearResource.transform;

		soulGearTransform.localScale		= soulGearResourceTransform.localScale;
		if (isApplyPrefabTrasfrom == true)
		{
			soulGearTransform.localPosition		= soulGearResourceTransform.localPosition;
			soulGearTransform.localRotation		= soulGearResourceTransform.localRotation;
		}

		soulGearTransform.parent			= parent;

		RestoreShader(soulGear);

		return soulGear;
	}

	// 소울기어 무기/날개 머티리얼의 아웃라인 크기를 0.0001로 아주 작게 줄인다
	private static void MakeOutLineSmall(GameObject go)
	{
		if(go == null) return;
		Renderer[] renderers = go.GetComponentsInChildren<Renderer>();
		if(renderers == null || renderers.Length <= 0) return;

		foreach(Renderer each in renderers)
		{
			if(each == null) continue;

			foreach(Material material in each.sharedMaterials)
			{
				if(material == null) continue;
				if(string.IsNullOrEmpty(material.name)) continue;

				string name = material.name.ToLower();
				if(name.IndexOf("soul") < 0) continue;

				if(name.IndexOf("weapon") >= 0 || name.IndexOf("wing") >= 0)
				{
					if(material.HasProperty("_Outline"))
					{
						material.SetFloat("_Outline", 0.0001f);
					}
					if(material.HasProperty("_OutlineScale"))
					{
						material.SetFloat("_OutlineScale", 0.0001f);
					}
				}
			}
		}
	}

	/// <summary>
	/// A new effect is hidden at once while any deactivate request is outstanding, so late
	/// additions match the current state.
	/// </summary>
	private void AddLobbyCharacterEffect(GameObject go)
	{
		lobbyCharacterEffectList.Add(go);
		if (deactiveLobbyCharacterEffectRequestCount > 0)
		{
			go.SetActive(false);
		}
	}

	/// <summary>
	/// After removing the object, destroyed entries are pruned from the end backwards so the
	/// remaining indices stay valid while removing.
	/// </summary>
	private void RemoveLobbyCharacterEffect(GameObject go)
	{
		lobbyCharacterEffectList.Remove(go);

		if (lobbyCharacterEffectList.Count == 0) { return; }

		for (int i = lobbyCharacterEffectList.Count - 1; i >= 0; --i)
		{
			if (lobbyCharacterEffectList[i] != null) { continue; }
			lobbyCharacterEffectList.RemoveAt(i);
		}
	}

	/// <summary>
	/// Ignored without a GameApp or inside a dungeon. Requests are counted: after two deactivates,
	/// the first activate leaves the count at 1 and effects hidden, the second reaches 0 and shows
	/// them, and a third would reach -1 and be clamped back to 0.
	/// </summary>
	public void RequestActiveLobbyCharacterEffect()
	{
		if (GameApp.instance == null || GameApp.instance.gameSceneType == GameSceneType.Dungeon) { return; }

		--deactiveLobbyCharacterEffectRequestCount;
		if (deactiveLobbyCharacterEffectRequestCount == 0)
		{
			List<int> removeItems = new List<int>();
			for (int i = 0; i < lobbyCharacterEffectList.Count; ++i)
			{
				if (lobbyCharacterEffectList[i] == null)
				{
					removeItems.Add(i);
					continue;
				}
				lobbyCharacterEffectList[i].gameObject.SetActive(true);
			}

			// Destroyed entries found while showing are removed from the highest index down so
			// earlier indices are not shifted.
			if (removeItems.Count > 0)
			{
				for (int i = removeItems.Count - 1; i >= 0; --i)
				{
					int index = removeItems[i];
					lobbyCharacterEffectList.RemoveAt(index);
				}
			}
		}

		if (deactiveLobbyCharacterEffectRequestCount < 0)
		{
			deactiveLobbyCharacterEffectRequestCount = 0;
		}
	}

	/// <summary>
	/// Ignored inside a dungeon. Only the request that raises the count from 0 to 1 hides the
	/// effects; further requests just add to the count that RequestActive must unwind.
	/// </summary>
	public void RequestDeactiveLobbyCharacterEffect()
	{
		if (GameApp.instance.gameSceneType == GameSceneType.Dungeon) { return; }

		++deactiveLobbyCharacterEffectRequestCount;
		if (deactiveLobbyCharacterEffectRequestCount == 1)
		{
			List<int> removeItems = new List<int>();
			for (int i = 0; i < lobbyCharacterEffectList.Count; ++i)
			{
				if (lobbyCharacterEffectList[i] == null)
				{
					removeItems.Add(i);
					continue;
				}
				lobbyCharacterEffectList[i].gameObject.SetActive(false);
			}

			if (removeItems.Count > 0)
			{
				for (int i = removeItems.Count - 1; i >= 0; --i)
				{
					int index = removeItems[i];
					lobbyCharacterEffectList.RemoveAt(index);
				}
			}
		}
	}

	public static bool IsEnableStreamingPath(string assetBundlePath)
	{
		return false;
	}

	// InventoryCreatureData 주어지면(혹은 DemoNpc, Npc, AttackTeam), 장비도 장착.
	// 캐릭터 생성함수에서 주어진 프리팹의 GameObject 를 이용해서 캐릭터 생성.
	private Character CreateCharacterGoFromPrefab(Type charType, int dataId, SpawnContainerAdditionalData specaialSpawn, InventoryCreatureData characterItem, CreatureData cdata, MonsterData mdata, string prefabName, string[] prefabDirectoryNames, bool[] isActiveEquip)
	{
		InventoryCostumeData invenCostumeData = characterItem == null ? null : characterItem.costume;
		prefabName = GetCreaturePrefabName(cdata, invenCostumeData);

		for (int i = 0; i < prefabDirectoryNames.Length; ++i)
		{
			string prefabDirectory = GetAssetBundlePath(prefabDirectoryNames[i], prefabName, true);

			Character character = CreateGameObjectFromAssetBundle(charType, dataId, specaialSpawn, characterItem, cdata, mdata, prefabName, prefabDirectory, isActiveEquip);
			if(character != null)
			{
				return character;
			}
		}

		return null;
	}

	/// <summary>
	/// 에셋번들로부터 GameObject를 생성한다.
	/// </summary>
	private Character CreateGameObjectFromAssetBundle(Type charType, int dataId, SpawnContainerAdditionalData specaialSpawn, InventoryCreatureData characterItem, CreatureData cdata, MonsterData mdata, string prefabName, string assetBundlePath, bool[] isActiveEquip)
	{
		// A missing prefab in this folder's bundle returns null so the caller can try the next
		// folder.
		GameObject charResource = LoadPrefabFromAssetBundle(assetBundlePath, prefabName, true);

		if (charResource == null) return null;

		GameObject charGo = Instantiate(charResource) as GameObject;
		if (charGo == null) return null;

		RestoreShader(charGo);

		return CreatingCharacterGoFromPrefab(charType, dataId, specaialSpawn, characterItem, cdata, mdata, charGo, isActiveEquip);
	}

	/// <summary>
	/// assetBundlePath 와 prefabName 으로 에셋번들에서 프리팹을 찾아 반환한다.
	/// </summary>
	public static GameObject LoadPrefabFromAssetBundle(string assetBundlePath, string prefabName, bool useAssetBundleCache = true, bool isFindLocalizePrefab = false)
	{
		if( isFindLocalizePrefab == true )
		{
			string localizeFileName		= string.Format("{0}{1}", prefabName, "_CN");
			GameObject localizedObject	= LoadResourceFromAssetBundle<GameObject>(assetBundlePath, localizeFileName, useAssetBundleCache);
			if(localizedObject != null)
			{
				return localizedObject;
			}
		}

		return LoadResourceFromAssetBundle<GameObject>(assetBundlePath, prefabName, useAssetBundleCache);
	}

	/// <summary>
	/// Empties the name-keyed object cache of this class; the next load of any asset goes back to
	/// AssetBundleManager.
	/// </summary>
	public static void ClearLoadedAssetBundles()
	{
		if(assetLoadedCache != null)
		{
			assetLoadedCache.Clear();
		}
	}

	/// <summary>
	/// Load : Asset bundle 로드
	/// </summary>
	public static T LoadResourceFromAssetBundle<T>(string assetBundlePath, string assetName, bool useAssetBundleCache = true) where T : UnityEngine.Object
	{
		return LoadAssetBundle<T>(assetBundlePath, assetName, useAssetBundleCache, false);
	}

	/// <summary>
	/// Checks the object cache first, then loads the bundle through AssetBundleManager and the
	/// asset by name and type. A cached object of a different type misses here, and since the key
	/// already exists it is not replaced, so that lookup reloads from the bundle every time.
	/// </summary>
	public static T LoadAssetBundle<T>(string assetBundlePath, string assetName, bool useAssetBundleCache = true, bool isStreamingAsset = false) where T : UnityEngine.Object
	{
		T result = null;

		UnityEngine.Object returnObj = null;

		string assetCacheKey = string.Format("{0}/{1}", assetBundlePath, assetName);

		if(assetLoadedCache != null && assetLoadedCache.TryGetValue(assetCacheKey, out returnObj))
		{
			result = returnObj as T;
			if(result != null)
			{
				return result;
			}
		}

		AssetBundle assetBundle = AssetBundleManager.instance.LoadAssetBundle(assetBundlePath, useAssetBundleCache, isStreamingAsset);

		// A bundle that cannot be loaded yields null, which callers treat as asset not found.
		if (assetBundle == null)
		{
			return null;
		}

		result = assetBundle.Load(assetName, typeof(T)) as T;

		// Results are cached unless null, already cached, or coming from a path containing
		// "/resources/datatable" in any case, so data table assets are read from the bundle on
		// each call.
		if (result != null && assetLoadedCache != null && !assetLoadedCache.ContainsKey(assetCacheKey) && !assetBundlePath.ToLower().Contains("/resources/datatable"))
		{
			assetLoadedCache.Add(assetCacheKey, result);
		}

		return result;
	}

	public static void RestoreShader(GameObject go)
	{
	}

	// 로비에서 방장 캐릭터 보여줄 때, 소환.
	public static Character CreateLordCharacter(int dataId)
	{
		GameObject originalLordGO = CreateLordGameObject(dataId);

		LordPlayer lordPlayer = originalLordGO.GetComponent<LordPlayer>();
		if (lordPlayer == null)
		{
			lordPlayer = originalLordGO.AddComponent<LordPlayer>();
		}
		lordPlayer.Init(LordUserManager.instance.lordData.lordGenderData);

		RestoreShader(originalLordGO);

		return lordPlayer;
	}

	/// <summary>
	/// Same lookup as CreateLordPrefabInLobby: model name from LordUserManager, underscore-split
	/// bundle name, "_CN" variant first.
	/// </summary>
	private static GameObject CreateLordGameObject(int dataId)
	{
		string lordPrefabFileName = LordUserManager.instance.lordData.modelPrefabName;
		string prefabDirectory = GetAssetBundlePath(LordPrefabDirectory, lordPrefabFileName, true);

		GameObject lordResource = LoadPrefabFromAssetBundle(prefabDirectory, lordPrefabFileName, true, true);
		GameObject originalLordGO = Instantiate(lordResource) as GameObject;
		if (originalLordGO == null) { return null; }
		return originalLordGO;
	}

	/// <summary>
	/// Loads a fixed prefab name from the player folder and ensures PrefabAnimationPlay; no
	/// Character component is added.
	/// </summary>
	public static GameObject CreateNightmareNPCGameObject()
	{
		string lordPrefabFileName = "NPCMary_01";
		string prefabDirectory = GetAssetBundlePath(ResourceManager.PlayerPrefabDirectory, lordPrefabFileName, true);

		GameObject lordResource = LoadPrefabFromAssetBundle(prefabDirectory, lordPrefabFileName, true, true);
		GameObject originalLordGO = Instantiate(lordResource) as GameObject;
		if (originalLordGO == null) { return null; }
		PrefabAnimationPlay prefabAnimationPlay = originalLordGO.GetComponent<PrefabAnimationPlay>();
		if (prefabAnimationPlay == null)
		{
			prefabAnimationPlay = originalLordGO.AddComponent<PrefabAnimationPlay>();
		}
		return originalLordGO;
	}

	/// <summary>
	/// Builds the crystal from a fixed prefab in the lord folder without a localized lookup and
	/// drives it with a LordPlayer initialized from the lord's gender data.
	/// </summary>
	public static Character CreateCrystalSkillPlayer(GameObject charGo = null)
	{
		string crystalPrefabAssetBundleName = "Crystal_01";
		string assetBundlePath = GetAssetBundlePath(LordPrefabDirectory, crystalPrefabAssetBundleName, true);

		GameObject charResource		= LoadPrefabFromAssetBundle(assetBundlePath, crystalPrefabAssetBundleName);

		charGo								= Instantiate(charResource) as GameObject;

		LordPlayer lordPlayer = charGo.GetComponent<LordPlayer>();
		if (lordPlayer == null)
		{
			lordPlayer = charGo.AddComponent<LordPlayer>();
		}
		lordPlayer.Init(LordUserManager.instance.lordData.lordGenderData);

		RestoreShader(charGo);

		return lordPlayer;
	}

	// 길드 로딩
	public static Character CreateGuildLoader(int dataId, GameObject charGo = null)
	{
		string prefabName = "GuildSoldier_01";
		string assetBundlePath = GetAssetBundlePath(LordPrefabDirectory, prefabName, true);

		GameObject charResource		= LoadPrefabFromAssetBundle(assetBundlePath, prefabName);

		charGo						= Instantiate(charResource) as GameObject;

		LordPlayer lordPlayer = charGo.GetComponent<LordPlayer>();
		if (lordPlayer == null)
		{
			lordPlayer = charGo.AddComponent<LordPlayer>();
		}
		lordPlayer.Init(LordUserManager.instance.lordData.lordGenderData);

		RestoreShader(charGo);

		return lordPlayer;
	}

	#region MapObject

	/// <summary>
	/// The map object row is required; without it nothing is created. When no GameObject is
	/// supplied it is either built from the row's graphic prefab or, for the special lobby case
	/// below, from the lord model.
	/// </summary>
	public static MapObject CreateMapObject(int dataId, GameObject objectGo = null)
	{
		MapObjectData	mapObjectData		= MapObjectDataManager.GetData(dataId);

		if (mapObjectData == null)
		{
			return null;
		}

		if (objectGo == null)
		{
			// graphicComponent에 로비 이동 관련 리소스 아이디가 들어가 있을 경우, 해당 맵 오브젝트를 로비 유저 객체로 생성한다.
			bool isMakeUserModel = false;
			// Only in a Lobby region and only for this one map object id is the lord model used
			// instead of the map graphic.
			if(DungeonManager.instance.CurRegion != null && DungeonManager.instance.CurRegion.regionType == (int)RegionType.Lobby && dataId == 655465)
			{
				isMakeUserModel = true;
			}

			if(isMakeUserModel)
			{
				// The replaced id only picks the model; Init below still receives the map object
				// row of the original id.
				dataId = LordUserManager.instance.lordData.lordGenderData.creatureId;
				objectGo = CreateLordGameObject(dataId);
			}
			else
			{
				// The graphic name is split at its first underscore to find the bundle, and the
				// full name selects the prefab inside it.
				string prefabDirectory	= GetAssetBundlePath(MapObjectPrefabDirectory, mapObjectData.graphic, true);
				GameObject objectResource	= LoadPrefabFromAssetBundle(prefabDirectory, mapObjectData.graphic);
				if(objectResource == null)
				{
					return null;
				}

				objectGo = Instantiate(objectResource) as GameObject;
			}
		}

		MapObject	mapObjectScript		= objectGo.GetComponent<MapObject>();
		if (mapObjectScript == null)
		{
			mapObjectScript = objectGo.AddComponent<MapObject>();
		}
		mapObjectScript.Init(mapObjectData);

		RestoreShader(objectGo);

		return mapObjectScript;
	}

	/// <summary>
	/// Same construction as CreateMapObject without the lobby lord substitution.
	/// </summary>
	public static MapItem CreateMapItem(int dataId, GameObject itemGo = null)
	{
		MapObjectData	mapObjectData		= MapObjectDataManager.GetData(dataId);

		if (mapObjectData == null)
		{
			return null;
		}

		if (itemGo == null)
		{
			string prefabDirectory	= GetAssetBundlePath(MapObjectPrefabDirectory, mapObjectData.graphic, true);
			GameObject itemResource	= LoadPrefabFromAssetBundle(prefabDirectory, mapObjectData.graphic);
			if (itemResource == null)
			{
				return null;
			}

			itemGo = Instantiate(itemResource) as GameObject;
		}

		MapItem	mapItemScript		= itemGo.GetComponent<MapItem>();
		if (mapItemScript == null)
		{
			mapItemScript = itemGo.AddComponent<MapItem>();
		}
		mapItemScript.Init(mapObjectData);

		RestoreShader(itemGo);

		return mapItemScript;
	}
	#endregion

	// 스테이지 데이터 Res에서 Text를 열어 참조
	public static TextAsset GetDungeonTextAsset(string dungeonName, string mission, string assetType)
	{
		string baseSeriesPath = GameStage.GetResRegionPath(dungeonName, true);
		string pathMap = string.Format("{0}{1}", GameDataResPath, baseSeriesPath);
		string assetBundlePath = string.Empty;

		string missionKey = string.Format("{0}_{1}", dungeonName, mission);
		assetBundlePath = GetAssetBundlePath(pathMap, missionKey);

		TextAsset gameData = LoadResourceFromAssetBundle<TextAsset>(assetBundlePath, assetType);

		return gameData;
	}


	/// <summary>
	/// A cached image is handed to the callback synchronously and the URL is ignored, since the
	/// cache is keyed by image name only. Otherwise the -= then += pair makes sure
	/// OnDownloadTexture is in the local delegate exactly once, so the downloaded texture lands in
	/// the cache when NetworkRequester invokes it.
	/// </summary>
	public void DownloadTexture(string url, string imageName, WWWOnTexture callBack) 
	{
		// 이미 다운로드 되었으므로, 그 이미지 리턴한다.
		if (downloadTextures.ContainsKey(imageName))
		{
			Texture2D texture = downloadTextures[imageName];
			callBack(imageName, texture);
			return;
		}

		callBack -= OnDownloadTexture;
		callBack += OnDownloadTexture;
		string realURL = url + "/" + imageName;
		NetworkRequester network = new NetworkRequester(realURL);
		network.DownloadImage(imageName, callBack);
	}

	/// <summary>
	/// Removes the texture from the cache and destroys it, so any holder of that texture afterwards
	/// sees a destroyed object.
	/// </summary>
	public void RemoveDownloadText(string imageName)
	{
		Texture2D texture = null;
		if (downloadTextures.TryGetValue(imageName, out texture))
		{
			downloadTextures.Remove(imageName);
			UtilFunc.Destroy(texture);
		}
	}

	/// <summary>
	/// Overwrites an existing entry of the same name rather than adding a duplicate.
	/// </summary>
	void OnDownloadTexture(string imageName, Texture2D downloadTexture)
	{
		downloadTextures[imageName] = downloadTexture;
	}

	/// <summary>
	/// Title BGM, UI effect defines and intro voices come from Resources, and title BGM ignores
	/// soundName in favour of "BGM_GameStart". Every other type loads from a bundle named by the
	/// full sound name; a type missing from the switch leaves the directory empty, giving
	/// defaultDataPath + "/" + soundName + ".unity3d".
	/// </summary>
	public static AudioClip GetSoundClip(SoundDirectoryType type, string soundName)
	{
		string directory = string.Empty;
		switch(type)
		{
		case SoundDirectoryType.BGM:				directory = SoundBGMDirectory;			break;
		case SoundDirectoryType.TItleBGM:			directory = SoundBGMGameTitle;			break;
		case SoundDirectoryType.UIEffect:			directory = SoundUIEffectDirectory;		break;
		case SoundDirectoryType.SFXOfCommon:		directory = SoundSFXOfCreature;			break;
		case SoundDirectoryType.UIEffectDefine:		directory = SoundUIEffectDefine;		break;
		case SoundDirectoryType.Skill:				directory = SoundSFX;					break;
		case SoundDirectoryType.IntroVoice:			directory = SoundIntroVoice;			break;
		case SoundDirectoryType.Voice:				directory = SoundVoice;					break;
		}

		// Load from resource
		{
		    string path = string.Empty;
		    AudioClip clip = null;

		    if (type == SoundDirectoryType.TItleBGM)
		    {
		        path = string.Format("{0}/{1}", directory, "BGM_GameStart");
		        clip = Resources.Load(path, typeof(AudioClip)) as AudioClip;
		        return clip;
		    }
		    if (type == SoundDirectoryType.UIEffectDefine)
		    {
		        path = string.Format("{0}/{1}", directory, soundName);
		        clip = Resources.Load(path, typeof(AudioClip)) as AudioClip;
		        return clip;
		    }
		    if (type == SoundDirectoryType.IntroVoice)
		    {
		        path = string.Format("{0}/{1}", directory, soundName);
		        clip = Resources.Load(path, typeof(AudioClip)) as AudioClip;
		        return clip;
		    }
		}	// END : Load from resource

		string fileName = soundName;
		// Voice names may include folders: for "Hero/Greet01" the bundle path uses the whole name
		// while the asset inside is "Greet01".
		if(type == SoundDirectoryType.Voice)
		{
			string[] nameSplit = fileName.Split('/');
			fileName = nameSplit[nameSplit.Length - 1];
		}

		string assetBundlePath = GetAssetBundlePath(directory, soundName);
		AudioClip soundClip = LoadResourceFromAssetBundle<AudioClip>(assetBundlePath, fileName);

		return soundClip;
	}

	#region 1.28 2D UI 시작
	#region Create System Prefab

	//1.28 2D UI 시작
	public static GameObject CreateSystemPrefab(string prefabPath, Transform parent)
	{
		string path = string.Format("{0}/{1}", SystemPrefabPath, prefabPath);
		GameObject prefab = Resources.Load(path) as GameObject;
		if (prefab == null)
		{
			return null;
		}

		GameObject	returnObj	= Instantiate(prefab) as GameObject;
		returnObj.transform.parent = parent;
		return returnObj;
	}


	/// <summary>
	/// Reparenting keeps the world pose, so the prefab's local position, scale and rotation are
	/// copied back afterwards to keep its UI layout.
	/// </summary>
	public static GameObject CreateGUIPrefab(string prefabPath, GameObject parent)
	{
		GameObject	prefab	= LoadLocalizePrefab(GUIPath, prefabPath);
		if (prefab == null)
		{
			return null;
		}

		GameObject	returnObj	= Instantiate(prefab) as GameObject;

		Transform	returnT		= returnObj.transform;
		Transform	prefabT		= prefab.transform;

		returnT.parent			= parent.transform;

		// UI에 크기 관련 설정.
		returnT.localPosition	= prefabT.localPosition;
		returnT.localScale		= prefabT.localScale;
		returnT.localRotation	= prefabT.localRotation;
		
		return returnObj;
	}
	/// <summary>
	/// The loaded prefab asset itself is deactivated before instantiation, so the copy starts
	/// inactive and every later load of the same prefab in this session also comes back inactive.
	/// </summary>
	public static GameObject CreatePoupImageGUIPrefab(string resName)
	{
		GameObject	prefab	= LoadLocalizePrefab(PopupImgGUIPath, resName);
		if(prefab == null)
		{
			return null;
		}

		prefab.SetActive(false);
		GameObject	returnObj	= Instantiate(prefab) as GameObject;
		
		return returnObj;
	}

	//Tutorial Open Scenario
	public static GameObject CreateGUIPrefab(TutorialGUIRes type)
	{
		GameObject	prefab	= LoadLocalizePrefab(TutorialGUIPath, GetPathGUI(type));
		if (prefab == null)
		{
			return null;
		}

		GameObject	returnObj	= Instantiate(prefab) as GameObject;
		return returnObj;
	}

	/// <summary>
	/// Returns the prefab without instantiating it; unlisted widgets fall back to their enum name
	/// as the path.
	/// </summary>
	public static GameObject LoadGUIPrefab(WidgetType widgetType)
	{
		GameObject	prefab	= LoadLocalizePrefab(GUIPath, GetPathGUI(widgetType));
		if (prefab == null)
		{
			return null;
		}

		return prefab;
	}

	public static GameObject LoadGUIPrefab(TutorialGUIRes type)
	{
		GameObject	prefab	= LoadLocalizePrefab(TutorialGUIPath, GetPathGUI(type));
		if (prefab == null)
		{
			return null;
		}

		return prefab;
	}

	/// <summary>
	/// Maps a window to its prefab path relative to the GUI prefab folder; window types not listed
	/// return string.Empty. The group folder in the path is fixed per entry and does not always
	/// match the window's scene.
	/// </summary>
	public static string GetPathGUI(WindowType windowGUI)
	{


		string path = string.Empty;

		switch (windowGUI)
		{
		case WindowType.Title: 				path                     = "TitleGroup/TitleGUI"; break;
		case WindowType.CreateAccount: 		path                     = "TitleGroup/LoginCreateGUI"; break;
		case WindowType.Login: 				path                     = "TitleGroup/LoginGUI"; break;
		case WindowType.MakeNickname: 		path                     = "TitleGroup/MakeNicknameGUI"; break;
		case WindowType.Patch: 				path                     = "TitleGroup/PatchGUI"; break;
		case WindowType.PolicyTerms: 		path                     = "TitleGroup/PolicyTermsGUI"; break;

		case WindowType.Chatting: 			path                     = "UnionGroup/ChattingPopupGUI"; break;
		case WindowType.SystemNotification: path                     = "UnionGroup/SystemNotificationGUI"; break;
		case WindowType.Dialog: 			path                     = "UnionGroup/DialogGUI"; break;
		case WindowType.DungeonResult: 		path                     = "UnionGroup/DungeonResultGUI"; break;
		case WindowType.GameOver: 			path                     = "UnionGroup/GameOverGUI"; break;
		case WindowType.RewardPopup: 		path                     = "UnionGroup/RewardPopupGUI"; break;
		case WindowType.RewardIconPopup:	path                     = "UnionGroup/RewardIconPopupGUI"; break;
		case WindowType.RewardRecruitPopup:	path                     = "UnionGroup/RewardRecruitPopupGUI"; break;
		case WindowType.MonsterDetailPopup: path                     = "UnionGroup/MonsterDetailPopup"; break;
		case WindowType.ItemDetailPopup:	path					 = "UnionGroup/ItemDetailPopup"; break;
		case WindowType.MileageRewardDetailPopup: path				 = "UnionGroup/MileageRewardDetailPopup"; break;
		case WindowType.RewardDetailPopup:	path                     = "UnionGroup/RewardDetailPopup"; break;
		case WindowType.HeroStatDetailPopup: path					 = "UnionGroup/HeroStatDetailPopup"; break;
		case WindowType.EquipmenInfoPopup:	path					 = "UnionGroup/EquipmentInfoPopupGUI"; break;
		case WindowType.RuneInfoPopup:		path					 = "UnionGroup/RuneInfoPopupGUI"; break;
		case WindowType.FriendRequestPopup: path                     = "UnionGroup/FriendRequestPopupGUI"; break;
		case WindowType.CharacterDetailPopupGUI: path                     = "UnionGroup/CharacterDetailPopupGUI"; break;
		case WindowType.GuildRaidMapBonusPopupGUI: path = "UnionGroup/GuildRaidMapBonusPopupUI"; break;
		case WindowType.PurchaseRestoration: path                    = "UnionGroup/PurchaseRestorationPopupGUI"; break;
		case WindowType.CharacterSkillDetailPopup: path                     = "UnionGroup/CharacterSkillDetailPopup"; break;

		case WindowType.PackageShopSingleGUI: path					= "UnionGroup/PackageShopSingleGUI"; break;
		case WindowType.PackageShopTripleGUI: path					= "UnionGroup/PackageShopTripleGUI"; break;
		case WindowType.PackageShopListGUI: path					= "UnionGroup/PackageShopListGUI"; break;
		case WindowType.PackageShopMDGUI: path						= "UnionGroup/PackageShopMDGUI"; break;
		case WindowType.PackageShopQuadGUI: path					= "UnionGroup/PackageShopQuadGUI"; break;
		case WindowType.PackageShopADGUI: path						= "UnionGroup/PackageShopADGUI"; break;
		case WindowType.PackageShopForHeroGUI: path					= "UnionGroup/PackageShopHeroGUI"; break;
		case WindowType.PackageShopForHero2GUI: path				= "UnionGroup/PackageShopHero2GUI"; break;
		case WindowType.PackageShopForHero3GUI: path				= "UnionGroup/PackageShopHero3GUI"; break;
		case WindowType.PackageShopNewGUI: path						= "UnionGroup/PackageShopNewGUI"; break;
		case WindowType.PackageItemDetailGUI: path					= "UnionGroup/PackageItemDetailGUI"; break;

		case WindowType.DimensionBreakDirectionPopup: path			= "UnionGroup/DimensionBreakDirectionPopup"; break;

		case WindowType.OwnProperty: path							= "UnionGroup/OwnPropertyGUI"; break;
		case WindowType.CheckAgeLimit: path							= "UnionGroup/CheckAgeLimit"; break;
		case WindowType.ShopCheckGoods: path						= "UnionGroup/ShopCheckGoods"; break;
		case WindowType.RepeatPlayGUI: path							= "UnionGroup/RepeatPlayGUI"; break;
		case WindowType.RepeatPlayRewardGUI: path					= "UnionGroup/RepeatPlayRewardGUI"; break;
		case WindowType.SweepPlayRewardGUI: path					= "UnionGroup/SweepPlayRewardGUI"; break;
		case WindowType.PackageInfoPopupGUIv1:						path = "UnionGroup/PackageInfoPopupGUIv1"; break;

		case WindowType.InputBreaker: 		path = "CommonGroup/InputBreakerGUI"; break;
		case WindowType.BannerBackground:	path = "CommonGroup/BannerBackgroundGUI"; break;

		case WindowType.Blind: 				path                     = "LobbyGroup/Blind"; break;
		case WindowType.MainLobby: 			path                     = "LobbyGroup/MainLobbyGUI"; break;
		case WindowType.WorldLobby: 		path                     = "LobbyGroup/WorldLobbyGUI"; break;
		case WindowType.WorldChoiceLobby: 	path                     = "LobbyGroup/WorldChoiceLobbyGUI"; break;
		case WindowType.PVPLobby: 			path                     = "LobbyGroup/PVPLobbyGUI"; break;
		case WindowType.LordInfo: 			path                     = "LobbyGroup/LordInfoGUI"; break;
		case WindowType.FriendInfo: 		path                     = "LobbyGroup/FriendGUI"; break;
		case WindowType.Expedetion: 		path					 = "LobbyGroup/Expedition/ExpeditionGUI"; break;
		case WindowType.ExpedetionRegionReward: path				= "LobbyGroup/Expedition/ExpeditionRegionRewardGUI"; break;
		case WindowType.ExpedetionOrganizer:path					= "LobbyGroup/Expedition/ExpeditionOrganizerGUI"; break;
		case WindowType.ExpedetionReward:	path					= "LobbyGroup/Expedition/ExpeditionRewardGUI"; break;
		case WindowType.Option: 			path					 = "LobbyGroup/Popup/OptionGUI"; break;
		case WindowType.CouponGUI: 			path                     = "LobbyGroup/Popup/CouponGUI"; break;
		case WindowType.InventoryCreatureSmall: path                 = "LobbyGroup/Inventory/InventoryCreatureSmallGUI"; break;
		case WindowType.InventoryCreature: 	path                     = "LobbyGroup/Inventory/InventoryCreatureGUI"; break;
		case WindowType.InventoryAttackTeam:path                     = "LobbyGroup/Inventory/InventoryAttackTeamGUI"; break;
		case WindowType.InventoryArcadeAttackTeam: path				 = "LobbyGroup/Inventory/InventoryArenaAttackTeamGUI"; break;
		case WindowType.InventoryMonster: 	path                     = "LobbyGroup/Inventory/InventoryMonsterGUI"; break;
		case WindowType.InventoryEquipment: path                     = "LobbyGroup/Inventory/InventoryEquipmentGUI"; break;
		case WindowType.InventoryRune: 		path                     = "LobbyGroup/Inventory/InventoryRuneGUI"; break;
		case WindowType.HeroInfo: 			path                     = "LobbyGroup/HeroInfo/HeroInfoMenuGUISeason2"; break;
		case WindowType.HeroInfoPortrait: 	path                     = "LobbyGroup/HeroInfo/HeroInfoPortraitGUI"; break;
		case WindowType.HeroInfoDetailInfo:	path                     = "LobbyGroup/HeroInfo/HeroInfoDetailInfoGUISeason2"; break;
		case WindowType.HeroInfoCretureSkill:path                    = "LobbyGroup/HeroInfo/HeroInfoCreatureSkillGUI"; break;
		case WindowType.HeroInfoPotentailUP:path                     = "LobbyGroup/HeroInfo/HeroInfoPotentailUPGUI"; break;
		case WindowType.HeroInfoLevelUp: 	path                     = "LobbyGroup/HeroInfo/HeroInfoLevelUPGUISeason2"; break;
		case WindowType.HeroInfoRebirth: 	path					 = "LobbyGroup/HeroInfo/HeroInfoRebirthGUI"; break;
		case WindowType.HeroInfoEquipment: 	path					 = "LobbyGroup/HeroInfo/HeroInfoEquipmentGUI"; break;
		case WindowType.HeroInfoPotentialPrediction: path            = "LobbyGroup/HeroInfo/PotentialPredictionGUI"; break;
		case WindowType.HeroInfoRune: 		path                     = "LobbyGroup/HeroInfo/HeroInfoRuneGUI"; break;
		case WindowType.EquipmentMenu: 		path                     = "LobbyGroup/EquipmentMenu/EquipmentMenuGUI"; break;
		case WindowType.EquipmentGradeUp: 	path                     = "LobbyGroup/EquipmentMenu/EquipmentGradeUpPopup"; break;
		case WindowType.EquipmentOptionChange: path                  = "LobbyGroup/EquipmentMenu/EquipmentOptionChangePopup"; break;
		case WindowType.EquipmentSmelt: 	path                     = "LobbyGroup/EquipmentMenu/EquipmentSmeltPopup"; break;
		case WindowType.EquipmentDictionary: path                    = "LobbyGroup/EquipmentMenu/EquipmentDictionaryUI"; break;
		case WindowType.EquipmentDivert: path							= "LobbyGroup/EquipmentMenu/EquipmentDivertGUI"; break;
		case WindowType.EquipmentDivertCheck: path							= "LobbyGroup/EquipmentMenu/EquipmentComposeCheckPopupGUI"; break;
		case WindowType.EquipmentMonthlySet: path						 = "LobbyGroup/EquipmentMenu/EquipmentMonthlySetGUI"; break;
		case WindowType.EquipmentAlchemyExpect: path					 = "LobbyGroup/EquipmentMenu/EquipmentAlchemyExpectGUI"; break;
		case WindowType.EquipmentTranscend: path					 = "LobbyGroup/EquipmentMenu/EquipmentTranscendPopup"; break;
		case WindowType.EquipmentDisAssembly:						 path = "LobbyGroup/EquipmentMenu/EquipmentDisAssemblyGUI"; break;
		case WindowType.RuneMenu: 			path                     = "LobbyGroup/RuneMenu/RuneMenuGUI"; break;
		case WindowType.RuneGradeUp: 		path                     = "LobbyGroup/RuneMenu/RuneGradeUpPopup"; break;
		case WindowType.RuneOptionChange: 	path                     = "LobbyGroup/RuneMenu/EquipmentOptionChangePopup"; break;
		case WindowType.RuneAlchemyExpect: path							= "LobbyGroup/RuneMenu/RuneAlchemyExpectGUI"; break;
		case WindowType.RuneDisAssembly: 	path					 = "LobbyGroup/RuneMenu/RuneDisAssemblyGUI"; break;
		case WindowType.SmeltMaterialChange:path                     = "LobbyGroup/EquipmentMenu/SmeltMaterialChangeMenu"; break;
		case WindowType.Mail: 				path                     = "LobbyGroup/MailGUI"; break;
		case WindowType.PVP: 				path                     = "LobbyGroup/PVP/PVPGUI"; break;
		case WindowType.PVPGetReward: 		path					 = "LobbyGroup/PVP/PVPGetRewardGUI"; break;
		case WindowType.PVPNewSeasonOpenPopup: path					 = "LobbyGroup/PVP/PVPNewSeasonOpenPopup"; break;
		case WindowType.PVPGradeChangeInfoPopup: path					 = "LobbyGroup/PVP/PVPGradeChangeInfoPopup"; break;
		case WindowType.PVPGradeRewardInfoPopup: path					 = "LobbyGroup/PVP/PVPGradeRewardInfoPopup"; break;
		case WindowType.PVPOffenseRewardPopup: path						= "UnionGroup/PVPOffenseRewardPopup"; break;
		case WindowType.LordMenu: 			path                     = "LobbyGroup/LordMenuGUI"; break;
		case WindowType.SubScenario: 		path                     = "LobbyGroup/SubScenarioMenuGUI"; break;
		case WindowType.PackageShop: 		path                     = "LobbyGroup/Shop_S2/NewPackageShopGUI"; break;
		case WindowType.IntegratedShop: 	path					 = "LobbyGroup/Shop_S2/IntegratedShopGUI"; break;
		case WindowType.NormalShop:			path					 = "LobbyGroup/Shop_S2/NormalShopGUI"; break;
		case WindowType.EventCoinShop:		path					 = "LobbyGroup/Shop_S2/EventCoinShop"; break;
		case WindowType.ShopTopMenu:			path							= "LobbyGroup/Shop/ShopLordInfoGUI"; break;
		case WindowType.LaborartoryTopMenu:		path					 ="LobbyGroup/LaboratoryTopInfoGUI"; break;
		case WindowType.DungeonWorldMap: 	path                     = "LobbyGroup/Dungeon/DungeonWorldMapS1GUI"; break;
		case WindowType.DungeonWorldMapS2: 	path					 = "LobbyGroup/Dungeon/DungeonWorldMapS2GUI"; break;
		case WindowType.WorldDungeonList:	path					= "LobbyGroup/Dungeon/WorldDungeonListMenuGUI"; break;
		case WindowType.DungeonList: 		path					 = "LobbyGroup/Dungeon/DungeonListMenuGUI"; break;
		case WindowType.DungeonInfo: 		path					 = "LobbyGroup/Dungeon/DungeonDetailInfo"; break;
		case WindowType.DungeonInfoNormal: 	path					 = "LobbyGroup/Dungeon/DungeonDetailNormalInfoGUI"; break;
		case WindowType.DungeonInfoScenario: path					 = "LobbyGroup/Dungeon/DungeonDetailScenarioGUI"; break;
		case WindowType.DungeonInfoDimension: path					 = "LobbyGroup/Dungeon/DimensionDungeonDetailInfoGUI"; break;
		case WindowType.DungeonBoard: 		path					 = "LobbyGroup/Dungeon/DungeonBoardGUI"; break;
		case WindowType.HeroBoard:			path					 = "LobbyGroup/HeroInfo/HeroBoardGUI"; break;
		case WindowType.BoardReportPopup:		path					 = "LobbyGroup/Popup/BoardReportPopupGUI"; break;
		case WindowType.DungeonClearRegionDirect: path              = "LobbyGroup/Dungeon/ClearDirectRegionGUI"; break;

		case WindowType.DungeonDaily: 		path					 = "LobbyGroup/Dungeon/DailyDungeonPopupGUI"; break;
		case WindowType.DungeonMissionInfoPopup: path				= "LobbyGroup/Dungeon/DungeonDetailMissionInfoPopup"; break;
		case WindowType.DungeonDetailInfoPopup: path				= "LobbyGroup/Dungeon/DungeonDetailInfoPopup"; break;
		case WindowType.SkillAISetting:		path					 = "LobbyGroup/Dungeon/SkillAiSettingPopupGUI"; break;
		case WindowType.FosterPopup:		path					 = "LobbyGroup/Popup/FosterPopup"; break;
		case WindowType.Achievement:		path			= "LobbyGroup/AchievementGUI"; break;
		case WindowType.LaboratoryGUI:		path			=       "LobbyGroup/LordLaboratory"; break;
		case WindowType.CostumeGUI:			path			= "LobbyGroup/HeroInfo/CostumeGUI";break;
		case WindowType.CostumeStat:		path			= "LobbyGroup/HeroInfo/CostumeStatPopup"; break;
		case WindowType.LordMasteryPurchase: path			= "LobbyGroup/LordMasteryPurchaseGUI"; break;
		case WindowType.AccountSyncBoxGUI:  path			=    "LobbyGroup/Popup/AccountSyncBoxGUI"; break;
		case WindowType.EquipmentSetBonusPopup: path        = "LobbyGroup/HeroInfo/EquipmentSetBonusPopupGUI"; break;
		case WindowType.HeroInfoSkillLevelUp: path        = "LobbyGroup/HeroInfo/HeroSkillLevelUpSeason2"; break;

		case WindowType.DailyDungeoninfoPopup:      path        = "LobbyGroup/Dungeon/DailyDungeonInfoPopup"; break;
		case WindowType.Gacha: path = "LobbyGroup/NewGachaDirectGUI"; break;

		//infinityDungeon
		case WindowType.DungeonInfinityRewardPopup: path = "LobbyGroup/Dungeon/DungeonInfinityRewardPopupUI"; break;
		case WindowType.DungeonInfinityRankingPopup: path = "LobbyGroup/Dungeon/DungeonInfinityRankingPopupUI"; break;
		case WindowType.DungeonInfinityNewSeasonPopup: path = "LobbyGroup/Dungeon/DungeonInfinityNewSeasonPopup"; break;

		//guild
		case WindowType.GuildNoMemberGUI: path = "LobbyGroup/Guild/GuildNoMemberGUI"; break;
		case WindowType.GuildManagerGUI: path = "LobbyGroup/Guild/GuildManagerGUI"; break;
		case WindowType.GuildLobbyGUI: path = "LobbyGroup/Guild/GuildLobbyGUI"; break;
		case WindowType.GuildWritePopupGUI: path = "WidgetGroup/Popup/GuildNoticeWritePopupGUI"; break;
		case WindowType.GuildLogViewGUI: path = "WidgetGroup/Popup/GuildLogViewGUI"; break;
		case WindowType.GuildAttendRewardPopupUI: path = "WidgetGroup/Popup/GuildAttendRewardPopupUI"; break;
		case WindowType.GuildNagativePopupGUI: path = "WidgetGroup/Popup/GuildNegativeDirectionPopup"; break;
		case WindowType.GuildWelcomPopupGUI: path = "WidgetGroup/Popup/GuildWelcomPopup"; break;
		case WindowType.GuildAttendPopup: path = "WidgetGroup/Popup/GuildAttendPopup"; break;

		case WindowType.StackCount: path = "LobbyGroup/StackCountPopup"; break;
		case WindowType.RepeatPlayStart: path = "LobbyGroup/RepeatPlayStartInfoPopup"; break;

		//SoulGear
        case WindowType.SoulGearGUI: path = "LobbyGroup/SoulGear/SoulGearGUI"; break;
        case WindowType.SoulGearStat: path = "LobbyGroup/SoulGear/SoulGearStatPopup"; break;
        case WindowType.SoulGearDetail: path = "LobbyGroup/Popup/SoulGearDetailPopup"; break;
        case WindowType.SoulGearGradeUp: path = "LobbyGroup/SoulGear/SoulGearGradeUpPopup"; break;
        case WindowType.OverlapSkillPopup: path = "LobbyGroup/SoulGear/OverlapSkillDetailPopup"; break;
		case WindowType.GuildRaidRankingPopupGUI: path = "LobbyGroup/Guild/GuildRaidRankingPopupGUI"; break;
		case WindowType.GuildRaidMercenaryPopupGUI: path = "LobbyGroup/Guild/GuildRaidMercenaryPopupGUI"; break;
		case WindowType.DungeonInfoGuildRaid: path = "LobbyGroup/Dungeon/GuildRaidDungeonDetailInfoGUI"; break;
		case WindowType.GuildRaidRewardInfoPopupGUI: path = "LobbyGroup/Guild/GuildRaidRewardInfoPopupGUI"; break;
		case WindowType.GuildRaidNewSeasonPopup: path = "LobbyGroup/Guild/GuildRaidNewSeasonPopup"; break;
		case WindowType.GuildRaidRewrdResultPopupGUI: path = "LobbyGroup/Guild/GuildRaidRewardResultPopupGUI"; break;
		case WindowType.GuildManagePopupGUI: path = "LobbyGroup/Guild/GuildManagePopupGUI"; break;
		case WindowType.GuildMarkPopupGUI: path = "LobbyGroup/Guild/GuildMarkPopupGUI"; break;

		//Guide Quest
		case WindowType.GuideQuestPopupGUI: path = "LobbyGroup/Popup/GuideQuestPopupGUI"; break;
		case WindowType.GuideQuestInfoPopupGUI: path = "LobbyGroup/Popup/GuideQuestInfoPopupGUI"; break;

        case WindowType.DefenseRewardInfoPopup: path = "LobbyGroup/Dungeon/DefenseRewardInfoPoupGUI"; break;
        case WindowType.DefenseList: path = "LobbyGroup/Dungeon/DefenseListGUI"; break;
        case WindowType.DefenseDetailInfoGUI: path = "LobbyGroup/Dungeon/DefenseDungeonDetailInfoGUI"; break;

		case WindowType.SweepPlayStartGUI: path					= "LobbyGroup/SweepPlayStartGUI"; break;
		case WindowType.GachaShop: path = "LobbyGroup/Shop_S2/GachaShopGUI03"; break;

		//In game

		case WindowType.GameGUI: 			path                     = "DungeonGroup/GameGUI"; break;
		case WindowType.GameStartGUI:		path                     = "DungeonGroup/GameStartGUI"; break;
		case WindowType.ActionButtonGUI: 	path                     = "DungeonGroup/ActionButtonGUI"; break;
		case WindowType.BattleInfoGUI: 		path                     = "DungeonGroup/BattleInfoGUI"; break;
		case WindowType.TurnTableGUI: 		path                     = "DungeonGroup/TurnTableGUI"; break;
		case WindowType.CoopPlayDirectionGUI: path                   = "DungeonGroup/CoopPlayDirectionGUI"; break;
		case WindowType.LordSkillGUI:		path					= "DungeonGroup/LordSkillGUI";break;
		case WindowType.LordSkillTitleGUI:	path					= "DungeonGroup/LordSkillTitleGUI";break;
		case WindowType.CrystalSkillGUI:	path					= "DungeonGroup/WorldBossRaid/CrystalSkillGUI";break;
		case WindowType.MenuButtonGUI:		path					="DungeonGroup/MenuButtonGUI"; break;
		case WindowType.PauseInGameGUI:		path					= "DungeonGroup/PauseInGameGUI"; break;
		case WindowType.SkillInfoGUI: 		path                     = "DungeonGroup/SkillInfoGUI"; break;
		case WindowType.SkillTileOccupyGUI: path = "DungeonGroup/SkillTileOccupyGUI"; break;
		case WindowType.TurnNoticeGUI:      path = "DungeonGroup/TurnNoticeGUI"; break;
		case WindowType.UnderAttackNoticeGUI:      path = "DungeonGroup/UnderAttackNoticeGUI"; break;
		case WindowType.StageTableGUI: 		path                     = "DungeonGroup/StageTableGUI"; break;
		case WindowType.TutorialStrategyInfoGUI: path                = "DungeonGroup/TutorialStrategyInfoGUI"; break;
		case WindowType.GeneralBattleNoticeGUI: path				= "DungeonGroup/GeneralBattleNoticeGUI"; break;
		case WindowType.DefenseRewardGUI: path = "UnionGroup/DefenseRewardGUI"; break;
		case WindowType.DefenseBossAppearGUI:	path				= "DungeonGroup/DefenseBossAppearGUI"; break;
		case WindowType.AwakeningSkillGUI: path						= "DungeonGroup/AwakeningSkillGUI"; break;
		case WindowType.StrategyInfoGUI: path						= "DungeonGroup/StrategyInfoGUI"; break;
		case WindowType.ScoreTableGUI: path							= "DungeonGroup/ScoreTableGUI"; break;
		case WindowType.PVPVSInfoGUI:		path					= "DungeonGroup/PVPVSInfoGUI"; break; 
		case WindowType.PVPSelectFirstTurn: path					= "DungeonGroup/PVPSelectFirstTurnPopup"; break;
		case WindowType.FriendChangeGUI: path						= "DungeonGroup/FriendChangeGUI"; break;
		case WindowType.MiniShop:			path					= "DungeonGroup/MiniShopGUI"; break;
		case WindowType.ChangeController: path						= "DungeonGroup/ChangeControllerGUI"; break;
		case WindowType.BossAppear: path							= "DungeonGroup/BossAppearGUI"; break;
		case WindowType.BossHUD: path								= "DungeonGroup/BossHUDGUI"; break;
		case WindowType.GuildRaidCharacterDetailPopup: path			= "DungeonGroup/GuildRaidBattleDetailInfo"; break;
		case WindowType.GuildRaidScroeGUI: path						= "DungeonGroup/GuildRaidScoreGUI"; break;
		case WindowType.GuildRaidMapBonusGUI: path					= "DungeonGroup/GuildRaidMapBonusGUI"; break;
		case WindowType.GuildRaidAllClearInfoPopupGUI: path         = "DungeonGroup/GuildRaidAllClearInfoPopupGUI"; break;

		case WindowType.MessageBoxGUIIcon: 	path					 = "CommonGroup/MessageBoxGUIIcon"; break;
		case WindowType.MessageBoxGUITwoIcon:path					 = "CommonGroup/MessageBoxGUITwoIcon"; break;
		case WindowType.MessageBoxGUICount: path					 = "CommonGroup/MessageBoxGUICount"; break;
		case WindowType.MessageBoxGUIComplete:path					= "CommonGroup/MessageBoxGUIComplete"; break;
		case WindowType.MessageBoxGUIResultAlram: path				 ="CommonGroup/MessageBoxGUIResultAlram"; break;
		case WindowType.MessageBoxGUISkipTutorial: path				= "CommonGroup/MessageBoxGUISkipTutorial"; break;
		case WindowType.MessageBoxGUITip:		path				 = "CommonGroup/MessageBoxTipGUI"; break;
		case WindowType.MessageBoxGUIPauseApp: path					= "CommonGroup/MessageBoxGUIPauseApp"; break;
		case WindowType.MessageBoxGUIEnchant: path                  = "CommonGroup/MessageBoxGUIEnchant"; break;

		case WindowType.ShopEquipPopupJewerly:path					="WidgetGroup/Popup/ShopEquipPopupJewerly"; break;
		case WindowType.ShopEquipFriendPopup: path					= "WidgetGroup/Popup/ShopEquipPopupFriendPoint"; break;
		case WindowType.ShopEquipPopupBlack:path					="WidgetGroup/Popup/ShopEquipPopupBlack"; break;
		case WindowType.ShopEquipPopupRainbow:path					="WidgetGroup/Popup/ShopEquipPopupRainbow"; break;
		case WindowType.ShopEquipPopupEventGUI: path				= "WidgetGroup/Popup/ShopEquipPopupEventGUI"; break;
		case WindowType.GachaMileagePopupGUI: path					= "WidgetGroup/Popup/GachaMileageInfoPopupGUI"; break;
		case WindowType.SelectEquipPopupGUI: path					= "WidgetGroup/Popup/SelectEquipPopupGUI"; break;
		case WindowType.SelectEquipRewardPopupGUI: path				= "WidgetGroup/Popup/SelectEquipRewardPopupGUI"; break;
		case WindowType.GachaEquipInfoPopupGUI: path = "WidgetGroup/Popup/GachaEquipInfoPopupGUI"; break;
		case WindowType.DailyCoocooPopupGUI: path					= "UnionGroup/DailyCoocooPopupGUI"; break;
		case WindowType.DailyCoocooRenewPopupGUI: path = "UnionGroup/DailyCoocooRenewPopupGUI"; break;
		case WindowType.DailyCoocooToastGUI: path					= "LobbyGroup/Popup/DailyCoocooToastGUI"; break;
		case WindowType.MonthlyDeliveryBuyGUI: path					= "UnionGroup/DailyCoocooBuyGUI_old"; break;
		case WindowType.MonthlyDeliveryPopupGUI: path				= "UnionGroup/DailyCoocooPopupGUI_old"; break;

		case WindowType.AttendanceCheckPopupGUI: path				= "LobbyGroup/Popup/AttendanceCheckPopupGUI"; break;
		case WindowType.AttendanceCheckRenewGUI: path				=  "LobbyGroup/Popup/AttendanceCheckRenewGUI"; break;
		case WindowType.ShorTermAttendancePopupGUI: path			= "LobbyGroup/Popup/ShorTermAttendanceEventPopupGUI"; break;
		case WindowType.ShortTermDormantAttendancePopupGUI: path	= "LobbyGroup/Popup/ShortTermDormantAttendancePopupGUI"; break;
		case WindowType.UserReviewPopupGUI: path					= "UnionGroup/UserReviewPopupGUI"; break;
		case WindowType.VoicePatchGUI: path							= "UnionGroup/VoicePatchGUI"; break;
		case WindowType.GrowStrongPopupGUI: path					= "LobbyGroup/Popup/GrowStrongHelpTipGUI"; break;
		case WindowType.GrowStrongDetailPopupGUI:	path			= "LobbyGroup/Popup/GrowStrongDetailHelpTipGUI"; break;
		case WindowType.ChangeNickNamePopup: path                   = "LobbyGroup/Popup/ShopNickNamePopup"; break;

		case WindowType.SpawnSelectItemGUI: path					= "WidgetGroup/ListItem/SpawnSelectItemGUI"; break;
		case WindowType.ArcadeSpawnSelectItemGUI: path				= "WidgetGroup/ListItem/ArcadeSpawnSelectItemGUI"; break;
		case WindowType.ArcadeRewardInfoPopupGUI: path				= "LobbyGroup/Arena/ArenaRewardInfoPopupGUI"; break;
		case WindowType.ArcadeLeagueInfoPopupGUI: path				= "LobbyGroup/Arena/ArenaLeagueInfoPopupGUI"; break;
		case WindowType.ArcadePairInfoPopupGUI: path				= "LobbyGroup/Arena/ArenaEnabledHeroListPopup"; break;

		case WindowType.ArenaRuleInfoPopupGUI: path					= "LobbyGroup/Arena/ArenaRuleInfoPopupGUI"; break;

		case WindowType.GuildSkillInfoPopup:		path					= "LobbyGroup/Guild/GuildSkilInfoPopup"; break;

		case WindowType.HeroRebirthTicketPopupGUI: path				= "LobbyGroup/HeroInfo/HeroRebirthTicketPopupGUI"; break;

		case WindowType.EventAttendancePopupGUI: path = "LobbyGroup/Popup/EventAttendancePopupGUI"; break;

		case WindowType.ActivityGUI:			path					= "LobbyGroup/Activity/ActivityGUI"; break;
		case WindowType.HitFaceImageGUI:		path					= "LobbyGroup/Popup/HitFaceImageGUI"; break;
		case WindowType.NewbieEvent:			path					= "LobbyGroup/Popup/NewbieEventGUI"; break;

		case WindowType.PayEventFirst:			path					= "LobbyGroup/Shop/PayEventFirstGUI"; break;
		case WindowType.PayEventVIP:			path					= "LobbyGroup/Shop/PayEventVIPGUI"; break;
		case WindowType.PayEventReward:			path					= "LobbyGroup/Shop/PayEventRewardGUI"; break;
		
		case WindowType.LevelUpPackagePopupGUI: path				= "UnionGroup/LevelUpPackagePopupGUI"; break;
		case WindowType.VideoPlayerGUI: path								= "UnionGroup/VideoPlayerGUI"; break;


		case WindowType.PresentationGUI: path						= "UnionGroup/PresentationGUI"; break;
		case WindowType.HeroInfoRebirthPopupGUI: path				= "LobbyGroup/HeroInfo/HeroInfoRebirthPopupGUI"; break;
		case WindowType.HeroInfoAwakeningPopupGUI: path				= "LobbyGroup/HeroInfo/HeroInfoAwakeningPopupGUI"; break;
		case WindowType.HeroInfoRebirthStatPopup: path				= "LobbyGroup/HeroInfo/HeroInfoRebirthStatPopup"; break;
		case WindowType.HeroInfoRebirthAllCreatures3D: path			= "LobbyGroup/HeroInfo/HeroInfoRebirthAllCreatures3DSeason2"; break;
		case WindowType.BattleStatusPopupGUI: path					= "LobbyGroup/Popup/BattleStatusPopupGUI"; break;

		case WindowType.InventoryUnified: path						= "LobbyGroup/Inventory/InventoryUnifiedGUI"; break;

		case WindowType.EquipmentTakeOffPopup: path                 = "LobbyGroup/EquipmentMenu/EquipmentTakeOffPopup"; break;
		case WindowType.EquipmentExchangePopup: path                = "LobbyGroup/EquipmentMenu/EquipmentExchangePopup"; break;
		case WindowType.EquipmentRetentionPopup: path               = "LobbyGroup/EquipmentMenu/EquipmentRetentionPopup"; break;

		case WindowType.RuneTakeOffPopup: path						= "LobbyGroup/RuneMenu/RuneTakeOffPopup"; break;
		case WindowType.RuneExchangePopup: path						= "LobbyGroup/RuneMenu/RuneExchangePopup"; break;

		case WindowType.Arena: path									= "LobbyGroup/Arena/ArenaGUI"; break;

		case WindowType.EquipmentViewPopup: path					= "LobbyGroup/Popup/EquipmentViewPopup"; break;
		case WindowType.PresetListPopup: path						= "LobbyGroup/Popup/PresetListPopup"; break;
		case WindowType.PresetNamePopup: path						= "LobbyGroup/Popup/PresetNamePopup"; break;
		case WindowType.WorldBossPresetListPopup: path				= "LobbyGroup/Popup/WorldBossPresetListPopup"; break;

		case WindowType.NightmareLobby:								path = "LobbyGroup/Dungeon/NightmareLobbyGUI"; break;
		case WindowType.NightmareDungeonList:						path = "LobbyGroup/Dungeon/NightmareDungeonListMenuGUI"; break;
		case WindowType.NightmareCheckPopup: path					= "LobbyGroup/Popup/NightmareCheckPopup"; break;

		case WindowType.WorldBossLobby: path						= "LobbyGroup/Dungeon/WorldBossLobbyGUI"; break;
		case WindowType.WorldBossDungeonDetailInfo: path			= "LobbyGroup/Dungeon/WorldBossDungeonDetailInfoGUI"; break;
		case WindowType.InventoryWorldBossRaidTeam: path			= "LobbyGroup/Inventory/InventoryWorldBossRaidTeamGUI"; break;
		case WindowType.WorldBossSkillGUI: path						= "DungeonGroup/WorldBossSkillGUI"; break;
		case WindowType.WorldBossShipHUDGUI: path					= "DungeonGroup/WorldBossShipHUDGUI"; break;
		case WindowType.WorldBossMiniMapPopup: path					= "LobbyGroup/Popup/WorldBossMiniMapPopup"; break;
		case WindowType.ContributeActivitySelectPopup: path			= "LobbyGroup/Popup/ContributeActivitySelectPopup"; break;
		case WindowType.ContributeActivityResultPopup: path			= "LobbyGroup/Popup/ContributeActivityResultPopup"; break;
		case WindowType.WorldBossOpenAlramPopup: path				= "LobbyGroup/Popup/WorldBossOpenAlramPopup"; break;
		case WindowType.RescueActivityResultPopup: path				= "LobbyGroup/Popup/RescueActivityResultPopup"; break;
		case WindowType.WorldBossRewardInfoPopup: path				= "LobbyGroup/Popup/WorldBossRewardInfoPopup"; break;
		case WindowType.WorldBossRewardResultPopup: path			= "LobbyGroup/Popup/WorldBossRewardResultPopup"; break;
		case WindowType.WorldBossRaidScoreGUI: path					= "DungeonGroup/WorldBossRaid/WorldBossRaidScoreGUI"; break;
		case WindowType.WorldBossRaidRewardGUI: path				= "UnionGroup/WorldBossRaidRewardGUI"; break;
		case WindowType.WorldBossLobbyCrystalGUI: path				= "LobbyGroup/Popup/CrystalSkillGradeUPGUI"; break;
		case WindowType.WorldBossLobbyRepairGUI: path				= "LobbyGroup/Popup/WorldBossGarageGUI"; break;
		case WindowType.WorldBossLeaderBoardGUI: path				= "LobbyGroup/Popup/WorldBossLeaderboardGUI"; break;
		case WindowType.FlyingShipPartsGradeUPGUI: path				= "LobbyGroup/Expedition/FlyingShipPartsGradeUPGUI"; break;
		case WindowType.WorldBossPracticeModePopup: path			= "LobbyGroup/Popup/WorldBossPracticeModePopupGUI"; break;
		case WindowType.NoticeInfoPopupGUIv1:						path = "LobbyGroup/Popup/NoticeInfoPopupGUIv1"; break;
		case WindowType.AchievementAllReward:						path = "LobbyGroup/AchievementAllRewardGUI"; break;
		case WindowType.AttendanceMissionPopupGUI:					path = "LobbyGroup/Popup/AttendanceMissionPopupGUI"; break;
		case WindowType.NPCDialogGUI:								path = "LobbyGroup/Popup/NPCDialogGUI"; break;
		case WindowType.HeroSelectPopupGUI:							path = "LobbyGroup/Popup/HeroSelectPopupGUI"; break;

		case WindowType.OnlineRewardGUI:							path = "LobbyGroup/Popup/OnlineRewardPopupGUI_CN"; break;
		case WindowType.BingoGUI:									path = "LobbyGroup/Popup/BingoGUI"; break;

		case WindowType.HeroInfoLimitBreakPopupGUI:					path = "LobbyGroup/HeroInfo/HeroInfoLimitBreakPopupGUI"; break;

		case WindowType.TicketDungeonListMenuGUI:					path = "LobbyGroup/Dungeon/TicketDungeonListMenuGUI"; break;
		case WindowType.TicketDungeonDetailInfo:					path = "LobbyGroup/Dungeon/TicketDungeonDetailInfoGUI"; break;

		case WindowType.TOGEventDungeonListMenuGUI:                 path = "LobbyGroup/Dungeon/EventTowerDungeonGUI"; break;

		case WindowType.EventDailyAchievePopupGUI:					path = "LobbyGroup/Popup/EventDailyAchievePopupGUI"; break;
		case WindowType.SortOptionSettingPopup:						path = "LobbyGroup/Popup/SortOptionSettingPopup"; break;
		case WindowType.EventCoinShopBuyAllCheckPopup:						path = "LobbyGroup/Popup/EventCoinShopCheckPopup"; break;
		}

		return path;
	}

	/// <summary>
	/// Maps a widget to its prefab path relative to the GUI prefab folder; unlike the window
	/// mapping, any widget not listed falls back to its enum name, so a new widget only needs a
	/// prefab of that name at the folder root.
	/// </summary>
	private static string GetPathGUI(WidgetType widgetType)
	{
		string path = string.Empty;

		switch (widgetType)
		{
		//Direct
		case WidgetType.LoadingGUI:					path = "WidgetGroup/Direct/LoadingGUI"; break;
		case WidgetType.LootingIconGUI:				path = "WidgetGroup/Direct/LootingIconGui";break;
		case WidgetType.ClearRegionLordCharacter:	path = "WidgetGroup/Direct/ClearRegionLordCharacter";break;
		case WidgetType.ShopDirect2DCamera:			path = "WidgetGroup/Direct/ShopDirect2DCamera"; break;
		case WidgetType.StatRiseDirect:				path = "WidgetGroup/Direct/StatRiseDirect"; break;
		case WidgetType.LevelUpDirect:				path = "WidgetGroup/Direct/LevelUpDirect"; break;
		case WidgetType.ExpeditionStart:			path = "WidgetGroup/Direct/ExpeditionStartGUIPanel"; break;
		case WidgetType.EffectStringPopupGUI:		path = "WidgetGroup/Dungeon/EffectStringPopupGUI"; break;
		case WidgetType.ScenarioSkipButton:			path = "WidgetGroup/Dungeon/ScenarioSkipButton"; break;
		case WidgetType.AwakeningSkillSkipButton:	path = "WidgetGroup/Dungeon/AwakeningSkillSkipButton"; break;
		case WidgetType.ScenarioTitleGUI:			path = "WidgetGroup/Dungeon/ScenarioTitleGUI"; break;
		case WidgetType.TurnMessageGUI:				path = "WidgetGroup/Dungeon/TurnMessageGUI"; break;
		case WidgetType.HudGUI: 					path = "WidgetGroup/Dungeon/CharacterHUDGUI"; break;
		case WidgetType.WorldBossHudGUI: 			path = "WidgetGroup/Dungeon/WorldBoss/WorldBossHUDGUI"; break;
		case WidgetType.CriticalDamagedGUI:			path = "WidgetGroup/Dungeon/CriticalDamagedGUI"; break;

		//ListItem
		case WidgetType.PortraitIconAsPlayer:		path = "WidgetGroup/ListItem/PortraitIconAsPlayer"; break;
		case WidgetType.PortraitIconAsPlayerInven: 	path = "WidgetGroup/ListItem/PortraitIconAsPlayerInven"; break;
		case WidgetType.PortraitIconAsMonster: 		path = "WidgetGroup/ListItem/PortraitIconAsMonster"; break;
		case WidgetType.PortraitIconAsEquip: 		path = "WidgetGroup/ListItem/PortraitIconAsEquip"; break;
		case WidgetType.PortraitIconAsRune: 		path = "WidgetGroup/ListItem/PortraitIconAsRune"; break;
		case WidgetType.PortraitIconAsSoulGear: 	path = "WidgetGroup/ListItem/PortraitIconAsSoulGear"; break;
		case WidgetType.PortraitIconAsItem: 		path = "WidgetGroup/ListItem/PortraitIconAsItem"; break;
		case WidgetType.PortraitIconAsGacha: 		path = "WidgetGroup/ListItem/PortraitIconAsGacha"; break;
		case WidgetType.PortraitIconAsCostume: 		path = "WidgetGroup/ListItem/PortraitIconAsCostume"; break;
		case WidgetType.PortraitIconAsGuildFlagSmall: path = "WidgetGroup/ListItem/PortraitIconAsGuildFlagSmall"; break;
		case WidgetType.ModelCreatureAsPlayer: 		path = "WidgetGroup/ListItem/ModelCreatureAsPlayer"; break;

		case WidgetType.CreatureSmallItem: 			path = "WidgetGroup/ListItem/InventoryCreatureSmallItem"; break;
		case WidgetType.RewardIcon: 				path = "WidgetGroup/ListItem/RewardIcon"; break;
		case WidgetType.SkillInfoElement: 			path = "WidgetGroup/ListItem/SkillInfoElement"; break;
		case WidgetType.SubSceneElement: 			path = "WidgetGroup/ListItem/SubSceneElement"; break;
		case WidgetType.DungeonElement: 			path = "WidgetGroup/ListItem/DungeonElement"; break;
		case WidgetType.DungeonInfinityElement: 	path = "WidgetGroup/ListItem/DungeonInfinityElement"; break;
		case WidgetType.WorldDungeonListItem: 		path = "WidgetGroup/ListItem/WorldDungeonListItem"; break;
		case WidgetType.FriendListItem: 			path = "WidgetGroup/ListItem/FriendListItem"; break;

		case WidgetType.NormalShopListItem:			path = "WidgetGroup/ListItem/NormalShopListItem"; break;
		case WidgetType.NewPackageListItem:			path = "WidgetGroup/ListItem/NewPackageListItem"; break;
		case WidgetType.NewPackageShopListItem: 	path = "WidgetGroup/ListItem/NewPackageShopListItem"; break;
		case WidgetType.NewPackageSubListItem:		path = "WidgetGroup/ListItem/NewPackageSubListItem"; break;
		case WidgetType.ShopListItem: 				path = "WidgetGroup/ListItem/ShopListItem"; break;
		case WidgetType.MiniShopListItem:			path = "WidgetGroup/ListItem/MiniShopListItem"; break;
        case WidgetType.ShopEquipListItemBlack:		path = "WidgetGroup/ListItem/ShopEquipListItemBlack"; break;
		case WidgetType.ShopEquipPopupBlackListItem:		path="WidgetGroup/ListItem/ShopEquipPopupBlackListItem"; break;
		case WidgetType.ShopEquipPopupRainbowListItem:		path="WidgetGroup/ListItem/ShopEquipPopupRainbowListItem"; break;

		case WidgetType.ShopEquipListItem:			path = "WidgetGroup/ListItem/ShopEquipListItem"; break;
		case WidgetType.ShopCoinListItem:			path = "WidgetGroup/ListItem/ShopCoinListItem"; break;
		case WidgetType.ShopCostumeListItem:		path = "WidgetGroup/ListItem/ShopCostumeListItem"; break;

		case WidgetType.ExpeditionListItem:			path = "WidgetGroup/ListItem/ExpeditionListItem"; break;
		case WidgetType.ExpeditionOrganizerListItem:path = "WidgetGroup/ListItem/ExpeditionOrganizerListItem"; break;
		case WidgetType.BuffInfoElement:			path = "WidgetGroup/ListItem/BuffInfoElement"; break;
		case WidgetType.DimensionDungeonElement:	path = "WidgetGroup/ListItem/DimensionDungeonElement"; break;

		case WidgetType.DailyRegionItem:			path = "WidgetGroup/ListItem/DailyDungeonRegionItem"; break;
		case WidgetType.DailyDungeonItem:			path = "WidgetGroup/ListItem/DailyDungeonListItem"; break;

		case WidgetType.CostumeItem:				path = "WidgetGroup/ListItem/CostumeListItem"; break;
		case WidgetType.HeroInfoEquipmentElement:	path = "WidgetGroup/ListItem/HeroInfoEquipmentElement"; break;
		case WidgetType.EquipmentSetElemnt: path = "WidgetGroup/ListItem/EquipmentSetElement"; break;
		case WidgetType.HeroInfoRuneElement:		path = "WidgetGroup/ListItem/HeroInfoRuneElement"; break;
		case WidgetType.RuneSetElement: path = "WidgetGroup/ListItem/RuneSetElement"; break;
		
		case WidgetType.PVPMatchingListItem:		path = "WidgetGroup/ListItem/PVPMatchingListItem"; break;
		case WidgetType.PVPRankingListItem:			path = "WidgetGroup/ListItem/PVPRankingListItem"; break;
		case WidgetType.PVPRewardListItem:			path = "WidgetGroup/ListItem/PVPRewardListItem"; break;
		case WidgetType.PVPBattleHistoryListItem:	path = "WidgetGroup/ListItem/PVPBattleHistoryListItem"; break;
		case WidgetType.EquipmentSetBounusElement: path = "WidgetGroup/ListItem/EquipmentSetBonusElement"; break;

		case WidgetType.BoardListItem: path							= "WidgetGroup/ListItem/BoardListItem"; break;
		case WidgetType.AchievementListItem:		path			= "WidgetGroup/ListItem/AchievementListItem"; break;
		case WidgetType.PackageShopListItem:		path			= "WidgetGroup/ListItem/PackageShopListItem"; break;

		case WidgetType.EquipmentDictionaryElement: path			= "WidgetGroup/ListItem/EquipmentDictionaryElement"; break;
		case WidgetType.AttendanceCheckElement:		path			= "WidgetGroup/ListItem/AttendanceCheckElement"; break;
		case WidgetType.OwnPropertyListItem:		path			= "WidgetGroup/ListItem/OwnPropertyListItem"; break;
		
		//infinityDungeon
		case WidgetType.InfinityDungeonRewardElement:	path		= "WidgetGroup/ListItem/DungeonInfinityRewardElement"; break;
		case WidgetType.InfinityDungeonRankingElement:	path		= "WidgetGroup/ListItem/DungeonInfinityRankingElement"; break;
		//Guild
		case WidgetType.GuildNoMemberListItem:		path			= "WidgetGroup/ListItem/GuildNoMemberListItem"; break;
		case WidgetType.GuildMemberListItem:		path			= "WidgetGroup/ListItem/GuildMemberListItem"; break;
		case WidgetType.GuildMemeberLobyItem:		path			= "WidgetGroup/ListItem/GuildMemberLobbyListItem"; break;
		case WidgetType.GuildLogViewItem:			path			= "WidgetGroup/ListItem/GuildLogViewListItem"; break;
		case WidgetType.GuildAttendRewardListItem:	path			= "WidgetGroup/ListItem/GuildAttendRewardElement"; break;

		case WidgetType.GuildRaidCharacterInfoElement: path			= "WidgetGroup/ListItem/GuildRaidCharacterInfoElement"; break;
		case WidgetType.GuildRaidMapBonusListElement: path			= "WidgetGroup/ListItem/GuildRaidMapBonusListElement"; break;
		case WidgetType.GuildRaidDungeonElement: path = "WidgetGroup/ListItem/DungeonGuildRaidElement"; break;
		case WidgetType.GuildRaidRankingListElement: path = "WidgetGroup/ListItem/GuildRaidRankingListElement"; break;
		case WidgetType.GuildRaidRewardListItem: path = "WidgetGroup/ListItem/GuildRaidRewardListItem"; break;
		case WidgetType.GuildRaidMyMercenaryListElement: path = "WidgetGroup/ListItem/GuildRaidMyMercenaryListElement"; break;

        case WidgetType.DefenseRewardElement: path = "WidgetGroup/ListItem/DefenseRewardElement"; break;
        case WidgetType.DefenseRegionElement: path = "WidgetGroup/ListItem/DefenseRegionElement"; break;
        case WidgetType.DefenseDungeonElement: path = "WidgetGroup/ListItem/DefenseDungeonElement"; break;

		case WidgetType.PVPGradeRewardListItem: path				= "WidgetGroup/ListItem/PVPGradeRewardListItem"; break;

		case WidgetType.ContentsBtnElement:			path			= "WidgetGroup/ListItem/ContentsBtnElements"; break;
		case WidgetType.LobbyBannerElement:			path			= "WidgetGroup/ListItem/LobbyBannerElements"; break;


		case WidgetType.IntegratedShopNormalItem: path = "WidgetGroup/ListItem/IntegratedShopNormalItem"; break;
		case WidgetType.IntegratedShopBannerItem00: path = "WidgetGroup/ListItem/IntegratedShopBannerItem00"; break;
		case WidgetType.IntegratedShopBannerItem01: path = "WidgetGroup/ListItem/IntegratedShopBannerItem01"; break;

		case WidgetType.SetEquipRewardElement: path					= "WidgetGroup/ListItem/SetEquipRewardElement"; break;
		case WidgetType.SelectEquipRewardElement: path				= "WidgetGroup/ListItem/SelectEquipRewardElement"; break;
		
		
		//Icon
		case WidgetType.CreatureSkillIcon:			path = "WidgetGroup/Icon/CreatureSkillIcon"; break;
		case WidgetType.SkillTargetTileIcon:		path = "WidgetGroup/Icon/SkillTargetTileIcon"; break;
		case WidgetType.BuffDebuffIcon:				path = "WidgetGroup/Icon/BuffDebuffIcon"; break;
		case WidgetType.LordSkillIcon:				path = "WidgetGroup/Icon/LordSkillIcon"; break;
		case WidgetType.LordMasteryIcon:			path = "WidgetGroup/Icon/LordMasteryIcon"; break;
		case WidgetType.EmoticonIcon:				path = "WidgetGroup/Icon/EmoticonIcon"; break;
		case WidgetType.FlyingShipExpPartsIcon:		path = "WidgetGroup/Icon/FlyingShipExpPartsIcon"; break;
		case WidgetType.SpeechBubble:				path = "WidgetGroup/Icon/SpeechBubbleIcon"; break;

		case WidgetType.ShopGachaEquipIconNormal:			path = "WidgetGroup/Icon/ShopGachaEquipIconNormal"; break;
		case WidgetType.ShopGachaEquipIconGold:				path = "WidgetGroup/Icon/ShopGachaEquipIconGold"; break;
		case WidgetType.ShopGachaEquipIconGoldUpgrade:		path = "WidgetGroup/Icon/ShopGachaEquipIconGoldUpgrade"; break;
		case WidgetType.MapBonusIcon:		path = "WidgetGroup/Icon/MapBonusIcon"; break;

		//Popup
		case WidgetType.FirstRewardPopupGUI:							path = "WidgetGroup/Popup/FirstRewardPopupGUI";break;
		case WidgetType.LevelUPRewardDirectOpenSkillElement:						path = "WidgetGroup/Popup/LevelUPRewardDirectOpenSkillElement"; break;
		case WidgetType.LevelUPRewardDirectLordElement:						path = "WidgetGroup/Popup/LevelUPRewardDirectLordElement"; break;
		case WidgetType.RebirthRewardDirectFriendlyElement:					path = "WidgetGroup/Popup/RebirthRewardDirectFriendlyElement"; break;
		case WidgetType.DungeonRewardDirectChallengeElement:				path = "WidgetGroup/Popup/DungeonRewardDirectChallengeElement"; break;
		case WidgetType.ExpeditionArtifactDirectElement:					path = "WidgetGroup/Popup/ExpeditionArtifactDirectElement"; break;
		case WidgetType.AttackTeamSlotDirectElement:						path = "WidgetGroup/Popup/AttackTeamSlotDirectElement"; break;
		case WidgetType.RebirthDirect:										path = "WidgetGroup/Popup/ComposeDirectRebirthGUI"; break;

		case WidgetType.EquipmentDetailPopupInEquipMenu:													path = "WidgetGroup/Popup/EquipmentDetailPopup"; break;
		case WidgetType.EquipmentDetailSetPopupInEquipMenu:													path = "WidgetGroup/Popup/EquipmentDetailWithSetPopup"; break;
		case WidgetType.EquipmentDetailPlatinumPopupInEquipMenu:											path = "WidgetGroup/Popup/EquipmentDetailWithPlatinumPopup"; break;
		case WidgetType.RuneDetailPopupInRuneMenu:															path = "WidgetGroup/Popup/RuneDetailPopup"; break;
		case WidgetType.AwakeningDirect: path												= "WidgetGroup/Popup/ComposeDirectAwakeningGUI"; break;
		case WidgetType.LimitBreakDirect: path                              = "WidgetGroup/Popup/ComposeLimitBreakGUI"; break;

		case WidgetType.TutorialSkipButton: path					= "Tutorial/TutorialSkipButton"; break;
		case WidgetType.TutorialKeepProcessButton: path				= "Tutorial/TutorialKeepProcessButton"; break;

		case WidgetType.packageShopNewListItem:			path = "WidgetGroup/ListItem/packageShopNewListItem"; break;
		case WidgetType.packageShopNewMainElement:		path = "WidgetGroup/ListItem/packageShopNewMainElement"; break;
		case WidgetType.packageShopNewSubElement:		path = "WidgetGroup/ListItem/packageShopNewSubElement"; break;
		case WidgetType.packageItemDetailElement: path = "WidgetGroup/ListItem/packageItemDetailElement"; break;

        case WidgetType.SoulGearItem: path = "WidgetGroup/ListItem/SoulGearListItem"; break;
        case WidgetType.OverlapSkillItem: path = "WidgetGroup/ListItem/OverlapSkillDetailListItem"; break;

		case WidgetType.optionLanguageListItem: path				= "WidgetGroup/ListItem/OptionLanguageListItem"; break;

		case WidgetType.GuildMarkElement: path = "WidgetGroup/ListItem/IconAsGuildMarkElement"; break;
		case WidgetType.GuildColorMarkElement: path = "WidgetGroup/ListItem/IconAsGuildMarkColorElement"; break;
		case WidgetType.EffectStringBossDirectingGUI:	path		= "WidgetGroup/Dungeon/EffectStringBossDirectingGUI";break;
		case WidgetType.BattleStatusListItem: path					= "WidgetGroup/ListItem/BattleStatusListItem";break;
		case WidgetType.BattleStatusHeaderItem: path					= "WidgetGroup/ListItem/BattleStatusHeaderItem";break;

		case WidgetType.InventoryUnifiedHeaderElement: path				= "WidgetGroup/ListItem/InventoryUnifiedHeaderElement"; break;
		case WidgetType.WorldBossRewardListItem:		path				= "WidgetGroup/ListItem/WorldBossRewardListItem"; break;
		case WidgetType.WorldBossPracticeModeListItem:		path			= "WidgetGroup/ListItem/WorldBossPracticeModeListItem"; break;

		case WidgetType.GachaShopBannerItem00: path = "WidgetGroup/ListItem/GachaShopBannerItem00"; break;
		//New
		case WidgetType.ShopGachaEquipIconSet:				path				= "WidgetGroup/Icon/ShopGachaEquipIconSet"; break;
		case WidgetType.EquipIconSetElement:				path				= "WidgetGroup/ListItem/EquipIconSetElement"; break;
		//New
		case WidgetType.CreaturePairElement:			path					= "WidgetGroup/ListItem/CreaturePairElement"; break;
		case WidgetType.ArenaRewardListItem:			path					= "WidgetGroup/ListItem/ArenaRewardListItem"; break;
		case WidgetType.ArenaLeagueListItem:			path					= "WidgetGroup/ListItem/ArenaLeagueListItem"; break;
		//New
		case WidgetType.EquipmentViewListItem:			path					= "WidgetGroup/ListItem/EquipmentViewListItem"; break;
		case WidgetType.PresetListItem:					path					= "WidgetGroup/ListItem/PresetListItem"; break;
		case WidgetType.WorldBossPresetListItem:		path					= "WidgetGroup/ListItem/WorldBossPresetListItem"; break;


		//DungeonGroup
		case WidgetType.VignetteGUI:					path					= "WidgetGroup/Dungeon/VignetteGUI"; break;
		case WidgetType.ScenarioFadeScreen:				path					= "WidgetGroup/Dungeon/ScenarioFadeScreen"; break;
		case WidgetType.ScenarioHoleScreen:				path					= "WidgetGroup/Dungeon/ScenarioHoleScreen"; break;
		//New
		case WidgetType.AttendanceMissionListItem:		path					= "WidgetGroup/ListItem/AttendanceMissionListItem"; break;
		//New
		case WidgetType.OnlineRewardListItem:			path					= "WidgetGroup/ListItem/OnlineRewardListItem"; break;

		case WidgetType.WorldBossTrophyListItem:		path					= "WidgetGroup/ListItem/TrophyListItem"; break;
		case WidgetType.DungeonEventTowerElement:		path					= "WidgetGroup/ListItem/EventDungeonElement"; break;
		case WidgetType.ActivityItem: path = "LobbyGroup/Activity/ActivityListItem"; break;
		case WidgetType.ActivityTableListItem:			path					= "LobbyGroup/Activity/ActivityTableListItem"; break;
		default: 							path = widgetType.ToString(); break;
		}

		return path;
	}

	/// <summary>
	/// Maps a tutorial element to a prefab name inside the tutorial folder; only
	/// TutorialSystemMessage uses a different name, and unlisted types return string.Empty.
	/// </summary>
	private static string GetPathGUI(TutorialGUIRes type)
	{                                                  

		string path = string.Empty;
		switch (type)
		{
		case TutorialGUIRes.FadeScreen: 			path = "FadeScreen"; break;
		case TutorialGUIRes.HoleFadeView: 			path = "HoleFadeView"; break;  
		case TutorialGUIRes.MarkCircle: 			path = "MarkCircle"; break;
		case TutorialGUIRes.ExplainContent: 		path = "ExplainContent"; break;
		case TutorialGUIRes.MiniDialogue:			path = "MiniDialogue"; break;
		case TutorialGUIRes.NoTouchMessage: 		path = "NoTouchMessage"; break;

		case TutorialGUIRes.ArrowNormal:			path = "ArrowNormal"; break;
		case TutorialGUIRes.AutoGridBox:			path = "AutoGridBox"; break;
		case TutorialGUIRes.StrategyBox:            path = "StrategyBox"; break;
		case TutorialGUIRes.MonsterListInfoBox:     path = "MonsterListInfoBox"; break;
		case TutorialGUIRes.DirectDestMark:         path = "DirectDestMark"; break;
		case TutorialGUIRes.TutorialLordResultRewardGUI: path = "TutorialLordResultRewardGUI"; break;
		case TutorialGUIRes.TutorialSystemMessage: path = "TutorialClearMessage"; break;
		case TutorialGUIRes.directHandGui:			path = "directHandGui"; break;
		case TutorialGUIRes.directHandGui3:			path = "directHandGui3"; break;
		case TutorialGUIRes.handPointerSmallGui:	path = "handPointerSmallGui"; break;
		}

		return path;
	}
	#endregion
	#endregion



	/// <summary>
	/// Unwraps the inventory costume to its data and defers to the private overload; no costume
	/// means null data.
	/// </summary>
	public string GetCreaturePrefabName(CreatureData creatureData, InventoryCostumeData invenCostume)
	{
		CostumeData costumeData = null;
		if (invenCostume != null)
		{
			costumeData = invenCostume.data;
		}

		return GetCreaturePrefabName(creatureData, costumeData);
	}
	/// <summary>
	/// A costume prefab always wins. Lord creatures use the gender graphic outside dungeons and the
	/// lord model name inside them; every other creature uses its own graphic through
	/// GameRule.GetCreaturePrefab.
	/// </summary>
	private string GetCreaturePrefabName( CreatureData creatureData, CostumeData costumeData = null)
	{

		if (costumeData != null)
		{
			return costumeData.costumePrefeb;
		}

		if(GameRule.instance.IsLordTableID(creatureData.creatureId))
		{
			if(costumeData == null && GameApp.instance.gameSceneType != GameSceneType.Dungeon)
			{
				return GameRule.GetCreaturePrefab(LordUserManager.instance.lordData.lordGenderData.graphicPrefeb);
			}
			else
			{
				return LordUserManager.instance.lordData.modelPrefabName;
			}
		}
		else
		{
			return GameRule.GetCreaturePrefab(creatureData.graphicPrefeb);
		}
	}


	public static string[] GetTutorialButtonInfo()
	{
		return null;
	}

	/// <summary>
	/// Tries "&lt;path&gt;/&lt;name&gt;_CN" first, then "&lt;path&gt;/&lt;name&gt;": for the mail
	/// window this means "GUI/Game/Prefab/LobbyGroup/MailGUI_CN" before ".../MailGUI". Returns null
	/// when neither exists.
	/// </summary>
	public static GameObject LoadLocalizePrefab(string relativePath, string prefabName)
	{
		string localizedPath = string.Format("{0}/{1}{2}", relativePath, prefabName, "_CN");
		GameObject localized = Resources.Load(localizedPath, typeof(GameObject)) as GameObject;
		if(localized != null)
		{
			return localized;
		}

		string path = string.Format("{0}/{1}", relativePath, prefabName);
		GameObject popup = Resources.Load(path, typeof(GameObject)) as GameObject;

		return popup;
	}

	/// <summary>
	/// Chooses an atlas and sprite for a shop entry by its item category; a null entry, or a
	/// category whose data row is missing, leaves the image unchanged.
	/// </summary>
	public static void SetImageFromShopData(UISprite image, ShopData shopData)
	{
		if(shopData == null) { return; }

		ServerResourceType serverResourceType = (ServerResourceType)shopData.itemCategory;
		switch(serverResourceType)
		{
		// Currency-like categories are drawn as their reward type icon.
		case ServerResourceType.Cash:
		case ServerResourceType.Gold:
		case ServerResourceType.FriendShipPoint:
		case ServerResourceType.Manastone:
		case ServerResourceType.Coin:
		case ServerResourceType.Stamina:
		case ServerResourceType.EventCoin:
		case ServerResourceType.NightMareStamina:
		case ServerResourceType.Cash_jewelry:
			{
				RewardType r = EnumFunctions.instance.GetRewardType(serverResourceType);
				image.atlas = AtlasManager.GetAtlasRewardType(r);
				image.spriteName = SpriteManager.GetRewardType(r);
			}
			break;

		case ServerResourceType.Monster:
			CreatureData creature = CreatureDataManager.GetData(shopData.itemId);
			if(creature != null)
			{
				image.atlas = AtlasManager.GetAtlasAsCreatureIcon(AtlasType.MonsterIcon, creature.creatureIcon);
				image.spriteName = creature.creatureIcon;
			}
			break;
		case ServerResourceType.Equipment:
			EquipTable	equipData = EquipTableManager.GetData(shopData.itemId);
			if(equipData != null)
			{
				image.atlas = AtlasManager.GetAtlasAsEquipIcon(equipData.itemImage);
				image.spriteName = equipData.itemImage;
			}
			break;
		case ServerResourceType.Rune:
			RuneTable	runeData = RuneTableManager.GetData(shopData.itemId);
			if(runeData != null)
			{
				image.atlas = AtlasManager.GetAtlasAsRuneIcon(runeData.runeImage);
				image.spriteName = runeData.runeImage;
			}
			break;
		case ServerResourceType.Costume:
			CostumeData	costumeData = CostumeDataManager.instance.GetCoustmeDataAtShopItemID(shopData.itemId);
			if(costumeData != null)
			{
				image.atlas = AtlasManager.GetAtlasAsCreatureIcon(AtlasType.PlayerIcon, costumeData.costumeIcon);
				image.spriteName = costumeData.costumeIcon;
			}
			break;
		case ServerResourceType.Item:
			Item itemData = ItemManager.GetItem(shopData.itemId);
			if(itemData != null)
			{
				ItemType itemType = ItemTypeManager.GetDataWithValue((int)ItemTypeDataIndex.ItemType1, itemData.itemid);
				image.atlas = AtlasManager.GetAtlasItemFunctionType((ItemFunctionType)itemType.type);
				image.spriteName = itemData.itemImage;
			}
			break;
		case ServerResourceType.Gene:
			GeneData	geneData = GeneDataManager.instance.GetGeneData(shopData.itemId);
			if(geneData != null)
			{
				CreatureData	geneCreature	= CreatureDataManager.GetData(geneData.geneID);
				if(geneCreature != null)
				{
					UIAtlas		geneAtlas		= AtlasManager.GetAtlasAsCreatureIcon(AtlasType.PlayerIcon, geneCreature.creatureIcon);
					image.atlas					= geneAtlas;
					image.spriteName			= geneCreature.creatureIcon;
				}
			}
			break;
		// Gacha categories look up the shop row by shopId rather than itemId.
		case ServerResourceType.Gacha:
		case ServerResourceType.GachaSet:
		case ServerResourceType.GuildGacha:
			ShopData shop = ShopDataManager.GetData(shopData.shopId);
			if(shop != null)
			{
				image.atlas		= AtlasManager.GetAtlasAsShopData(shop);
				image.spriteName = SpriteManager.GetSpriteAsShopData(shop);
			}
			break;

		case ServerResourceType.Select_Equip:
			EquipSelectData equipTableData = EquipSelectDataManager.instance.GetEquipSelectData(shopData.itemId);
			if(equipTableData != null)
			{
				image.atlas = AtlasManager.GetAtlasAsAtalsTableSprite(equipTableData.iconImage);
				image.spriteName = SpriteManager.GetSpriteAsAtlasTableDisplay(equipTableData.iconImage);
			}
			break;

		case ServerResourceType.SoulGear:
			SoulGearTable soulGearData = SoulGearTableManager.GetData(shopData.itemId);

			if(soulGearData != null)
			{
				image.atlas = AtlasManager.GetAtlasAsSoulGearIcon(soulGearData.iconFolder, soulGearData.icon);
				image.spriteName = soulGearData.icon;
			}
			break;

		// Other categories use the entry's display sprite when Global.IsValidValue accepts it, and
		// fall back to the reward type icon otherwise.
		default:
			if(Global.IsValidValue(shopData.display))
			{
				image.atlas = AtlasManager.GetAtlasAsAtalsTableSprite(shopData.display);
				image.spriteName = SpriteManager.GetSpriteAsAtlasTableDisplay(shopData.display);
			}
			else
			{
				RewardType rewardType = EnumFunctions.instance.GetRewardType(serverResourceType);

				image.atlas = AtlasManager.GetAtlasRewardType(rewardType);
				image.spriteName = SpriteManager.GetRewardType(rewardType);
			}
			break;
		}
	}
}
