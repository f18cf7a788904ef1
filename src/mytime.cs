/*
 * Runs a once-a-day four-letter word challenge whose state lives in PlayerPrefs. Awake compares
 * the stored day and month with today: on a change it picks a new word from twenty, clears
 * collected letters and the finished flag, then moves a consecutive-day streak up to 4 or back to
 * 1. Start maps the stored word index to letter objects, GetLetter counts collected letters and
 * settles the day's outcome on the fourth, and Update ticks a countdown to midnight once SetTime
 * enables it.
 */
using System;
using UnityEngine;
using AnimationOrTween;

/// <summary>
/// Serializable character kinds, numbered 0 to 6 in declaration order.
/// </summary>
[Serializable]
public enum CharacterEnum
{
	tanxianjia2,
	nvTanxianjia,
	renzhe,
	monster,
	kexuejia,
	nanShibing,
	nvShibing,
}

public class mytime : MonoBehaviour {
	
		
		/// <summary>
		/// 天数时间
		/// </summary>
		private const float duration = 1f;
	
		/// <summary>
		/// Set in Awake; with several instances, the one that woke last is kept.
		/// </summary>
		public static mytime self;
		private int nowdata;
		private int nowmonth;
		/// <summary>
		/// Last visit's day and month as loaded from PlayerPrefs; Awake saves today's values only
		/// to the prefs, so these fields still hold the previous visit during the streak check.
		/// </summary>
		private int lastdata;
		private int lastmonth;
		/// <summary>
		/// Consecutive-day streak, 1 to 4, kept under havelastdata; it is passed to addDiamond and
		/// picks how many daily labels light up.
		/// </summary>
		private int havelastdata;
		/// <summary>
		/// Seconds left until midnight, set by GetLeftTime and decremented by Update.
		/// </summary>
		private int lefttime;
		private bool isTime;
		private float curTime;
		public UILabel timelable;
	
	
	//当前字
		public UILabel zimu1;				
		public UILabel zimu2;		
		public UILabel zimu3;		
		public UILabel zimu4;		
//每日获得的字
		public UILabel playzimu1;				
		public UILabel playzimu2;		
		public UILabel playzimu3;		
		public UILabel playzimu4;		

	
//每日昨天挑战
		public UILabel dailyzimu1;				
		public UILabel dailyzimu2;		
		public UILabel dailyzimu3;		
		public UILabel dailyzimu4;
		public GameObject wanchenButton;
		public GameObject notwanchenButton;
		/// <summary>
		/// Today's word from zimuteam; every entry has four letters, which the Substring calls at
		/// indexes 0 to 3 rely on.
		/// </summary>
		private string lastzimu;
		/// <summary>
		/// Letters collected today, 0 to 4, mirrored in the zimufinishid key and reset on a new
		/// day.
		/// </summary>
		private int zimufinishid;
		public UIButtonTween playdailybutton;
		public UIButtonTween playfinishdailybutton;

	
		//20个每日单词
		private string[] zimuteam = new string[] { "able","ally","baby","band","beat","blue","cafe","cake","club","come" ,"dear","drip","duty","fate","food","glad","girl","boys","hard","hold"};

		//字母随机出来的字母
		public GameObject a;
		public GameObject b;
		public GameObject c;
		public GameObject d;
		public GameObject e;
		public GameObject f;
		public GameObject g;
		public GameObject h;
		public GameObject i;
		public GameObject j;
		public GameObject k;
		public GameObject l;
		public GameObject m;
		public GameObject n;
		public GameObject o;
		public GameObject p;
		public GameObject q;
		public GameObject r;
		public GameObject s;
		public GameObject t;
		public GameObject u;
		public GameObject v;
		public GameObject w;
		public GameObject x;
		public GameObject y;
		public GameObject z;
		/// <summary>
		/// Index of today's word in zimuteam, 0 to 19, saved under suiji.
		/// </summary>
		private int suiji;
		/// <summary>
		/// Letter objects spelling today's word, assigned by zimumoxing in the word's letter order.
		/// </summary>
		public GameObject dazimu1;
		public GameObject dazimu2;
		public GameObject dazimu3;
		public GameObject dazimu4;



		/// <summary>
		/// Read back from the LetterNum key on each get, giving Letter1 when absent; Awake resets
		/// it to Letter1 each new day.
		/// </summary>
		public LetterNum mLetterNum
		{
			get
			{
				return (LetterNum)PlayerPrefs.GetInt("LetterNum", 0);
			}
			set
			{
				PlayerPrefs.SetInt("LetterNum", (int)value);
			}
		}
	
	/// <summary>
	/// 字母模型生成
	/// </summary>
	private void zimumoxing(){
	
		if(suiji==0){
			dazimu1=a;
			dazimu2=b;
			dazimu3=l;
			dazimu4=e;
		
		}
		else if(suiji==1){
			dazimu1=a;
			dazimu2=l;
			dazimu3=l;
			dazimu4=y;
		}
		else  if(suiji==2){
			dazimu1=b;
			dazimu2=a;
			dazimu3=b;
			dazimu4=y;
		}
		else if(suiji==3){
			dazimu1=b;
			dazimu2=a;
			dazimu3=n;
			dazimu4=d;
		}
		else  if(suiji==4){
			dazimu1=b;
			dazimu2=e;
			dazimu3=a;
			dazimu4=t;
		}
		else if(suiji==5){
			dazimu1=b;
			dazimu2=l;
			dazimu3=u;
			dazimu4=e;
		}
		else if(suiji==6){
			dazimu1=c;
			dazimu2=a;
			dazimu3=f;
			dazimu4=e;
		}
		else if(suiji==7){
			dazimu1=c;
			dazimu2=a;
			dazimu3=k;
			dazimu4=e;
		}
		else if(suiji==8){
			dazimu1=c;
			dazimu2=l;
			dazimu3=u;
			dazimu4=b;
		}
		else if(suiji==9){
			dazimu1=c;
			dazimu2=o;
			dazimu3=m;
			dazimu4=e;
		}
		else if(suiji==10){
			dazimu1=d;
			dazimu2=e;
			dazimu3=a;
			dazimu4=r;
		}
		else if(suiji==11){
			dazimu1=d;
			dazimu2=r;
			dazimu3=i;
			dazimu4=p;
		}
		else if(suiji==12){
			dazimu1=d;
			dazimu2=u;
			dazimu3=t;
			dazimu4=y;
		}
		else if(suiji==13){
			dazimu1=f;
			dazimu2=a;
			dazimu3=t;
			dazimu4=e;
		}
		else if(suiji==14){
			dazimu1=f;
			dazimu2=o;
			dazimu3=o;
			dazimu4=d;
		}
		else if(suiji==15){
			dazimu1=g;
			dazimu2=l;
			dazimu3=a;
			dazimu4=d;
		}
		else if(suiji==16){
			dazimu1=g;
			dazimu2=i;
			dazimu3=r;
			dazimu4=l;
		}
		else if(suiji==17){
			dazimu1=b;
			dazimu2=o;
			dazimu3=y;
			dazimu4=s;
		}
		else if(suiji==18){
			dazimu1=h;
			dazimu2=a;
			dazimu3=r;
			dazimu4=d;
		}
		else if(suiji==19){
			dazimu1=h;
			dazimu2=o;
			dazimu3=l;
			dazimu4=d;
		}
	}

	
	public TweenPosition gg;
	public TweenPosition zantingpanel;
	public TweenPosition jieshugpanel;
 	public AudioSource zimusound;

	
	
	
	
	void  Awake (){
		
		self=this;
	
		
        	if(!PlayerPrefs.HasKey("dailyfinish")){
				PlayerPrefs. SetInt("dailyfinish",0);	
			}
		
		
			// On a first run lastdata is 0, never a real day, so the day-change branch below
			// rerolls this word too.
			if(!PlayerPrefs. HasKey("lastzimu")){
				suiji=UnityEngine.Random.Range(0,20);
				lastzimu=zimuteam[suiji];
				PlayerPrefs.SetString("lastzimu",lastzimu);
				PlayerPrefs.SetInt("suiji",suiji);
			}
			else{
				lastzimu=PlayerPrefs.GetString("lastzimu");
			}
			
			if(!PlayerPrefs. HasKey("zimufinishid")){
				PlayerPrefs. SetInt("zimufinishid",0);					
			}
			else{
				zimufinishid=PlayerPrefs.GetInt("zimufinishid");
			}
			
			
			if(!PlayerPrefs. HasKey("lastdata")){
				PlayerPrefs. SetInt("lastdata",0);					
			}
			else{
				lastdata=PlayerPrefs.GetInt("lastdata");
			}
			
			
			if(!PlayerPrefs. HasKey("lastmonth")){
				PlayerPrefs. SetInt("lastmonth",0);					
			}
			else{
				lastmonth=PlayerPrefs.GetInt("lastmonth");
			}

		
			if(!PlayerPrefs. HasKey("havelastdata")){
				PlayerPrefs. SetInt("havelastdata",1);					
			}
			else{
				havelastdata=PlayerPrefs.GetInt("havelastdata");
			}
		
		
			
			
			
			nowdata=System.DateTime.Now.Day;
			nowmonth=System.DateTime.Now.Month;
			// New day: reroll the word and clear progress. Only prefs change here, so the streak
			// check below still compares against the previous visit's fields.
			if(nowdata!=lastdata ||nowmonth!=lastmonth)
			{
        		PlayerPrefs. SetInt("dailyfinish",0);	
				suiji=UnityEngine.Random.Range(0,20);
				lastzimu=zimuteam[suiji];
				PlayerPrefs.SetInt("suiji",suiji);
				PlayerPrefs.SetString("lastzimu",lastzimu);
				PlayerPrefs. SetInt("zimufinishid",0);
				PlayerPrefs.SetInt("lastdata",nowdata);
				PlayerPrefs. SetInt("lastmonth",nowmonth);
			    mLetterNum = LetterNum.Letter1;
			}
		
			// Yesterday in another month (after February's last day, or from December into January) counts as the day before.
			if(DateTime.Now.AddDays(-1).Day==lastdata && DateTime.Now.AddDays(-1).Month==lastmonth){lastdata=nowdata-1;lastmonth=nowmonth;}
			// Each ladder branch raises the streak by one when today is exactly one day after the
			// last visit. The -30 and -29 cases cover a month change after a 31st or 30th: last
			// 31, now 1 gives 1 - 31 = -30 with month difference 1. A streak of 4, or any gap,
			// falls to the final branch and restarts at 1; a repeat visit the same day changes
			// nothing.
			if(havelastdata==1 && nowdata-lastdata==1 && lastmonth==nowmonth)
			{
				havelastdata=2;
				PlayerPrefs. SetInt("havelastdata",2);	
			}
			else if(havelastdata==1 && nowdata-lastdata==-30 && nowmonth-lastmonth==1)
			{
				havelastdata=2;
				PlayerPrefs. SetInt("havelastdata",2);
			}
			else if(havelastdata==1 && nowdata-lastdata==-29 && nowmonth-lastmonth==1)
			{
				havelastdata=2;
				PlayerPrefs. SetInt("havelastdata",2);
			}
		
			else if(havelastdata==2 && nowdata-lastdata==1 && lastmonth==nowmonth)
			{
				havelastdata=3;
				PlayerPrefs. SetInt("havelastdata",3);	
			}
			else if(havelastdata==2 && nowdata-lastdata==-30 && nowmonth-lastmonth==1)
			{
				havelastdata=3;
				PlayerPrefs. SetInt("havelastdata",3);
			}
			else if(havelastdata==2 && nowdata-lastdata==-29 && nowmonth-lastmonth==1)
			{
				havelastdata=3;
				PlayerPrefs. SetInt("havelastdata",3);
			}
		
		
		
			else if(havelastdata==3 && nowdata-lastdata==1 && lastmonth==nowmonth)
			{
				havelastdata=4;
				PlayerPrefs. SetInt("havelastdata",4);	
			}
			else if(havelastdata==3 && nowdata-lastdata==-30 && nowmonth-lastmonth==1)
			{
				havelastdata=4;
				PlayerPrefs. SetInt("havelastdata",4);
			}
			else if(havelastdata==3 && nowdata-lastdata==-29 && nowmonth-lastmonth==1)
			{
				havelastdata=4;
				PlayerPrefs. SetInt("havelastdata",4);
			}
			else if(nowdata!=lastdata ||nowmonth!=lastmonth){
				havelastdata=1;
				PlayerPrefs. SetInt("havelastdata",1);
			}
			
		
			
		GetLeftTime();

		
				
	}
	
	
	// Use this for initialization
	void  Start (){
		// Read from prefs, so the index chosen in Awake drives the letter objects; a missing key
		// gives 0.
		suiji=PlayerPrefs.GetInt("suiji");
		zimumoxing();
	}
	
	// Update is called once per frame
	void  Update (){
		if (isTime && Time.time >= curTime)	{
			curTime = Time.time + 1f;
			// Prints hours, minutes and seconds unpadded: 5385 shows as 1:29:45, 3605 as 1:0:5.
			timelable.text="Collect letters\r\nTime:"+lefttime/3600+":"+lefttime%3600 /60+":"+lefttime%3600 %60;
			lefttime-=1;
		}
	}
		/// <summary>
		/// The seconds term uses 60 so the current second counts: at 22:30:15, 1*3600 + 29*60 + 45
		/// = 5385; at 00:00:00 it gives 86400. The result also goes into lefttime.
		/// </summary>
		public int GetLeftTime()
		{
				int hour = 23 - DateTime.Now.Hour;
				int minute = 59 - DateTime.Now.Minute;
				int second = 60 - DateTime.Now.Second;
				lefttime=hour*3600+minute*60+second;
				return lefttime;

		}
		/// <summary>
		/// Turns the countdown on or off; after enabling, the first tick comes one second later.
		/// </summary>
		public void SetTime(bool toggle)
		{
			isTime = toggle;
			curTime = Time.time + 1f;
	}
		
		
	/// <summary>
	/// If today is finished, shows the done button; otherwise writes the word's letters into
	/// zimu1..4 and recolors the first zimufinishid of them, e.g. 2 recolors zimu1 and zimu2.
	/// </summary>
	public		void ifwanchengdaily(){

		if(PlayerPrefs.GetInt("dailyfinish")==1){
		wanchenButton.SetActiveRecursively(true);
		notwanchenButton.SetActiveRecursively(false);
			}
		else{
			wanchenButton.SetActiveRecursively(false);
		lastzimu=PlayerPrefs.GetString("lastzimu");			
		zimu1.text=lastzimu.Substring(0,1);
		zimu2.text=lastzimu.Substring(1,1);
		zimu3.text=lastzimu.Substring(2,1);
		zimu4.text=lastzimu.Substring(3,1);
		
		zimufinishid=PlayerPrefs.GetInt("zimufinishid");
		if(zimufinishid==1){
			zimu1.color=new Color(255,255,255,255);
		}
		else if(zimufinishid==2){
			zimu1.color=new Color(255,255,255,255);
			zimu2.color=new Color(255,255,255,255);
		}
		else if(zimufinishid==3){
			zimu1.color=new Color(255,255,255,255);
			zimu2.color=new Color(255,255,255,255);
			zimu3.color=new Color(255,255,255,255);
		}
		else if(zimufinishid==4){
			zimu1.color=new Color(255,255,255,255);
			zimu2.color=new Color(255,255,255,255);
			zimu3.color=new Color(255,255,255,255);
			zimu4.color=new Color(255,255,255,255);
		}
			}
	}
	/// <summary>
	/// Same letter and progress display as ifwanchengdaily, but on the playzimu labels and without
	/// checking the finished flag.
	/// </summary>
	public void playwanchengdaily(){
		                	lastzimu=PlayerPrefs.GetString("lastzimu");			
				playzimu1.text=lastzimu.Substring(0,1);
				playzimu2.text=lastzimu.Substring(1,1);
				playzimu3.text=lastzimu.Substring(2,1);
				playzimu4.text=lastzimu.Substring(3,1);
		
				zimufinishid=PlayerPrefs.GetInt("zimufinishid");
			if(zimufinishid==1){
				playzimu1.color=new Color(255,255,255,255);
			}
			else if(zimufinishid==2){
				playzimu1.color=new Color(255,255,255,255);
				playzimu2.color=new Color(255,255,255,255);
			}
			else if(zimufinishid==3){
				playzimu1.color=new Color(255,255,255,255);
				playzimu2.color=new Color(255,255,255,255);
				playzimu3.color=new Color(255,255,255,255);
			}
			else if(zimufinishid==4){
				playzimu1.color=new Color(255,255,255,255);
				playzimu2.color=new Color(255,255,255,255);
				playzimu3.color=new Color(255,255,255,255);
				playzimu4.color=new Color(255,255,255,255);
			}
	}
	
	/// <summary>
	/// Waits 4.5 seconds, then plays the finish tween with false, opposite to the Play(true) in
	/// GetLetter.
	/// </summary>
	private System.Collections.IEnumerator 	StartFinsh() {
			yield return new WaitForSeconds(4.5f);		
		playfinishdailybutton.Play(false);
	}

	
	
	/// <summary>
	/// Lights daily labels from the streak: 2 recolors dailyzimu2, 3 adds dailyzimu3, 4 adds
	/// dailyzimu4; a streak of 1 changes none, and dailyzimu1 is never touched.
	/// </summary>
	public void dailyzimushow(){
	if(havelastdata==2){
			dailyzimu2.color=new Color(255,255,255,255);
	}
	else if(havelastdata==3){
			dailyzimu2.color=new Color(255,255,255,255);
			dailyzimu3.color=new Color(255,255,255,255);
	}
	else if(havelastdata==4){
			dailyzimu2.color=new Color(255,255,255,255);
			dailyzimu3.color=new Color(255,255,255,255);
			dailyzimu4.color=new Color(255,255,255,255);
	}
	}
	
 	
	/// <summary>
	/// Call once per collected letter: reads the stored count, adds one and recolors that many
	/// playzimu labels. A count past 4 matches no branch and is not saved, so the stored count
	/// stays at 4.
	/// </summary>
	public void GetLetter(string letterName){
	zimusound.Play();
	zimufinishid=PlayerPrefs.GetInt("zimufinishid");
	zimufinishid=zimufinishid+1;
		
			if(zimufinishid==1){
			playzimu1.color=new Color(255,255,255,255);
			PlayerPrefs.SetInt("zimufinishid",zimufinishid);
		}
		else if(zimufinishid==2){
			playzimu1.color=new Color(255,255,255,255);
			playzimu2.color=new Color(255,255,255,255);
			PlayerPrefs.SetInt("zimufinishid",zimufinishid);
		}
		else if(zimufinishid==3){
			playzimu1.color=new Color(255,255,255,255);
			playzimu2.color=new Color(255,255,255,255);
			playzimu3.color=new Color(255,255,255,255);
			PlayerPrefs.SetInt("zimufinishid",zimufinishid);
		}
		else if(zimufinishid==4){
			playzimu1.color=new Color(255,255,255,255);
			playzimu2.color=new Color(255,255,255,255);
			playzimu3.color=new Color(255,255,255,255);
			playzimu4.color=new Color(255,255,255,255);
			PlayerPrefs.SetInt("zimufinishid",zimufinishid);

			// The finished flag lets this run once per day: it swaps the daily tweens, calls
			// addDiamond with the streak (3 on the third day in a row) and schedules StartFinsh.
			if(PlayerPrefs.GetInt("dailyfinish")!=1){
				playfinishdailybutton.gameObject.SetActiveRecursively(true);
				playdailybutton.Play(false);
				playfinishdailybutton.Play(true);
				
				Debug.Log("&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&");
				PersistValues.addDiamond(havelastdata);
				StartCoroutine(StartFinsh());
				PlayerPrefs.SetInt("dailyfinish",1);
			}
			else{
				PlayerPrefs.SetInt("dailyfinish",1);
			}
		}
		}
	

	

		
}
