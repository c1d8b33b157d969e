/// <summary>
/// Arena stamina: what is left, the cap, and the server's countdown to the next charge, counted
/// from the game second it was received.
/// </summary>
public class PVPStaminaInfo
{
	public class Data
	{
		public int curValue;
		public int maxValue;
		/// <summary>Seconds to the next charge as the server gave them.</summary>
		public double remainTimeForUpdate;
		/// <summary>GameRule.totalSecond when the countdown came; -1 when there is none.</summary>
		public double syncTimeWithServer = -1;
	}

	Data _internalData = new Data();

	public Data internalData	{ get { return _internalData; } }
	public int curValue			{ get { return _internalData.curValue; } }

	/// <summary>The Data object is kept by reference.</summary>
	public void SetData(Data data)
	{
		_internalData = data;
	}

	public void SetStamina(int value)
	{
		_internalData.curValue = value;
	}

	public void ChargeToMax()
	{
		_internalData.curValue = _internalData.maxValue;
	}

	public bool IsEnough(int cost)
	{
		return _internalData.curValue >= cost;
	}

	/// <summary>
	/// Below the cap, the server has to be asked again once the countdown has run out, or when no
	/// countdown is known.
	/// </summary>
	public bool IsRequireSyncWithServer()
	{
		if (_internalData.curValue >= _internalData.maxValue)
		{
			return false;
		}
		if (_internalData.syncTimeWithServer < 0)
		{
			return true;
		}
		return GameRule.totalSecond - _internalData.syncTimeWithServer >= _internalData.remainTimeForUpdate;
	}
}
