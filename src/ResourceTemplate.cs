/*
 * A per-model MonoBehaviour that stores animation names, skill effect data and per-material
 * outline settings, and writes outline width, scale and color to its child renderers. Start parks
 * the model off-screen and reserves a material mode. Update then calls ApplyReservedMaterialInfo,
 * which copies MaterialInfo values into matching shared materials once per reservation, marks the
 * mode AlreadyApplied and moves the model back. On every later Update, ApplyDynamicOutlineScale
 * sets _OutlineScale from camera distance. Weapon and wing materials go through
 * ApplyEquipMaterialOutLineWidth and ApplyEquipMaterialOutLineColor, which can swap in
 * SoulGearTemplate values and equipment colors.
 */
using System.Collections.Generic;
using UnityEngine;

[AddComponentMenu("VALRITO/Resource Template")]
public class ResourceTemplate : MonoBehaviour
{
	// PublicType
	// UI에 노출되는 Material 적용방식
	public enum MaterialMode
	{
		AlreadyApplied = -2,
		None = -1,
		Game = 0,
		GUI,
		GUI_DI,

		MaxNum
	}

	// PublicField
	[HideInInspector]
	[SerializeField]
	private VfxInfo[] _vfxs;

	[SerializeField]
	private string _despawnEffectPrefabName;
	[SerializeField]
	private string _despawnSoundName;

	[HideInInspector]
	[SerializeField]
	private string[] _animationNames = new string[17];

	[SerializeField]
	[HideInInspector]
	private Vector3 _orgLocalScale = Global.InvalidVector3;

	[HideInInspector]
	private Transform _movement;

	[HideInInspector]
	[SerializeField]
	private GameObject _hudNode;

	[HideInInspector]
	[SerializeField]
	private Vector3 _localScale = Global.InvalidVector3;

	[SerializeField]
	private AutoEyes[] _autoEyes;

	[SerializeField]
	[HideInInspector]
	private GameObject[] _weaponNode;

	[SerializeField]
	[HideInInspector]
	private MaterialInfo[] _materials;

	[SerializeField]
	[HideInInspector]
	private float _outlineScale = -1f;	// this is default value

	/// <summary>
	/// Set once ApplyReservedMaterialInfo has moved the model back from Start's off-screen
	/// position, so later applies leave the transform alone.
	/// </summary>
	private bool isOutlineInit;
	private bool isMovedOutOfView = false;
	/// <summary>
	/// None means nothing is pending and AlreadyApplied means the last reservation was written. Any
	/// other value stays pending until ApplyReservedMaterialInfo succeeds.
	/// </summary>
	private MaterialMode reservedMaterialMode = MaterialMode.None;

	// SoulGear Template Outline Variable
	private bool								_isEnableEquipOutLine;
	private float								_equipOutLineRate;
	/// <summary>
	/// Keyed by lowercased weapon material name with " (instance)" removed. Each value is the width
	/// passed in before any soul or equipment override.
	/// </summary>
	private Dictionary<string, float>			currentEquipOutLineWidth = new Dictionary<string, float>();
	/// <summary>
	/// Indexed by a SoulGearParts value minus one; holds three entries.
	/// </summary>
	private Color[]								equipOutLineColor = new Color[3];

	[SerializeField]
	private List<DynamicOutlineScaleInfo> dynamicOutlineScaleList = new List<DynamicOutlineScaleInfo>();
	private Vector3 orgLocalPos;
	/// <summary>
	/// Lets the property blocks be cleared just once after no rule finds a camera.
	/// </summary>
	private bool isUsingDynamicOutlineScale = false;

	// PublicAccessor
	public VfxInfo[] vfxs
	{
		get { return _vfxs; }
		private set { _vfxs = value; }
	}

	public string despawnEffectPrefabName
	{
		get { return _despawnEffectPrefabName; }
		set { _despawnEffectPrefabName = value; }
	}

	public string despawnSoundName
	{
		get { return _despawnSoundName; }
		set { _despawnSoundName = value; }
	}

	public Transform Movement
	{
		get { return _movement; }
		set { _movement = value; }
	}

	public GameObject hudNode
	{
		get { return _hudNode; }
		set { _hudNode = value; }
	}

	public Vector3 orgLocalScale
	{
		get { return _orgLocalScale; }
		set { _orgLocalScale = value; }
	}
	public Vector3 localScale
	{
		get { return _localScale; }
		set { _localScale = value; }
	}

	public AutoEyes[] autoEyes
	{
		get { return _autoEyes; }
		set { _autoEyes = value; }
	}

	public GameObject[] weaponNode
	{
		get { return _weaponNode; }
		set { _weaponNode = value; }
	}

	public MaterialInfo[] materials
	{
		get { return _materials; }
		private set { _materials = value; }
	}

	public float outlineScale
	{
		get { return _outlineScale; }
		private set { _outlineScale = value; }
	}

	// SoulGear Template Outline Variable Property
	public bool isEnableEquipOutLine
	{
		get { return _isEnableEquipOutLine; }
		set { _isEnableEquipOutLine = value; }
	}

	public float equipOutLineRate
	{
		get { return _equipOutLineRate; }
		set { _equipOutLineRate = value; }
	}

	void Awake()
	{
		// The child named "movement" is looked up before Start runs; the Movement setter can
		// replace it later.
		_movement = UtilFunc.FindChildTransformWithName(transform, "movement");

		// initialize material - for optimization initial of starting outline
		isOutlineInit = false;

		if (Application.isPlaying == true)
		{
			Renderer[] renderers = gameObject.GetComponentsInChildren<Renderer>();

			if (renderers != null)
			{
				// A near-zero outline width and scale go on every renderer at startup. They stay
				// until ApplyReservedMaterialInfo clears the blocks and writes the real values.
				MaterialPropertyBlock materialPropBlock = new MaterialPropertyBlock();
				materialPropBlock.SetFloat("_Outline", 0.0001f);
				materialPropBlock.SetFloat("_OutlineScale", 0.0001f);

				foreach (Renderer render in renderers)
				{
					render.SetPropertyBlock(materialPropBlock);
				}
			}

			if ((dynamicOutlineScaleList == null) || (dynamicOutlineScaleList.Count <= 0))
			{
				// With no serialized rules, one default is added: cameras on the "Awakening Skill"
				// layer, cap 0.5, divisor 1000.
				dynamicOutlineScaleList.Add(new DynamicOutlineScaleInfo(1 << LayerMask.NameToLayer("Awakening Skill"), 0.5f, 1000f));
			}
		}
	}

	void Start()
	{
		// Unless materials were applied before Start, the model waits at GameDefs.InfinityPosition
		// until ApplyReservedMaterialInfo restores orgLocalPos.
		if (reservedMaterialMode != MaterialMode.AlreadyApplied)
		{
			orgLocalPos = transform.localPosition;
			transform.localPosition = GameDefs.InfinityPosition;
			isMovedOutOfView = true;
		}

		if (reservedMaterialMode == MaterialMode.None)
		{
			// With no GameApp, or in a dungeon scene, Game widths are used; any other scene uses
			// GUI. A mode reserved before Start is kept.
			MaterialMode mode = (GameApp.instance == null || GameApp.instance.gameSceneType == GameSceneType.Dungeon)
														? MaterialMode.Game : MaterialMode.GUI;
			ReserveToApplyMaterialInfo(mode);
		}
	}

	bool IsInLayerMask(int layer, LayerMask layerMask)
	{
		// True when OR-ing the layer bit into the mask leaves it unchanged. Example: layer 3 gives
		// bit 8, and mask 8 stays 8, so the result is true.
		return (int)layerMask == ((1 << layer) | (int)layerMask);
	}

	Camera FindCameraInLayerMask(LayerMask layerMask)
	{
		// Returns the first camera in Camera.allCameras order whose GameObject layer is in the
		// mask, or null.
		for (int i = 0; i < Camera.allCamerasCount; i++)
		{
			if ((Camera.allCameras != null) && (Camera.allCameras[i] != null) && IsInLayerMask(Camera.allCameras[i].gameObject.layer, layerMask))
			{
				return Camera.allCameras[i];
			}
		}

		return null;
	}

	public void ApplyDynamicOutlineScale()
	{
		if (Application.isPlaying == false)
		{
			return;
		}

		if ((dynamicOutlineScaleList == null) || (dynamicOutlineScaleList.Count == 0))
		{
			return;
		}

		for (int i = 0; i < dynamicOutlineScaleList.Count; i++)
		{
			DynamicOutlineScaleInfo info = dynamicOutlineScaleList[i];

			if (info == null)
			{
				continue;
			}

			Camera cam = FindCameraInLayerMask(info.cameraLayerMask);

			if (cam == null)
			{
				continue;
			}

			float distance = Vector3.Distance(transform.position, cam.transform.position);
			// Example: 300 units away with divisor 1000 gives 0.3. At 800 units it would be 0.8,
			// capped at maxOutlineScale 0.5.
			float outlineScale = Mathf.Min(info.maxOutlineScale, (distance / info.divisor));

			// A fresh block holding only _OutlineScale replaces each renderer's previous block,
			// which also drops the startup _Outline value.
			MaterialPropertyBlock materialPropBlock = new MaterialPropertyBlock();
			materialPropBlock.SetFloat("_OutlineScale", outlineScale);

			Renderer[] renderers = gameObject.GetComponentsInChildren<Renderer>();

			if (renderers != null)
			{
				for (int j = 0; j < renderers.Length; j++)
				{
					if (renderers[j] != null)
					{
						renderers[j].SetPropertyBlock(materialPropBlock);
					}
				}
			}

			// Returns after the first rule that found a camera, so later rules and the reset below
			// are skipped.
			isUsingDynamicOutlineScale = true;
			return;
		}

		// Reached only when no rule found a camera. The blocks are cleared once, and renderers go
		// back to their material values.
		if (isUsingDynamicOutlineScale)
		{
			Renderer[] renderers = gameObject.GetComponentsInChildren<Renderer>();

			if (renderers != null)
			{
				for (int i = 0; i < renderers.Length; i++)
				{
					if (renderers[i] != null)
					{
						renderers[i].SetPropertyBlock(null);
					}
				}
			}

			isUsingDynamicOutlineScale = false;
		}
	}

	void Update()
	{
		// Order matters here. The reserved write clears property blocks, so the dynamic scale is
		// set again afterwards in the same frame.
		ApplyReservedMaterialInfo();
		ApplyDynamicOutlineScale();
	}

	public void SetAnimationName(int index, string animationName)
	{
		// Null or empty names never overwrite a slot or grow the array; negative indexes are also
		// ignored.
		if (string.IsNullOrEmpty(animationName) == true)
		{
			return;
		}

		if ((index >= 0) && (index < _animationNames.Length))
		{
			_animationNames[index] = animationName;
		}

		// Example: index 20 on 17 slots gives 21 slots, with 17 to 19 left null.
		if (index >= _animationNames.Length)
		{
			ResetAnimaNames(index, animationName);
		}
	}

	public void SetAnimationName(AnimationType anitype, string animationName)
	{
		SetAnimationName((int)anitype, animationName);
	}

	// length 보다 큰 index가 들어오면, default len 보다 새로생성배열 length = index +1 해준다.
	// null check 용 string은 null or string.Empty
	private void ResetAnimaNames(int index, string animationName)
	{
		// re alloc temp string
		string[] tempAnimationNames = new string[index + 1];

		// Writing the new name first is harmless, because index is at least the old length and the
		// copy loop never reaches it.
		tempAnimationNames[index] = animationName;

		for (int i = 0; i < _animationNames.Length; i++)
		{
			tempAnimationNames[i] = _animationNames[i];
		}

		// reset
		_animationNames = new string[tempAnimationNames.Length];

		for (int i = 0; i < _animationNames.Length; i++)
		{
			_animationNames[i] = tempAnimationNames[i];
		}
	}

	public string GetAnimationName(int index)
	{
		if ((index >= 0) && (index < _animationNames.Length))
		{
			return _animationNames[index];
		}

		// Out-of-range indexes return string.Empty, while cleared or never-set slots return null.
		return string.Empty;
	}

	public string GetAnimationName(AnimationType anitype)
	{
		return GetAnimationName((int)anitype);
	}

	public void ClearAnimationNames()
	{
		for (int i = 0; i < _animationNames.Length; ++i)
		{
			// The array keeps its current length; only the names are cleared.
			_animationNames[i] = null;
		}
	}

	public float GetTotalTimeOfAnimation(AnimationType aniType)
	{
		string animationName = GetAnimationName(aniType);

		if (string.IsNullOrEmpty(animationName) == true)
		{
			// -1 means no name is stored for the type. Otherwise the length comes from the
			// Animation component's state for that name.
			return -1f;
		}

		return animation[animationName].length;
	}

	public float GetRemainTimeOfAnimation(AnimationType aniType)
	{
		string animationName = GetAnimationName(aniType);

		if (string.IsNullOrEmpty(animationName) == true)
		{
			return -1f;
		}

		// Remaining time is the clip length minus the state's current time.
		return (animation[animationName].length - animation[animationName].time);
	}

	public VfxInfo GetVfxInfoWithSkillId(int skillId)
	{
		// Returns the first entry whose skillId matches, or null.
		foreach (VfxInfo vfxInfo in vfxs)
		{
			if (vfxInfo.skillId == skillId)
			{
				return vfxInfo;
			}
		}

		return null;
	}

	public VfxInfo GetVfxInfoWithAnimation(AnimationType aniType)
	{
		if ((vfxs == null) || (vfxs.Length <= 0))
		{
			return null;
		}

		// byte.MaxValue is the starting value for animation types outside the three ranges below.
		byte skillNo = byte.MaxValue;

		if ((aniType >= AnimationType.Skill1) && (aniType <= AnimationType.Skill3))
		{
			// Skill1 gives skillNo 0, and later skill types give their offset from Skill1.
			skillNo = (byte)(aniType - AnimationType.Skill1);
		}
		else if ((aniType >= AnimationType.Event1) && (aniType <= AnimationType.Event6))
		{
			// Event types give 100 plus their offset from Event1, so Event1 gives 100.
			skillNo = (byte)(VfxInfo.BaseSkillNoOfEventAnimation + (aniType - AnimationType.Event1));
		}
		else if ((aniType >= AnimationType.Frenzy) && (aniType <= AnimationType.Frenzy))
		{
			// This range holds only Frenzy, which gives 10.
			skillNo = (byte)(VfxInfo.BaseSkillNoOfPassiveCastAnimation + (aniType - AnimationType.Frenzy));
		}

		if (Global.IsInvalidValue(skillNo) == true)
		{
			return null;
		}

		// Returns the first entry with that skillNo; later duplicates are never returned.
		for (int i = 0; i < vfxs.Length; i++)
		{
			if (vfxs[i].skillNo == skillNo)
			{
				return vfxs[i];
			}
		}

		return null;
	}

	public void AutoEyeBlink(bool isBlink)
	{
		// Null entries in autoEyes are skipped.
		foreach (AutoEyes autoEye in autoEyes)
		{
			if (autoEye == null)
			{
				continue;
			}

			autoEye.isBlinking = isBlink;
		}
	}

	/// <summary>
	/// ratio scales the width stored for the mode; None or AlreadyApplied give 0. Materials are
	/// found by name among the child renderers' shared materials, so the change reaches every
	/// renderer sharing that material.
	/// </summary>
	public void ChangeOutlineWidthWithMode(MaterialMode mode, float ratio = 1f)
	{
		if (materials == null)
		{
			return;
		}

		for (int i = 0; i < materials.Length; i++)
		{
			Material targetMaterial = FindMaterialWithName(materials[i].materialName);
			if (targetMaterial == null)
			{
				continue;
			}

			if (targetMaterial.HasProperty("_Outline"))
			{
				ApplyEquipMaterialOutLineWidth(targetMaterial, materials[i].GetOutlineWidth((int)mode) * ratio);
			}
		}
	}

	public void ReserveToApplyMaterialInfo(MaterialMode mode)
	{
		// Applies at once where possible. If materials or renderers are missing, the mode stays
		// reserved and Update retries every frame.
		reservedMaterialMode = mode;
		ApplyReservedMaterialInfo();
	}

	public MaterialMode ApplyReservedMaterialInfo()
	{
		if ((reservedMaterialMode == MaterialMode.None) ||
			(reservedMaterialMode == MaterialMode.AlreadyApplied) ||
			(materials == null))
		{
			return reservedMaterialMode;
		}

		Renderer[] renderers = gameObject.GetComponentsInChildren<Renderer>();
		if ((renderers == null) || (renderers.Length <= 0))
		{
			return reservedMaterialMode;
		}

		foreach (Renderer rend in renderers)
		{
			// Clears the startup or dynamic property block first, so the values written below are
			// not overridden.
			rend.SetPropertyBlock(null);

			foreach (Material mat in rend.sharedMaterials)
			{
				if (ResourceManager.IsChangableForOutline(rend, mat) == false)
				{
					continue;
				}

				// MaterialInfo is matched by substring. A soul weapon material matches any entry
				// whose name contains "weapon".
				MaterialInfo info = FindMaterialInfoWithName(mat.name);
				if (info == null)
				{
					continue;
				}

				// Material Outline 초기화
				// PT 착용에 의해 Outline 초기화
				string materialName = mat.name;
				// This stripped name is used only for the "soul" test below; the lookups use
				// mat.name.
				materialName = materialName.Replace(" (Instance)", string.Empty);
				materialName = materialName.ToLower();

				if (mat.HasProperty("_Outline"))
				{
					ApplyEquipMaterialOutLineWidth(mat, info.GetOutlineWidth((int)reservedMaterialMode));
				}

				// GUI mode uses GameDefs.modelScaleMultiInLobby times a fixed factor. Game and
				// GUI_DI use lossyScale.x / outlineScale, so 2 / 4 gives 0.5.
				if (mat.HasProperty("_OutlineScale") && (materialName.IndexOf("soul") < 0))
				{
					// 소울위장의 경우, InGame 생성부에서 Scale을 정함. 변경안되도록.
					float scale = (reservedMaterialMode == MaterialMode.GUI)
						? GameDefs.modelScaleMultiInLobby * 0.002501257f : gameObject.transform.lossyScale.x / outlineScale;

					mat.SetFloat("_OutlineScale", scale);
				}

				if (mat.HasProperty("_OutlineColor"))
				{
					ApplyEquipMaterialOutLineColor(mat, info.outlineColor);
				}
			}
		}

		// Later Update calls now return early until a new mode is reserved.
		reservedMaterialMode = MaterialMode.AlreadyApplied;

		// Only the first completed apply after Start's off-screen move restores the position.
		if ((isOutlineInit == false) && isMovedOutOfView)
		{
			transform.localPosition = orgLocalPos;
			isOutlineInit = true;
		}

		return reservedMaterialMode;
	}

	// SoulGearTemplate의 OutLine이 Default나 SoulGear의 OutLine보다 우선순위가 높기 때문에
	// OutLine을 바꾸는 코드는 모두 이 코드를 통해서 변경시켜줘야 한다
	public void ApplyEquipMaterialOutLineWidth(Material targetMaterial, float originalOutLineWidth)
	{
		// Weapon materials record the caller's width, and soul weapons then take a
		// SoulGearTemplate width. With equipment outline enabled, the result is multiplied by
		// equipOutLineRate and the method returns. Otherwise weapon materials fall through to the
		// plain write below, as do wing materials, which take their width from GetSoulWingOutLine.
		string materialName = targetMaterial.name.ToLower();

		if (materialName.IndexOf("weapon") >= 0)
		{
			materialName = materialName.Replace(" (instance)", string.Empty);
			// Recorded before any override, so GetCurrentEquipOutLineWidth returns the width
			// passed in, not the soul or scaled width.
			currentEquipOutLineWidth[materialName] = originalOutLineWidth;

			if (materialName.IndexOf("soul") >= 0)
			{
				originalOutLineWidth = GetSoulWeaponOutLine(targetMaterial);
			}

			if (isEnableEquipOutLine)
			{
				if (targetMaterial.HasProperty("_Outline"))
				{
					// Example: width 2 with equipOutLineRate 1.5 writes 3.
					targetMaterial.SetFloat("_Outline", originalOutLineWidth * equipOutLineRate);
				}

				return;
			}
		}

		if (materialName.IndexOf("wing") >= 0)
		{
			// The wing width replaces the passed width entirely; GetSoulWingOutLine also writes
			// _OutlineScale.
			originalOutLineWidth = GetSoulWingOutLine(targetMaterial, materialName);
		}

		if (targetMaterial.HasProperty("_Outline"))
		{
			targetMaterial.SetFloat("_Outline", originalOutLineWidth);
		}
	}

	private float GetSoulWeaponOutLine(Material targetMaterial)
	{
		// Without GameApp, width 1 is returned and _OutlineScale is left untouched.
		if (GameApp.instance == null)
		{
			return 1f;
		}

		// Defaults used when no applicable SoulGearTemplate is found: width 1, scale 0.0045.
		float outlineWidth = 1f;
		float outLineScale = 0.0045f;

		List<GameObject> weapons = new List<GameObject>();

		for (int i = 0; i < weaponNode.Length; ++i)
		{
			// Null weapon nodes are reported through LogReporter when it exists, then skipped.
			if (weaponNode[i] == null)
			{
				string s = string.Format("weaponNode[i] == null template name : {0}, i : {1}", name, i);

				if (LogReporter.instance != null)
				{
					string s1 = string.Format("{0}.{1}() ", "ResourceTemplate", System.Reflection.MethodBase.GetCurrentMethod().Name);
					LogReporter.instance.SendLogToServer(s, s1, LogType.Exception);
				}

				continue;
			}

			// Collects objects found by "Soul" under each weapon node's parent, keeping only those
			// whose name contains "Weapon".
			List<GameObject> soulGearObjs = UtilFunc.FindChildrenIncludeName(weaponNode[i].transform.parent, "Soul");

			for (int j = 0; j < soulGearObjs.Count; j++)
			{
				if ((soulGearObjs[j].name).IndexOf("Weapon") < 0)
				{
					continue;
				}

				// 검기 여러개 나타나는거 예외처리
				if (weapons.Find(o => o.name.CompareTo(soulGearObjs[j].name) == 0))
				{
					continue;
				}

				weapons.Add(soulGearObjs[j]);
			}
		}

		for (int j = 0; j < weapons.Count; j++)
		{
			SoulGearTemplate currentSoulGearTemplate = weapons[j].GetComponent<SoulGearTemplate>();

			if (currentSoulGearTemplate == null)
			{
				continue;
			}

			// In EachMeterial mode a template applies only when the material name contains the
			// weapon object's name, ignoring case.
			if (currentSoulGearTemplate.templateMode == SoulGearTemplateMode.EachMeterial && targetMaterial.name.ToLower().IndexOf(weapons[j].name.ToLower()) < 0)
			{
				continue;
			}

			// Lobby scenes use the GUI values and all others the in-game values; the first
			// applicable template wins.
			if (GameApp.instance.gameSceneType == GameSceneType.Lobby)
			{
				outlineWidth = currentSoulGearTemplate.guiOutLine;
				outLineScale = currentSoulGearTemplate.guiOutLineScale;
			}
			else
			{
				outlineWidth = currentSoulGearTemplate.inGameOutLine;
				outLineScale = currentSoulGearTemplate.inGameOutLineScale;
			}

			break;
		}

		// _OutlineScale is written even when the defaults were kept.
		if (targetMaterial.HasProperty("_OutlineScale"))
		{
			targetMaterial.SetFloat("_OutlineScale", outLineScale);
		}

		return outlineWidth;
	}

	private float GetSoulWingOutLine(Material targetMaterial, string nodeLowerName)
	{
		if (GameApp.instance == null)
		{
			return 1f;
		}

		float outlineWidth = 1f;
		float outLineScale = 0.0045f;

		// The material name, with " (instance)" removed, is used as a case-insensitive child name
		// to find the wing node.
		nodeLowerName = nodeLowerName.Replace(" (instance)", string.Empty);

		GameObject foundNode = UtilFunc.FindChildWithIgnoreCaseName(transform, nodeLowerName);
		if (foundNode == null)
		{
			// With no node found, scale 0.0045 is written and width 1 returned; the same happens
			// below when the node has no SoulGearTemplate.
			if (targetMaterial.HasProperty("_OutlineScale"))
			{
				targetMaterial.SetFloat("_OutlineScale", outLineScale);
			}

			return outlineWidth;
		}

		SoulGearTemplate soulGearTemplate = foundNode.GetComponent<SoulGearTemplate>();
		if (soulGearTemplate == null)
		{
			if (targetMaterial.HasProperty("_OutlineScale"))
			{
				targetMaterial.SetFloat("_OutlineScale", outLineScale);
			}

			return outlineWidth;
		}

		if (GameApp.instance.gameSceneType == GameSceneType.Lobby)
		{
			outlineWidth = soulGearTemplate.guiOutLine;
			outLineScale = soulGearTemplate.guiOutLineScale;
		}
		else
		{
			outlineWidth = soulGearTemplate.inGameOutLine;
			outLineScale = soulGearTemplate.inGameOutLineScale;
		}

		if (targetMaterial.HasProperty("_OutlineScale"))
		{
			targetMaterial.SetFloat("_OutlineScale", outLineScale);
		}

		return outlineWidth;
	}

	public float GetCurrentEquipOutLineWidth(string nodeName)
	{
		// Returns 1 when no recorded key contains the name. Soul weapon names shrink to "weapon",
		// which matches whichever recorded weapon key enumerates first.
		float outlineWidth = 1f;

		string materialName = nodeName.ToLower();
		materialName = materialName.Replace(" (instance)", string.Empty);

		if (materialName.IndexOf("soul") >= 0 && materialName.IndexOf("weapon") >= 0)
		{
			materialName = "weapon";
		}

		foreach (KeyValuePair<string, float> pair in currentEquipOutLineWidth)
		{
			if (pair.Key.IndexOf(materialName) >= 0)
			{
				outlineWidth = pair.Value;
				break;
			}
		}

		return outlineWidth;
	}

	public void ApplyEquipMaterialOutLineColor(Material targetMaterial, Color outLineColor)
	{
		string materialName = targetMaterial.name.ToLower();

		// When enabled, weapon and wing materials take colors from equipOutLineColor and
		// outLineColor is ignored; other materials are left unchanged. When disabled, every
		// material gets outLineColor.
		if (isEnableEquipOutLine)
		{
			if (materialName.IndexOf("weapon") >= 0)
			{
				if (targetMaterial.HasProperty("_OutlineColor"))
				{
					targetMaterial.SetColor("_OutlineColor", equipOutLineColor[(byte)SoulGearParts.Weapon - 1]);
				}
			}
			else if (materialName.IndexOf("wing") >= 0)
			{
				if (targetMaterial.HasProperty("_OutlineColor"))
				{
					targetMaterial.SetColor("_OutlineColor", equipOutLineColor[(byte)SoulGearParts.Wing - 1]);
				}
			}
		}
		else
		{
			if (targetMaterial.HasProperty("_OutlineColor"))
			{
				targetMaterial.SetColor("_OutlineColor", outLineColor);
			}
		}
	}

	public void SetEquipmentOutLineColor(SoulGearParts parts, Color color)
	{
		// The slot is the part's numeric value minus one, so a part with value 1 uses slot 0.
		equipOutLineColor[(byte)parts - 1] = color;
	}

	private MaterialInfo FindMaterialInfoWithName(string materialName)
	{
		if (materials == null)
		{
			return null;
		}

		// Only the capitalized " (Instance)" suffix is stripped, and this happens before
		// lowercasing.
		materialName = materialName.Replace(" (Instance)", string.Empty);
		materialName = materialName.ToLower();

		if (materialName.IndexOf("soul") >= 0 && materialName.IndexOf("weapon") >= 0)
		{
			materialName = "weapon";
		}

		for (int i = 0; i < materials.Length; i++)
		{
			// Matches when the entry's lowercased name contains the search name, so a short name
			// can match a longer entry; the first match wins.
			if (materials[i].materialName.ToLower().Contains(materialName))
			{
				return materials[i];
			}
		}

		return null;
	}

	private Material FindMaterialWithName(string materialName)
	{
		if (Global.IsInvalidValue(materialName))
		{
			return null;
		}

		Renderer[] renderers = gameObject.GetComponentsInChildren<Renderer>();
		if (renderers == null)
		{
			return null;
		}

		for (int i = 0; i < renderers.Length; i++)
		{
			Material[] materials = renderers[i].sharedMaterials;
			if (materials == null)
			{
				continue;
			}

			for (int j = 0; j < materials.Length; j++)
			{
				// Case-sensitive substring match across all child renderers' shared materials; the
				// first hit is returned.
				if (materials[j].name.Contains(materialName))
				{
					return materials[j];
				}
			}
		}

		return null;
	}
}
