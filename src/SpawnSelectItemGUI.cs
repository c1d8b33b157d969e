using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The team picker of the guild raid's spawn phase: the played attack team in order, then the raid
/// mercenary, one portrait each. Each touched tile takes the member that is up; the auto button
/// places the members left on their auto placement tiles, waiting while a spawn settles. Spawned
/// members are marked until the placement starts over.
/// </summary>
public class SpawnSelectItemGUI : WindowGUI
{
	/// <summary>
	/// One parent per member, in spawning order.
	/// </summary>
	[SerializeField]
	private Transform[] uiMemberIconParents;
	/// <summary>
	/// One mark per member, shown once the member is spawned.
	/// </summary>
	[SerializeField]
	private GameObject[] uiSpawnedMarks;
	[SerializeField]
	private UIButton uiAutoButton;

	private List<InventoryCreatureData> members = new List<InventoryCreatureData>();
	private InventoryCreatureData mercenary;
	/// <summary>
	/// Members spawned so far; the member at this index is up.
	/// </summary>
	private int spawnedCount;
	/// <summary>
	/// The member that is up, built off the map for the tile checks.
	/// </summary>
	private Character currentMember;

	/// <summary>
	/// The raid team tutorial: 2 while the guide shows this picker, 1 for the guided first
	/// placement, 3 when the rest may be placed, 4 when the team is placed; 0 without tutorial.
	/// Touches place members at 1 and 3 only.
	/// </summary>
	public int tutorialStep;

	/// <summary>
	/// Auto placement is spawning the members left.
	/// </summary>
	public bool IsAutoPlaceSpawning { get; private set; }
	/// <summary>
	/// Set by the spawning action while a spawn settles; auto placement waits.
	/// </summary>
	public bool IsAutoSpawnPause { get; set; }

	public int maxSpawnCount
	{
		get { return members.Count; }
	}

	protected override void Awake()
	{
		UIEventListener.Get(uiAutoButton.gameObject).onClick += OnAutoButton;
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();
		DestroyCurrentMember();
	}

	/// <summary>
	/// Takes the team (the played attack team, then the mercenary if one is hired) and shows it.
	/// </summary>
	public void CreateSelectIcon()
	{
		AttackTeamManager team = AttackTeamManager.instance;
		for (int i = 0; i < team.maxTeamMemberCount; i++)
		{
			InventoryCreatureData creature = team.GetAttackTeamMemberInventoryData(i);
			if (creature != null)
				members.Add(creature);
		}
		mercenary = BattleManager.instance.tagManager.mercenaryCreatureData;
		if (mercenary != null)
			members.Add(mercenary);

		WidgetGUIPrefabs widgets = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;
		for (int i = 0; i < members.Count && i < uiMemberIconParents.Length; i++)
		{
			PortraitIconAsPlayer icon = Instantiate(widgets.playerIconPrefab) as PortraitIconAsPlayer;
			UtilFunc.SetTransform(icon.gameObject, uiMemberIconParents[i], widgets.playerIconPrefab.transform);
			icon.UpdateDisplay(members[i]);
		}
		UpdateSpawnedMarks();
	}

	public bool IsMercenaryCreature(InventoryCreatureData creature)
	{
		return creature != null && creature == mercenary;
	}

	/// <summary>
	/// The member that is up, or null once the whole team is spawned.
	/// </summary>
	public InventoryCreatureData GetCreatureData()
	{
		return spawnedCount < members.Count ? members[spawnedCount] : null;
	}

	/// <summary>
	/// The member up after a spawn, for the next prompt.
	/// </summary>
	public InventoryCreatureData GetSpawningNextMemeber()
	{
		return GetCreatureData();
	}

	/// <summary>
	/// The member that is up as a character off the map (hidden), as the stage spawns it.
	/// </summary>
	public Character GetSpawningCurrentMember()
	{
		InventoryCreatureData creature = GetCreatureData();
		if (creature == null)
			return null;

		if (currentMember == null)
		{
			CreatureOption option = CreatureOptionManager.instance.GetCreatureOption(creature.dataId);
			currentMember = ResourceManager.CreateCharacter(typeof(Player), creature.dataId, null, option.isShowSoulGear, creature);
			if (currentMember != null)
				currentMember.gameObject.SetActive(false);
		}
		return currentMember;
	}

	/// <summary>
	/// The member that was up came onto the map: it is marked and the next one is up. After the
	/// guided first placement of the tutorial the rest may be placed.
	/// </summary>
	public void SpawnAction()
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		spawnedCount++;
		DestroyCurrentMember();
		if (tutorialStep == 2)
			tutorialStep = 3;
		UpdateSpawnedMarks();
	}

	/// <summary>
	/// The placement starts over (the placed team was refused, or the tutorial was skipped): the
	/// placed members leave the map, the tutorial ends and the first member is up again.
	/// </summary>
	public void InitTutorial()
	{
		StopAllCoroutines();
		IsAutoPlaceSpawning = false;
		IsAutoSpawnPause = false;
		tutorialStep = 0;
		spawnedCount = 0;
		DestroyCurrentMember();
		GameStage.instance.InitPlayerSpawnPlacement();
		UpdateSpawnedMarks();
	}

	private void UpdateSpawnedMarks()
	{
		for (int i = 0; i < uiSpawnedMarks.Length; i++)
			uiSpawnedMarks[i].SetActive(i < spawnedCount);
	}

	private void DestroyCurrentMember()
	{
		if (currentMember != null)
			UtilFunc.Destroy(currentMember.gameObject);
		currentMember = null;
	}

	private void OnAutoButton(GameObject go)
	{
		if (IsAutoPlaceSpawning)
			return;

		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		StartCoroutine(CoAutoPlacement());
	}

	/// <summary>
	/// Each member left goes to the auto placement tile of its place in the order.
	/// </summary>
	private IEnumerator CoAutoPlacement()
	{
		IsAutoPlaceSpawning = true;
		while (spawnedCount < members.Count)
		{
			while (IsAutoSpawnPause)
				yield return null;

			if (!EventGenerator.instance.UpdateAutoPlacementSpawn(spawnedCount, members[spawnedCount]))
				break;
			yield return new WaitForSeconds(1.0f);
		}
		IsAutoPlaceSpawning = false;
	}
}
