/*
 * Fills the statistics screen each time it is enabled. It shows current gold and diamond plus the
 * totals and per-run bests from UserStat, each after a fixed caption. ClickMenu hides the screen
 * and returns to the main menu.
 */
using UnityEngine;

public class UserStatSet : MonoBehaviour
{
	private void OnEnable()
	{
		// Values are read only on enable, so changes made while the screen stays open are not
		// shown.
		this.coinLabel.text = string.Empty + PersistValues.getGold();
		this.diamondLabel.text = string.Empty + PersistValues.getDiamond();
		this.maxCoinLabel.text = "累计金币" + UserStat.MaxCoin;
		Debug.Log("Line 26 | maxCoinLabel.text : 累计金币 : ");
		this.maxDistanceLabel.text = "累计距离 : " + UserStat.MaxDistance;
		this.maxScoreLabel.text = "累计分数 : " + UserStat.MaxScore;
		this.playTimeLabel.text = "玩的次数 : " + UserStat.GameTime;
		this.maxCoinPerRunLabel.text = "单次最多金币 : " + UserStat.MaxCoinPerRun;
		this.maxDisPerRunLabel.text = "单次最长距离 : " + UserStat.MaxDistancePerRun;
		this.maxScorePerRunLabel.text = "单次最大分数 : " + UserStat.MaxScorePerRun;
	}

	private void ClickMenu()
	{
		base.gameObject.SetActiveRecursively(false);
		buttoncontrol.self.ShowMainMenu();
	}

	public UILabel maxCoinLabel;

	public UILabel maxDistanceLabel;

	public UILabel maxScoreLabel;

	public UILabel playTimeLabel;

	public UILabel maxCoinPerRunLabel;

	public UILabel maxDisPerRunLabel;

	public UILabel maxScorePerRunLabel;

	public UILabel coinLabel;

	public UILabel diamondLabel;
}
