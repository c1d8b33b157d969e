/*
 * Places a map item on its tile the same way the character asset does: the tile setter reparents
 * the owner, StartGame sets depth from the tile indices, and rotation snaps to 45-degree
 * directions with the map's slope tilt. It keeps no tint, HUD, attached characters or texture-swap
 * animation, and its rotation does not detach effects. Effects use the same reference-counted
 * registry and are placed at the HUD node, the movement transform or the owner.
 */
using UnityEngine;
using System.Collections.Generic;

public class MapItemAsset : IBasicDataContainer, ICharacterAsset {

	private GameMapTile _tile;
	public ResourceTemplate _template;
	private Dictionary<AttachedVFX, int> _vfxDic = new Dictionary<AttachedVFX, int>();

	public Character owner { get; private set; }
	public GameMapTile tile {
		// Reparents the owner under the tile before caching it.
		set { this.owner.transform.parent = value.transform;
			this._tile = value.GetComponent<GameMapTile>();
		}
		get {
			// Lazily reads the tile from the owner's parent, which must exist when no tile was
			// set.
			if(null == this._tile) {
				this._tile = this.owner.transform.parent.GetComponent<GameMapTile>();
			}
			return this._tile;
		}
	}
	public Color color {
		get { return Color.white; }
		set { }
	}
	/// <summary>
	/// Keeps no tint, as its color stays white.
	/// </summary>
	public void ChangeTintColor(Color changedColor) {
	}

	public ResourceTemplate template {
		get {
			if(null == this._template)
				this._template = this.owner.GetComponent<ResourceTemplate> ();
			return this._template;
		}
	}
	public bool diableRoatate { get; set; }
	public virtual BaseHUDGUI hud { get { return null; } set { } }
	public EmoticonIcon emoticonGUI { get { return null; } set { } }
	public SpeechBubble speechBubbleGUI { get { return null; } set { } }
	public float angle { get; private set; }
	public DirectionType direction { get; private set; }
	
	public MapItemAsset(Character owner) {
		this.owner = owner;
	}
	
	public void CreateHud() {
	}

	public void AttachCharacter(Character other, bool isAttatch) {
	}
	
	/// <summary>
	/// Measures the HUD node's position relative to the owner by parenting the node under the
	/// owner, reading localPosition and restoring its old parent. The target starts there and gets
	/// the offset in the game GUI root's parent space. Its local z is then forced to 1000 under the
	/// camera before it ends under the owner. Without a template or HUD node it is only zeroed.
	/// </summary>
	public void AttatchToHead(Transform target, float offsetY, float offsetZ, bool isMove = false) {
		ResourceTemplate template = this.owner.GetComponent<ResourceTemplate> ();
		if (null == template || null == template.hudNode) {
			target.localPosition = Vector3.zero;
			return;
		}
		Transform hudTrans = template.hudNode.transform;
		Transform targetTrans = target.transform;
		Transform ownerTrans = this.owner.transform;
		Transform parent = hudTrans.parent;
		hudTrans.parent = ownerTrans;
		Vector3 localPos = hudTrans.localPosition;
		hudTrans.parent = parent;
		targetTrans.parent = ownerTrans;
		target.localPosition = localPos;
		target.parent = GUIManager.instance.uiGameGUI.transform.parent;
		target.localPosition += new Vector3(0.0f, offsetY, offsetZ);
		target.parent = ownerTrans;
		target.parent = GameCamera.instance.transform;
		target.localPosition = new Vector3(target.localPosition.x, target.localPosition.y, 1000.0f);
		target.parent = ownerTrans;
	}
	
	public virtual void StartGame() {
		this.ResetPositionOnTile();
	}
	
	public virtual void GameOver() {
	}
	
	public virtual void StartCampTurn() {
	}
	
	public virtual void EndCampTurn() {
	}
	
	public virtual void StartTurn() {
	}
	
	public virtual void ClearTurn() {
	}
	
	public virtual void EndTurn() {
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
		// Depth is -45 times indexX + indexZ, so tile (1, 4) gives z = -225 and an index sum of 0
		// gives -9; no panel depth is set here.
		int dis = this.tile.indexX + this.tile.indexZ;
		Transform transform = this.owner.transform;
		Vector3 localPosition = transform.localPosition;
		if (dis > 0) {
			transform.localPosition = new Vector3(localPosition.x, localPosition.y, CharacterAsset.CharacterBaseZ * dis);
		}
		else {
			transform.localPosition = new Vector3(localPosition.x, localPosition.y, -9);
		}
	}

	/// <summary>
	/// set rotation on tile
	/// </summary>
	/// <param name="directionType">set rotation from direction</param>
	public void ResetRotationOnTile(DirectionType directionType) {
		this.ResetRotationOnTile((int)directionType * 45.0f);
	}
	
	/// <summary>
	/// set rotation on tile
	/// </summary>
	/// <param name="angleY">set angle rotation</param>
	public void ResetRotationOnTile(float angleY) {
		// Wraps into 0-359 for angle and direction, so 405 gives 45 and direction 1; the transform
		// turns without detaching the HUD or effects.
		angleY = (int)angleY % 360;
		this.angle = (angleY >= 0.0f) ? angleY : (360.0f + angleY);
		this.direction = (DirectionType)(int)(this.angle / 45.0f);
		
		Transform transform = this.owner.transform;
		transform.rotation = Quaternion.Euler(0f, angleY, 0f); // for default angle
		transform.Rotate(GameStage.currentMap.blockSlopeAngle, 0, 0); // for bolck-slope angle
	}
	
	/// <summary>
	/// asset's LookAt method, Not actor's
	/// </summary>
	/// <param name="target">target of the Looking At</param>
	public void LookAt(GameMapTile target) {
	}

	/// <summary>
	/// Face with certain character's direction
	/// </summary>
	/// <param name="target">target of the character to look at.</param>
	public void FaceWith(Character target) {
	}

	public void StartTextureSwapAnimation(DamageType damageType = default(DamageType)) {
	}
	
	public void StopTextureSwapAnimation() {
	}
	
	public AttachedVFX GetRegisteredVFX(string name) {
		foreach(KeyValuePair<AttachedVFX, int> kv in this._vfxDic) {
			if(kv.Key.vfx.name.Contains(name)) {
				return kv.Key;
			}
		}
		return null;
	}

	public void RegisterVFX(AttachedVFX attachedVFX) {
		int count = 0;
		this._vfxDic.TryGetValue(attachedVFX, out count);
		// Counts repeat registrations of the same object; UnregisterVFX destroys the effect only
		// once its count falls to zero.
		this._vfxDic[attachedVFX] = count + 1;
	}
	
	public void UnregisterVFX(string name) {
		AttachedVFX attachedVFx = this.GetRegisteredVFX(name);
		if (null == attachedVFx) {
			return;
		}
		
		if(0 >= --this._vfxDic[attachedVFx]) {
			UtilFunc.Destroy(attachedVFx.vfx);
			this._vfxDic.Remove(attachedVFx);
		}
	}
	
	public void UnregisterAllVFXs() {
		foreach(AttachedVFX attachedVFX in this._vfxDic.Keys) {
			UtilFunc.Destroy(attachedVFX.vfx);
		}
		this._vfxDic.Clear();
	}
	
	public void UpdateAllVFXs() {
		foreach(AttachedVFX attachedVFX in this._vfxDic.Keys) {
			if(attachedVFX.isAttachedHead) {
				// Head effects go exactly on the HUD node, with no vertical offset.
				attachedVFX.vfx.transform.position = this.template.hudNode.transform.position;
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
			// Showing also moves each effect to its anchor.
			this.UpdateAllVFXs();
		}
	}
}
