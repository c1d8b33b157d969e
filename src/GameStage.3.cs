using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The stage's running state: the one stage of a battle, its map, camps and turn flow.
/// </summary>
public partial class GameStage : MonoBehaviour {
	#region static
	public static GameStage _instance;

	public static GameStage instance {
		get { return _instance; }
	}

	public static GameMap currentMap;

	public static bool IsInstanceExist() {
		return _instance != null;
	}
	#endregion
}
