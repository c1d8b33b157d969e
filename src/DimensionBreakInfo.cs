/// <summary>
/// The player's run through the dimension break: the stage reached, the win streak (which gives
/// the streak buffs) and whether the run cleared every stage.
/// </summary>
public class DimensionBreakInfo
{
	public class Data
	{
		public int stage;
		public int comboWin;
		/// <summary>The server's clear state of the run; not 0 once every stage is cleared.</summary>
		public int isClear;
	}

	private Data _internalData = new Data();

	public Data internalData { get { return _internalData; } }

	public bool isAllClear { get { return _internalData.isClear != 0; } }

	public void SetData(Data data)
	{
		_internalData = data;
	}

	/// <summary>
	/// The passive skill the win streak gives: the player's side the clear streak buff, the
	/// opponent's side the reset buff of the same streak; -1 without a streak or a table row.
	/// </summary>
	public int GetConsecutiveBuffPassiveSkillId(CharacterType side)
	{
		if (_internalData.comboWin <= 0)
		{
			return -1;
		}
		ConsecutiveBuffType buffType = side == CharacterType.Player ? ConsecutiveBuffType.DimensionBreakConsecutiveClear : ConsecutiveBuffType.DimensionBreakConsecutiveReset;
		return ConsecutiveBuffManager.instance.GetSkillId(buffType, _internalData.comboWin);
	}
}
