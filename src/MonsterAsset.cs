/*
 * Character asset that resets the tint to white when a camp turn ends and applies the non-actable
 * tint when its turn ends.
 */
using UnityEngine;

public class MonsterAsset : CharacterAsset {
	
	public MonsterAsset(Character owner) : base(owner) {
	}
	
	public void CreateHud() {
		this.hud = BaseHUDGUI.CreateHUD(this.owner);
		this.hud.gameObject.SetActive(false);
	}
	
	public override void EndCampTurn() {
		base.EndCampTurn();
		this.ChangeTintColor(Color.white);
	}
	
	public override void EndTurn() {
		base.EndTurn();
		this.ChangeTintColor(GameDefs.TintColorOfNonactableCharacter);
	}
	
}
