/*
 * Posts gameplay statistics, then the saved name and email, to a server when the component starts.
 * Each send checks a flag in PersistValues first and sets it only after a request finishes with no
 * error, so a failed post is tried again on a later start.
 */
using UnityEngine;
using System.Collections;

public class SubmitData : MonoBehaviour
{
	public static SubmitData self;	

	private string runDataURL = "https://203.0.113.10/zombiechasing_data.php";
	private string userDataURL = "https://203.0.113.10/zombiechasing_email.php";


	void Awake()
	{
		self = this;
	}

	void Start()
	{
		SubmitRunData();
		SubmitUserData();
	}


	public void SubmitRunData()
	{
		if(PersistValues.isRunDataSubmitToday())
		{
			return;
		}
		StartCoroutine(ExecuteSubmitRunData());
	}
	private IEnumerator ExecuteSubmitRunData()
	{
		WWWForm form = new WWWForm();
		form.AddField("uuid", ""+SystemInfo.deviceUniqueIdentifier);
		form.AddField("TotalSession",UserStat.GameTime);
		form.AddField("MostCoinsOneGame",UserStat.MaxCoinPerRun);
		form.AddField("LongestDistance",UserStat.MaxDistancePerRun);
		form.AddField("HighestScore",UserStat.MaxScorePerRun);
		form.AddField("TotalCoinsGet",UserStat.MaxCoin);
		form.AddField("TotalDistance",UserStat.MaxDistance);

		WWW www = new WWW(runDataURL, form);
		// Yielding the WWW suspends the coroutine until the request completes.
		yield return www;
		if(www.error == null)
		{
			PersistValues.SetRunDataSubmitToday();
		}
	}

	public void SubmitUserData()
	{
		// User data also needs a saved UserName; Email is read as stored and may be empty.
		if(PersistValues.isUserDataSubmit()||!PlayerPrefs.HasKey("UserName"))
		{
			return;
		}
		StartCoroutine(ExecuteSubmitUserData());
	}

	private IEnumerator ExecuteSubmitUserData()
	{
		WWWForm form = new WWWForm();
		form.AddField("uuid", ""+SystemInfo.deviceUniqueIdentifier);
		form.AddField("name",""+PlayerPrefs.GetString("UserName"));
		form.AddField("email",""+PlayerPrefs.GetString("Email"));
				
		WWW www = new WWW(userDataURL, form);
		yield return www;
		if(www.error == null)
		{
			PersistValues.SetUserDataSubmit();
		}
	}
}
