/*
 * Character asset whose StartGame leaves the HUD shown only in Defense stages and hides it in any
 * other stage.
 */
using UnityEngine;

public class MapObjectAsset : CharacterAsset {
	
	public MapObjectAsset(Character owner) : base(owner) {
	}
	
	public void CreateHud() {
		this.hud = BaseHUDGUI.CreateHUD(this.owner);
		this.hud.gameObject.SetActive(false);
	}

	public override void StartGame() {
		base.StartGame();
		if(GameStageType.Defense == GameStage.instance.stageType) {
			this.hud.gameObject.SetActive(true);
		}
		else {
			this.hud.gameObject.SetActive(false);
		}
	}
	
}
