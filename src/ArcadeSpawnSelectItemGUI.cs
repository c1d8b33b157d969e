using System.Collections;
using UnityEngine;

/// <summary>
/// The pair picker of the arena's spawn phase: one slot per pair of the arcade team with its two
/// portraits. Touching a portrait spawns its pair (that member first); the auto button spawns the
/// pairs left in order, waiting while a spawn settles. Spawned pairs are marked until the team is
/// picked again.
/// </summary>
public class ArcadeSpawnSelectItemGUI : WindowGUI
{
	/// <summary>
	/// Two parents per pair, in member order (pair n: 2n and 2n+1).
	/// </summary>
	[SerializeField]
	private Transform[] uiMemberIconParents;
	/// <summary>
	/// One mark per pair, shown once the pair is spawned.
	/// </summary>
	[SerializeField]
	private GameObject[] uiSpawnedMarks;
	[SerializeField]
	private UIButton uiAutoButton;

	private PortraitIconAsPlayer[] memberIcons = new PortraitIconAsPlayer[0];
	private bool[] isPairSpawned = new bool[ArcadeDungeonManager.ArcadeTeam.PairCount];

	/// <summary>
	/// Auto placement is spawning the pairs left.
	/// </summary>
	public bool IsAutoPlaceSpawning { get; private set; }
	/// <summary>
	/// Set by the spawning action while a spawn settles; auto placement waits.
	/// </summary>
	public bool IsAutoSpawnPause { get; set; }

	public int maxSpawnCount
	{
		get { return ArcadeDungeonManager.ArcadeTeam.PairCount; }
	}

	protected override void Awake()
	{
		UIEventListener.Get(uiAutoButton.gameObject).onClick += OnAutoButton;
	}

	public void CreateSelectIcon()
	{
		if (memberIcons.Length > 0)
			return;

		WidgetGUIPrefabs widgets = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;
		memberIcons = new PortraitIconAsPlayer[uiMemberIconParents.Length];
		for (int i = 0; i < memberIcons.Length; i++)
		{
			memberIcons[i] = Instantiate(widgets.playerIconPrefab) as PortraitIconAsPlayer;
			UtilFunc.SetTransform(memberIcons[i].gameObject, uiMemberIconParents[i], widgets.playerIconPrefab.transform);
			memberIcons[i].portraitIndex = i;
			memberIcons[i].OnSelectPortraitEvent += OnSelectMember;
		}
	}

	public void UpdateSelectIcon()
	{
		ArcadeDungeonManager.ArcadeTeam team = ArcadeDungeonManager.instance.myArcadeTeam;
		for (int i = 0; i < memberIcons.Length; i++)
		{
			InventoryCreatureData creature = team.GetCreatureDataAt(i);
			memberIcons[i].gameObject.SetActive(creature != null);
			if (creature != null)
				memberIcons[i].UpdateDisplay(creature);
		}
		for (int pair = 0; pair < uiSpawnedMarks.Length; pair++)
			uiSpawnedMarks[pair].SetActive(pair < isPairSpawned.Length && isPairSpawned[pair]);
	}

	/// <summary>
	/// A member of the picked pair came onto the map.
	/// </summary>
	public void SpawnAction()
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
	}

	/// <summary>
	/// The placement was refused: every pair may be picked again, and the spawning starts over.
	/// </summary>
	public void ResetCreatureData()
	{
		StopAllCoroutines();
		IsAutoPlaceSpawning = false;
		IsAutoSpawnPause = false;
		isPairSpawned = new bool[ArcadeDungeonManager.ArcadeTeam.PairCount];
		ArcadeDungeonManager.instance.myArcadeTeam.ResetSelectedPair();
		EventGenerator.instance.UpdateTouchPairSpawn(-1, 0);
		UpdateSelectIcon();
	}

	private void OnSelectMember(PortraitIconBase icon)
	{
		if (IsAutoPlaceSpawning)
			return;

		SpawnPair(icon.portraitIndex / 2, icon.portraitIndex % 2);
	}

	/// <summary>
	/// Spawns the pair; target 1 puts its second member first.
	/// </summary>
	private bool SpawnPair(int pair, int target)
	{
		if (pair < 0 || pair >= isPairSpawned.Length || isPairSpawned[pair])
			return false;

		if (!EventGenerator.instance.UpdateTouchPairSpawn(pair, target))
			return false;

		isPairSpawned[pair] = true;
		UpdateSelectIcon();
		return true;
	}

	private void OnAutoButton(GameObject go)
	{
		if (IsAutoPlaceSpawning)
			return;

		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		StartCoroutine(CoAutoPlacement());
	}

	private IEnumerator CoAutoPlacement()
	{
		IsAutoPlaceSpawning = true;
		for (int pair = 0; pair < isPairSpawned.Length; pair++)
		{
			while (IsAutoSpawnPause)
				yield return null;

			if (SpawnPair(pair, 0))
				yield return new WaitForSeconds(1.0f);
		}
		IsAutoPlaceSpawning = false;
	}
}
