/*
 * Counts app sessions in PlayerPrefs, fetches a comma-separated remote config at start, and wraps
 * store, browser and Android video actions. The static self points to the most recently awakened
 * instance.
 */
using UnityEngine;
using System.Collections;

public class web : MonoBehaviour {
	
	
	public static web self;
	
	
	
	
	
	
	private string adUrl;
	
	private string[] stringArray;
			
	private string ifchartboost;
	
	private string ifplayhaven;
	
	//Hide Free Button
	private string hideFreeBtn;
	
	public GameObject contentRequesterGameObject;
	
	void Awake(){
		self = this;
		if(!PlayerPrefs.HasKey("sesstionTime"))
		{
			PlayerPrefs.SetInt("sesstionTime",1);
		}else{
		
			int sesstionTimeTmp=PlayerPrefs.GetInt("sesstionTime");
			// A stored -1 stops counting. Otherwise every third session calls RateUs, so a stored
			// 2 becomes 3 and triggers it.
			if(sesstionTimeTmp!=-1){
				sesstionTimeTmp++;
				PlayerPrefs.SetInt("sesstionTime",sesstionTimeTmp);
			
				
				if(sesstionTimeTmp%3==0){
					RateUs();
				}
			}
		}
	}
	
	public void Chart()
	{
		if(ifchartboost=="1")
		{
					
					
		}
	}
	
	/** show Admob at down Bar **/
	public void ShowAdmob()
	{}
	/** more games web site **/
	public void PlayhavenMore(){
		Application.OpenURL("http://games.example/web/v2flash/index_game.html");
	}
	
	/** Rate Us **/
	public void Rate(){
		Application.OpenURL("http://play.google.com/store/apps/details?id=com.example.pyramid2");
	}
	
	/** chartboost ad for GameOver **/
	public void Playhavenad(){
		if(ifplayhaven != "0"){
		}
	}
	
	/** show admob for a while **/
	public void ShowAdmobForAWhile()
	{
		ShowAdmob();
		// The string must match the method name HideAdmob for Invoke to find it after 10 s.
		Invoke("HideAdmob",10f);
	}
	
	/** hide admob **/
	public void HideAdmob()
	{
	}
	
	//Read Remote Data
	IEnumerator Start(){
		WWW mywww=new WWW("http://203.0.113.10/gameserver/pyramid2_android101.php");
		yield return mywww;
		
		// On a network error the config fields stay null.
		if(mywww.error!=null){
		}else{
			initData(mywww.text);
			
			
		}
	}
	
	private void initData(string text){
		if(string.IsNullOrEmpty(text))
		{
			return ;
		}
		
		try
		{
		
			// The first value goes to ifchartboost and the second to ifplayhaven, which is also
			// saved as the HideFreeBtn int. A one-value reply or a non-numeric second value
			// throws, and the exception is caught and logged after ifchartboost has already been
			// set.
			stringArray=text.Split(',');
			
			ifchartboost=stringArray[0];
			
			ifplayhaven=stringArray[1];
			
			hideFreeBtn = ifplayhaven;
			
			
			
			PlayerPrefs.SetInt("HideFreeBtn",int.Parse(hideFreeBtn));
			
		}catch(System.Exception e)
		{
			Debug.Log(string.Empty+e.Message);
		}
		
	}
	/** two Button **/
	public void AlertTwoButton()
	{
		string[] tmp=("OK~Cancel").Split("~"[0]);
	}
	
	public void email(){
		
	}
	
	
	//tapjoy
	public void tapjoy()
	{
		if(ifchartboost=="1")
		{
		
		}
	}
	
	//watch Video
	public void WatchVideo(){
		// Android-only: passes the current activity and the string Control to a static Play method
		// on a Java class.
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		AndroidJavaClass videoAd = new AndroidJavaClass("com.example.videoad.VideoAd");
		videoAd.CallStatic("Play", jo, "Control");
	}
	
	/** Rate Us **/
	public void RateUs(){
		
	}
	
	/** open url **/
	public void opneurl()
	{
		
	}
	

	
	/// <summary>
	/// Returns ifchartboost, the first remote config value, while chat below returns ifplayhaven.
	/// </summary>
	public string Tapjoy 
	{
		get
		{
			return ifchartboost;
		}
	}
	
	public string chat 
	{
		get
		{
			return ifplayhaven;
		}
	}
}
