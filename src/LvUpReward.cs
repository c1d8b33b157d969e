using UnityEngine;

/// <summary>
/// One row of the level-up package table: the lord level that earns the reward, how much it
/// gives and the atlas table id of its picture.
/// </summary>
[System.Serializable]
public class LvUpReward
{
	[SerializeField]
	private int _levelAchieve;
	[SerializeField]
	private int _levelReward;
	[SerializeField]
	private int _levelRewardImage;

	public int levelAchieve
	{
		get { return _levelAchieve; }
		set { _levelAchieve = value; }
	}

	public int levelReward
	{
		get { return _levelReward; }
		set { _levelReward = value; }
	}

	public int levelRewardImage
	{
		get { return _levelRewardImage; }
		set { _levelRewardImage = value; }
	}
}
