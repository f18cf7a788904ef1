// Stand-in for the TalkingData SDK's account (TDGAAccount): SetAccount names the player's account
// and hands it back, SetAccountType sets its kind; each call writes what it was told to the log.
using UnityEngine;

public class TDGAAccount
{
	private string accountId;

	private TDGAAccount(string accountId)
	{
		this.accountId = accountId;
	}

	public static TDGAAccount SetAccount(string accountId)
	{
		Debug.Log("TalkingData SetAccount accountId=" + accountId);
		return new TDGAAccount(accountId);
	}

	public void SetAccountType(AccountType type)
	{
		Debug.Log("TalkingData SetAccountType accountId=" + accountId + " type=" + type);
	}
}
