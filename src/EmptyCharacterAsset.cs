using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Placeholder asset with no tile, template or HUD; tile and template always return null.
/// </summary>
public class EmptyCharacterAsset : IBasicDataContainer, ICharacterAsset {
	private Dictionary<AttachedVFX, int> _vfxDic = new Dictionary<AttachedVFX, int>();

	public GameMapTile tile { set {} get { return null; } }
	
	public Color color { 
		get { return Color.white; }
		set { }
	}
	public ResourceTemplate template { get { return null; } }
	public BaseHUDGUI hud { get { return null; } set { } }
	public EmoticonIcon emoticonGUI { get { return null; } set { } }
	public SpeechBubble speechBubbleGUI { get { return null; } set { } }
	public bool diableRoatate { get; set; }
	
	/// <summary>
	/// Sentinel values, -1 and DirectionType.MaxNum, mark that there is no facing.
	/// </summary>
	public float angle { get { return -1.0f; } }
	public DirectionType direction { get { return DirectionType.MaxNum; } }

	public EmptyCharacterAsset() {
	}
	
	public void CreateHud() {
	}
	
	public void AttachCharacter(Character other, bool isAttatch) {
	}
	
	public void AttatchToHead(Transform target, float offsetY, float offsetZ, bool isMove = false) {
	}
	
	public virtual void StartGame() {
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
	}

	/// <summary>
	/// set postion on tile
	/// </summary>
	public void ResetPositionOnTile() {
		
	}
	
	/// <summary>
	/// set rotation on tile
	/// </summary>
	/// <param name="directionType">set rotation from direction</param>
	public void ResetRotationOnTile(DirectionType directionType) {
		
	}

	/// <summary>
	/// Keeps no tint, as its color stays white.
	/// </summary>
	public void ChangeTintColor(Color changedColor) {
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
	
	/// <summary>
	/// Effects are still counted here, so register and unregister calls must stay balanced.
	/// </summary>
	public void RegisterVFX(AttachedVFX attachedVFX) {
		int count = 0;
		this._vfxDic.TryGetValue(attachedVFX, out count);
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
		if(null == this.template) {
			return;
		}
		foreach(AttachedVFX attachedVFX in this._vfxDic.Keys) {
			if(attachedVFX.isAttachedHead) {
				// The template is always null here, so there is no node for the effects to follow.
				// ShowAllVFXs(true) reaches this whenever the dictionary is not empty.
				attachedVFX.vfx.transform.position = this.template.hudNode.transform.position;
			}
			else if(null != this.template.Movement) {
				attachedVFX.vfx.transform.position = this.template.Movement.position;
			}
			else {
				attachedVFX.vfx.transform.position = this.template.gameObject.transform.position;
			}
		}
	}
	
	public void ShowAllVFXs(bool isShow) {
		foreach(KeyValuePair<AttachedVFX, int> kv in this._vfxDic) {
			kv.Key.vfx.SetActive(isShow);
		}
		
		if(isShow) {
			this.UpdateAllVFXs();
		}
	}
}
