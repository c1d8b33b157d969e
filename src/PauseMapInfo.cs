/*
 * Pause-screen page whose StartGame fills one label with the current dungeon's description.
 */
using UnityEngine;

/// <summary>
/// 던전 설명 페이지 GUI
/// 
/// </summary>
public class PauseMapInfo : WindowGUI
{
	[SerializeField]
	private UILabel uiDesc;

	public PauseMapInfo() : base()
	{
	}

	protected override void Awake()
	{
	}

	protected override void OnEnable()
	{
	}

	protected override void OnDisable()
	{
	}

	protected override void Start()
	{
	}

	protected override void OnDestroy()
	{
	}

	public override bool OpenWindow()
	{
		return base.OpenWindow();
	}

	public override bool CloseWindow()
	{
		return base.CloseWindow();
	}

	public void StartGame()
	{
		DungeonData curDungeon = DungeonManager.instance.curDungeon;
		// Dungeon name on the first line, mainDesc on the second; no region is passed to
		// GetDungeonName.
		this.uiDesc.text = string.Format("{0}\n{1}", GameRule.instance.GetDungeonName(curDungeon, null), curDungeon.mainDesc);
	}
}
