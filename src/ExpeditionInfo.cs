/// <summary>
/// One expedition out on a slot, as the server sent it: the region, the artifact it looks for, the
/// player's creature sent with it and when it comes back (server unix seconds).
/// </summary>
public class ExpeditionInfo
{
	public readonly long expeditionID;
	public readonly byte slotIndex;
	public readonly int regionID;
	public readonly ExpeditionArtifactType artifactType;
	public readonly long myCreatureID;
	private readonly uint _finishTime;

	public ExpeditionInfo(ExpeditionGroupInfo info)
	{
		expeditionID = info.ex_idx;
		slotIndex = info.ex_slot;
		regionID = DataFunc.ConvertHexU32(info.region_code);
		artifactType = (ExpeditionArtifactType)info.artifact_type;
		myCreatureID = info.my_crs_idx;
		_finishTime = UtilFunc.getServetTime() + (uint)System.Math.Max(0, info.left_seconds);
	}

	/// <summary>Seconds until the expedition comes back; 0 once it has.</summary>
	public int leftSeconds
	{
		get
		{
			uint now = UtilFunc.getServetTime();
			return now >= _finishTime ? 0 : (int)(_finishTime - now);
		}
	}

	/// <summary>Out (looking for an artifact or not) while time is left, then finished.</summary>
	public ExpeditionStatus status
	{
		get
		{
			if (leftSeconds == 0)
			{
				return ExpeditionStatus.Finish;
			}
			return artifactType == ExpeditionArtifactType.None ? ExpeditionStatus.Working : ExpeditionStatus.ArtifactWorking;
		}
	}
}
