/*
 * Holds the shop id, currency type and maximum count that the quantity popup reads through
 * read-only properties.
 */
using UnityEngine;

// ColorIcon DATA
public class MessageBoxIconDataCount : MessageBoxData
{
	private	int	_enableMaxCount;
	private int _shopId;
	private RewardType _moneyType;

	public MessageBoxIconDataCount()
	:base()
	{
	}

	public int enableMaxCount
	{
		get{
			return _enableMaxCount;
		}
	}
	
	public int ShopId
	{
		get { return _shopId; }
	}
	
	public RewardType MoneyType
	{
		get { return _moneyType; }
	}

	/// <summary>
	/// The maximum defaults to 99, and handlers accumulate across calls.
	/// </summary>
	public void SetMessageBoxData(int shopId, RewardType moneyType, DelegateResultHanlder resultHandler, int enableMaxCount= 99)
	{
		_shopId = shopId;
		_enableMaxCount = enableMaxCount;
		_moneyType = moneyType;

		if(resultHandler != null)
		{
			OnResultHandler += resultHandler;
		}

	}
}
