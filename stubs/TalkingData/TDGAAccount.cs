// Plain stand-in of the TalkingData analytics SDK's account: keeps what the game reports about the account, with no network (written from the game's calls).
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One account per id; each report is kept on it and recorded in the log.
/// </summary>
public class TDGAAccount
{
	static readonly Dictionary<string, TDGAAccount> accounts = new Dictionary<string, TDGAAccount>();

	readonly string accountId;
	AccountType accountType;
	int level;
	string accountName;

	TDGAAccount(string accountId)
	{
		this.accountId = accountId;
	}

	public static TDGAAccount SetAccount(string accountId)
	{
		TDGAAccount account;
		if (!accounts.TryGetValue(accountId, out account))
		{
			account = new TDGAAccount(accountId);
			accounts.Add(accountId, account);
		}
		Debug.Log("TalkingData: account " + accountId);
		return account;
	}

	public void SetAccountType(AccountType type)
	{
		accountType = type;
		Debug.Log("TalkingData: account " + accountId + " type " + accountType);
	}

	public void SetLevel(int level)
	{
		this.level = level;
		Debug.Log("TalkingData: account " + accountId + " level " + this.level);
	}

	public void SetAccountName(string accountName)
	{
		this.accountName = accountName;
		Debug.Log("TalkingData: account " + accountId + " name " + this.accountName);
	}
}

public enum AccountType
{
	REGISTERED,
}
