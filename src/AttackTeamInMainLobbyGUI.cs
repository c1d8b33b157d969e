using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The attack team standing in the main lobby: the played team's member models, each on its slot.
/// The mode button switches between showing the models (3D model mode) and hiding them, and
/// reports the mode to the lobby.
/// </summary>
public class AttackTeamInMainLobbyGUI : MonoBehaviour
{
	public delegate void OnChangeModelModeHandler(bool is3DModel);
	public event OnChangeModelModeHandler OnChangeModelModeEvent;

	[SerializeField]
	private Transform[] uiModelSlots;
	[SerializeField]
	private GameObject uiModeButton;

	private bool is3DModel = true;

	private void Awake()
	{
		UIEventListener.Get(uiModeButton).onClick += OnModeButton;
	}

	/// <summary>
	/// Makes the models of the played team's members, puts each on its slot and drops the models
	/// of creatures that left the team.
	/// </summary>
	public void UpdateAttackTeam()
	{
		AttackTeamManager team = AttackTeamManager.instance;
		team.CreateMemberModel();

		List<long> memberIDs = new List<long>();
		int count = Mathf.Min(team.maxTeamMemberCount, uiModelSlots.Length);
		for (int memberIndex = 0; memberIndex < count; memberIndex++)
		{
			long instanceID = team.GetMember(team.playedTeamIndex, memberIndex);
			GameObject model = GUIManager.instance.GetMemberModel(instanceID);
			if (model == null)
				continue;

			memberIDs.Add(instanceID);
			model.transform.parent = uiModelSlots[memberIndex];
			model.transform.localPosition = Vector3.zero;
			model.transform.localRotation = Quaternion.identity;
			GUIManager.instance.AddModelScale(model);
			model.SetActive(is3DModel);
		}

		List<long> leftIDs = new List<long>(GUIManager.instance.memberModels.Keys);
		for (int i = 0; i < leftIDs.Count; i++)
		{
			if (!memberIDs.Contains(leftIDs[i]))
				GUIManager.instance.RemoveMemberModel(leftIDs[i]);
		}
	}

	private void OnModeButton(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		is3DModel = !is3DModel;
		foreach (GameObject model in GUIManager.instance.memberModels.Values)
		{
			if (model != null)
				model.SetActive(is3DModel);
		}

		if (OnChangeModelModeEvent != null)
			OnChangeModelModeEvent(is3DModel);
	}
}
