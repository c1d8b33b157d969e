/*
 * Keeps a character's on-map presentation in step with game state: it parents the character under
 * its map tile, sets its depth and rotation from tile indices and facing, layers tint colors on a
 * stack, places HUD widgets and attached characters, and keeps a reference-counted set of visual
 * effects. The constructor snapshots the initial color and gathers texture-swap animators once.
 * CreateHud must run before StartGame, which shows the HUD and positions the character. Rotation
 * changes briefly unparent the HUD and effects so they keep their world pose. Attached characters
 * remember their original tile and local transform so detaching can restore them.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Snapshot taken when a character is attached to another, holding its tile and local position and
/// rotation so AttachCharacter can put it back on detach.
/// </summary>
public struct AttachedCharacterInfo {
	public Character owner;
	public GameMapTile orgTile;
	public Vector3 orgLocalPosition;
	public Quaternion orgLocalRotation;

	public AttachedCharacterInfo(Character owner) {
		Transform ownerTrans = owner.transform;
		this.owner = owner;
		this.orgTile = owner.assets.tile;
		this.orgLocalPosition = ownerTrans.localPosition;
		this.orgLocalRotation = ownerTrans.localRotation;
	}
	
}


/// <summary>
/// An effect object plus a flag; when the flag is set, UpdateAllVFXs places the effect 11 units
/// below the HUD node instead of at the movement or owner transform.
/// </summary>
public class AttachedVFX {
	public GameObject vfx;
	public bool isAttachedHead;
	
	public AttachedVFX(GameObject vfx, bool isAttachedHead) {
		this.vfx = vfx;
		this.isAttachedHead = isAttachedHead;
	}
}


public class CharacterAsset : IBasicDataContainer, ICharacterAsset {

	public const float CharacterOffsetY = 0.0f;
	/// <summary>
	/// Depth step per tile: ResetPositionOnTile sets local z to this value times indexX + indexZ.
	/// </summary>
	public const float CharacterBaseZ = -45.0f;
	/// <summary>
	/// Spacing between attached characters; AttachCharacter lays them out on alternating sides in
	/// multiples of it.
	/// </summary>
	public const float AttachedCharacterOffsetX = 60.0f;

	private GameMapTile _tile;
	/// <summary>
	/// Tint history: the bottom entry is the renderer's starting color and the top entry is the one
	/// currently applied.
	/// </summary>
	private Stack<Color> colorStack;
	private ResourceTemplate _template;
	private List<AttachedCharacterInfo> attachedChars;
	/// <summary>
	/// Reference count per effect; an effect is destroyed only when its count drops to zero.
	/// </summary>
	private Dictionary<AttachedVFX, int> _vfxDic = new Dictionary<AttachedVFX, int>();
	/// <summary>
	/// One slot per child renderer; slots for skipped renderers stay null.
	/// </summary>
	private TextureSwapAnimator[] tsAnimators;

	/// <summary>
	/// Snapshot written by BackUpOrgAssetTile and read back by RestoreOrgAssetTile.
	/// </summary>
	private DirectionType restoreDirection;
	private GameMapTile restoreMapTile;
	private float restoreAngle;

	public Character owner { get; private set; }

	public GameMapTile tile {
		// Reparents the owner under the new tile, so its local position is then relative to that
		// tile.
		set { 
			this.owner.transform.parent = value.transform;
			this._tile = value.GetComponent<GameMapTile>();
		}
		get {
			// Lazily recovers the tile from the owner's current parent when none has been set.
			if (this._tile == null && this.owner != null && this.owner.transform.parent != null) {
				this._tile = this.owner.transform.parent.GetComponent<GameMapTile>();
			}
			return this._tile;
		}
	}
	public Color color {
		get {
			if (this.colorStack == null || 0 >= this.colorStack.Count) {
				return Color.white;
			}
			return this.colorStack.Peek();
		}
		set {
			this.StoreInitialColor();
			// InvalidColor acts as a pop request; the initial color is never popped because a pop
			// needs at least two entries.
			if (value == Global.InvalidColor) {
				// pop
				if (1 < this.colorStack.Count) {
					colorStack.Pop();
					SetColor(colorStack.Peek());
					if (0 >= this.colorStack.Count) {
						this.colorStack = null;
					}
				}
			}
			else if (value != this.colorStack.Peek()) {
				// push
				this.colorStack.Push(value);
				// A color equal to the top is not pushed again, so setting the same tint twice
				// needs only one pop to undo.
				this.SetColor(value);
			}
		}
	}
	public ResourceTemplate template {
		get {
			if(null == this._template)
				this._template = this.owner.GetComponent<ResourceTemplate> ();
			return this._template;
		}
	}
	public bool diableRoatate { get; set; }
	public BaseHUDGUI hud { get; set; }
	public EmoticonIcon emoticonGUI { get; set; }
	public SpeechBubble speechBubbleGUI { get; set; }
	public float angle { get; private set; }
	public DirectionType direction { get; private set; }
	
	public CharacterAsset(Character owner) {
		this.owner = owner;
		this.StoreInitialColor();
		this.StoreTextureSwapAnimator();
	}
	
	//////////////////////////////////////////////////////
	// COLOR METHODS
	
	private void SetColor(Color color) {
		// Writes _TintColor on every material of every child renderer that has that property; the
		// stack itself is not touched here.
		Renderer[] renderers = this.owner.GetComponentsInChildren<Renderer>();
		if (renderers != null) {
			foreach (Renderer eachRenderer in renderers) {
				foreach (Material eachMaterial in eachRenderer.materials) {
					if (eachMaterial.HasProperty("_TintColor")) {
						eachMaterial.SetColor("_TintColor", color);
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Runs once: the starting color is read from _Color on the first child renderer's first
	/// material, or is white if that property is missing. With no renderers the stack stays empty.
	/// </summary>
	private void StoreInitialColor() {
		if (null == this.colorStack) {
			this.colorStack = new Stack<Color>();
			Renderer[] renderers = this.owner.GetComponentsInChildren<Renderer>();
			if (renderers != null && 0 < renderers.Length && renderers[0].materials != null && 0 < renderers[0].materials.Length) {
				Material firstMaterial = renderers[0].materials[0];
				Color firstColor = firstMaterial.HasProperty("_Color") ? firstMaterial.color : Color.white;
				this.colorStack.Push(firstColor);
			}
		}
	}
	
	//////////////////////////////////////////////////////
	// VFX METHODS
	
	private void AttachVFX(bool isAttach) {
		foreach (KeyValuePair<AttachedVFX, int> kv in this._vfxDic) {
			// Assigning Transform.parent keeps world position, so detaching and reattaching leaves
			// each effect where it is.
			kv.Key.vfx.transform.parent = isAttach ? this.owner.transform : null;
		}
	}
	
	//////////////////////////////////////////////////////
	// HUD METHODS
	
	private void AttachUI(bool isAttach) {
		if(this.hud) {
			if (isAttach) {
				BaseHUDGUI.AttatchToMember(this.hud, this.owner, true);
			}
			else {
				// Detaching moves the HUD under the shared UI anchor.
				hud.transform.parent = GUIManager.instance.uiAnchor.transform;
			}
		}
	}
	
	/// <summary>
	/// The target starts at the HUD node's world position and gets the offset in the space of the
	/// game GUI root's parent. It is then briefly parented under the camera to force local z to
	/// 1000, and ends under the owner. Without a template or HUD node it is zeroed and unparented.
	/// </summary>
	public void AttatchToHead(Transform target, float offsetY, float offsetZ, bool isMove = false) {
		if (null == this.template || null == this.template.hudNode) {
			target.localPosition = Vector3.zero;
			target.parent = null;
			return;
		}
		Transform ownerTrans = this.owner.transform;
		target.position = this.template.hudNode.transform.position;
		target.parent = GUIManager.instance.uiGameGUI.transform.parent;
		target.localPosition += new Vector3(0.0f, offsetY, offsetZ);
		target.parent = ownerTrans;
		target.parent = GameCamera.instance.transform;
		target.localPosition = new Vector3(target.localPosition.x, target.localPosition.y, 1000.0f);
		target.parent = ownerTrans;
	}
	
	public void AttachCharacter(Character other, bool isAttatch) {
		if (null == this.attachedChars) {
			this.attachedChars = new List<AttachedCharacterInfo>();
		}
		Transform otherTrans = other.transform;
		if (isAttatch) {
			this.attachedChars.Add(new AttachedCharacterInfo(other));
			// Assigning the tile reparents the attached character under this character's tile.
			other.assets.tile = this.tile;
			otherTrans.localRotation = this.owner.transform.localRotation;
			// The count after adding picks side and distance, with magnitude (Count / 2 + 1) * 60
			// using integer division: the 1st goes +60 along right, the 2nd -120, the 3rd +120 and
			// the 4th -180.
			float direction = ((this.attachedChars.Count % 2) == 1) ? 1.0f : -1.0f;
			float magnitude = ((this.attachedChars.Count / 2) + 1) * AttachedCharacterOffsetX;
			otherTrans.localPosition = otherTrans.right * direction * magnitude;
		}
		else {
			// Only the first entry for this character is restored and removed; a character that is
			// not in the list is left unchanged.
			for (int i = 0; i < this.attachedChars.Count; ++i) {
				if (this.attachedChars[i].owner == other) {
					other.assets.tile = this.attachedChars[i].orgTile;
					otherTrans.localPosition = this.attachedChars[i].orgLocalPosition;
					otherTrans.localRotation = this.attachedChars[i].orgLocalRotation;
					this.attachedChars.RemoveAt(i);
					break;
				}
			}
		}
	}

	/// <summary>
	/// Child renderers whose names contain Shadow, VFX or ETC_FS get no animator; the others reuse
	/// an existing TextureSwapAnimator or get one copied from the shared template.
	/// </summary>
	private void StoreTextureSwapAnimator() {
		if (null != this.tsAnimators) {
			return;
		}
		Renderer[] renderers = this.owner.GetComponentsInChildren<Renderer>();
		this.tsAnimators = new TextureSwapAnimator[renderers.Length];
		int count = 0;
		foreach (Renderer renderer in renderers) {
			if (renderer.name.Contains("Shadow") || renderer.name.Contains("VFX") || renderer.name.Contains("ETC_FS")) {
				continue;
			}
			TextureSwapAnimator ts = renderer.gameObject.GetComponent<TextureSwapAnimator>();
			if (null == ts) {
				ts = renderer.gameObject.AddComponent<TextureSwapAnimator>();
				ts.CopyFrom(ResourceManager.textureSwapAnimatorTemplate);
			}
			this.tsAnimators[count++] = ts;
		}
	}

	public void CreateHud() {
		this.hud = BaseHUDGUI.CreateHUD(this.owner);
		// The HUD starts hidden; StartGame activates it.
		this.hud.gameObject.SetActive(false);
	}

	public virtual void StartGame() {
		// CreateHud must have run first, as hud is used here without a null check.
		hud.gameObject.SetActive(true);
		if(GameApp.isDevelopmentBuid) {
			// Reassigning level and exp to themselves runs their property setters again.
			owner.stats.level = owner.stats.level;
			owner.stats.exp = owner.stats.exp;
		}
		this.ResetPositionOnTile();
	}
	
	public virtual void GameOver() {
	}
	
	public virtual void StartCampTurn() {
	}
	
	public virtual void EndCampTurn() {
		if (this.hud == null) {
			return;
		}
		this.hud.EndCampTurn();
	}
	
	public virtual void StartTurn() {
	}
	
	public virtual void ClearTurn() {
		if (null == this.hud) {
			return;
		}
		this.hud.AniEndCrystal();
	}
	
	public virtual void EndTurn() {
		if (this.hud == null) {
			return;
		}
		this.hud.EndTurn();
	}
	
	public virtual void StartSystemTurn() {
	}
	
	public virtual void Update() {
	}
	
	public virtual void ResumeGame() {
		this.StartGame();
	}
	
	/// <summary>
	/// set postion on tile
	/// </summary>
	public void ResetPositionOnTile() {
		// Depth comes from the sum of the tile indices: tile (2, 3) gives dis 5 and z = -45 * 5 =
		// -225, while tile (0, 0) falls to the fixed z of -9.
		int dis = this.tile.indexX + this.tile.indexZ;
		Transform transform = this.owner.transform;
		Vector3 localPosition = transform.localPosition;
		if (dis > 0) {
			transform.localPosition = new Vector3(localPosition.x, localPosition.y, CharacterBaseZ * dis);
		}
		else {
			transform.localPosition = new Vector3(localPosition.x, localPosition.y, -9);
		}

		UIPanel uiPanel = this.owner.GetComponent<UIPanel>();
		if (null != uiPanel) {
			// The panel depth is the tile name with its first dash-separated piece dropped and the
			// rest joined, so a name like Tile-12 yields 12. int.Parse throws if the remainder is
			// not numeric.
			string[] str = this.tile.name.Split(new char[] { '-' });
			string skinsColor = string.Join(string.Empty, str, 1, str.Length - 1);
			int depth = int.Parse(skinsColor);
			uiPanel.depth = depth;
		}
	}

	/// <summary>
	/// set rotation on tile
	/// </summary>
	/// <param name="directionType">set rotation from direction</param>
	public void ResetRotationOnTile(DirectionType directionType) {
		// Each DirectionType step is 45 degrees.
		this.ResetRotationOnTile((int)directionType * 45.0f);
	}

	/// <summary>
	/// set rotation on tile
	/// </summary>
	/// <param name="angleY">set angle rotation</param>
	public void ResetRotationOnTile(float angleY) {
		// The angle is truncated to whole degrees and wrapped into 0-359 for angle and direction,
		// so -90 gives angle 270 and direction 6. The transform below uses the unwrapped value,
		// which is the same rotation.
		angleY = (int)angleY % 360;
		this.angle = (angleY >= 0.0f) ? angleY : (360.0f + angleY);
		this.direction = (DirectionType)(int)(this.angle / 45.0f);

		// The HUD and effects are unparented around the rotation so they keep their world pose
		// instead of turning with the owner.
		this.AttachUI(false);
		this.AttachVFX(false);

		Transform transform = this.owner.transform;
		transform.rotation = Quaternion.Euler(0.0f, angleY, 0.0f); // for default angle
		// The slope tilt is applied about the local x axis after the yaw.
		transform.Rotate(GameStage.currentMap.blockSlopeAngle, 0, 0); // for bolck-slope angle

		this.AttachUI(true);
		this.AttachVFX(true);
	}
	
	/// <summary>
	/// asset's LookAt method, Not actor's
	/// </summary>
	/// <param name="target">target of the Looking At</param>
	public void LookAt(GameMapTile target) {
		if (target == null || tile == target) {
			return;
		}
		if (this.diableRoatate) {
			return;
		}

		// The angle is shifted by 45 and truncated toward zero to a multiple of 45: a result of
		// 100 becomes 55, then 45.
		float angle = UtilFunc.GetAngle(new Vector2(target.indexX, target.indexZ),
										new Vector2(this.tile.indexX, this.tile.indexZ)) - 45.0f;
		angle = (int)(angle / 45.0f) * 45.0f;
		this.ResetRotationOnTile(angle);
	}
	
	// just used for ai calc
	public void LookAtWithAI(GameMapTile target) {
		if (null == target) {
			return;
		}
		// Tile equality here uses IsEqualTile rather than a reference comparison.
		if (this.tile.IsEqualTile(target)) {
			return;
		}
		if (this.diableRoatate) {
			return;
		}
		
		// Same snapping as LookAt, but only angle and direction are updated; the transform is left
		// as it is.
		float angle = UtilFunc.GetAngle(new Vector2(target.indexX, target.indexZ),
		                               new Vector2(this.tile.indexX, this.tile.indexZ)) - 45.0f;
		angle = (int)(angle / 45.0f) * 45.0f;

		angle = (int)angle % 360;
		this.angle = (angle >= 0.0f) ? angle : (360.0f + angle);
		this.direction = (DirectionType)(int)(this.angle / 45.0f);
	}
	
	public void ChangedCurAssetTile(GameMapTile changingTile) {
		this.tile = changingTile;
	}
	
	public void RestoreOrgAssetTile() {
		this.direction = this.restoreDirection;
		this.angle = this.restoreAngle;
		// Restoring goes through the tile setter, which reparents the owner; the transform's
		// rotation is not reapplied.
		this.tile = this.restoreMapTile;
	}
	
	public void BackUpOrgAssetTile() {
		this.restoreDirection = this.direction;
		this.restoreAngle = this.angle;
		this.restoreMapTile = this.tile;
	}
	
	/// <summary>
	/// Face with certain character's direction
	/// </summary>
	/// <param name="target">target of the character to look at.</param>
	public void FaceWith(Character target) {
		if (owner == target) {
			return;
		}
		// Both characters turn toward each other's tile.
		this.LookAt(target.assets.tile);
		target.assets.LookAt(this.tile);
	}
	
	public void StartTextureSwapAnimation(DamageType damageType = default(DamageType)) {
		// Null slots left by skipped renderers are passed over.
		foreach (TextureSwapAnimator ts in this.tsAnimators) {
			if (null != ts) {
				ts.StartAnimation(damageType);
			}
		}
	}
	
	public void StopTextureSwapAnimation() {
		foreach (TextureSwapAnimator ts in this.tsAnimators) {
			if (null != ts) {
				ts.StopAnimation();
			}
		}
	}
	
	public void ChangeTintColor(Color changedColor) {
		Renderer[] renderers = this.owner.GetComponentsInChildren<Renderer>();
		foreach(Renderer renderer in renderers) {
			if (renderer.name.Contains("Shadow") || renderer.name.Contains("VFX")) {
				continue;
			}
			// Uses Renderer.material, which gives each renderer its own material instance, and
			// skips Shadow and VFX renderers; the color stack is left untouched.
			renderer.material.SetColor("_TintColor", changedColor);
		}
	}
	
	public AttachedVFX GetRegisteredVFX(string name) {
		foreach(KeyValuePair<AttachedVFX, int> kv in this._vfxDic) {
			// Matches by substring of the effect's GameObject name; with several matches, the one
			// returned depends on dictionary order.
			if(kv.Key.vfx.name.Contains(name)) {
				return kv.Key;
			}
		}
		return null;
	}

	public void RegisterVFX(AttachedVFX attachedVFx) {
		int count = 0;
		this._vfxDic.TryGetValue(attachedVFx, out count);
		// Keys compare by reference, so registering the same object twice gives count 2 and the
		// effect survives one UnregisterVFX.
		this._vfxDic[attachedVFx] = count + 1;
	}
	
	public void UnregisterVFX(string name) {
		AttachedVFX attachedVFx = this.GetRegisteredVFX(name);
		if (null == attachedVFx) {
			return;
		}

		// Decrements the count and destroys the effect only when it reaches zero.
		if(0 >= --this._vfxDic[attachedVFx]) {
			UtilFunc.Destroy(attachedVFx.vfx);
			this._vfxDic.Remove(attachedVFx);
		}
	}
	
	public void UnregisterAllVFXs() {
		foreach(AttachedVFX attachedVFX in this._vfxDic.Keys) {
			UtilFunc.Destroy(attachedVFX.vfx);
		}
		// Every effect is destroyed regardless of its count.
		this._vfxDic.Clear();
	}

	public void UpdateAllVFXs() {
		foreach(AttachedVFX attachedVFX in this._vfxDic.Keys) {
			if(attachedVFX.isAttachedHead) {
				// Head effects sit 11 units below the HUD node; the others follow the movement
				// transform if there is one, otherwise the owner.
				attachedVFX.vfx.transform.position = this.template.hudNode.transform.position + new Vector3(0.0f, -11.0f, 0.0f);
			}
			else if(null != this.template.Movement) {
				attachedVFX.vfx.transform.position = this.template.Movement.position;
			}
			else {
				attachedVFX.vfx.transform.position = this.owner.transform.position;
			}
		}
	}

	public void ShowAllVFXs(bool isShow) {
		foreach(KeyValuePair<AttachedVFX, int> kv in this._vfxDic) {
			kv.Key.vfx.SetActive(isShow);
		}
		
		if(isShow) {
			// Showing also moves each effect back to its anchor.
			this.UpdateAllVFXs();
		}
	}
}
