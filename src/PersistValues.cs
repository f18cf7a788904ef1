/*
 * Static store for all shop items, missions and currency, backed by PlayerPrefs. Awake reads the
 * first-run flag, builds every item and mission (the constructors skip writes once data exists,
 * except MoneyItem's), rewrites every Infos and Description, and on the first run sets the flag
 * and score multiplier. The statics stay null until Awake runs, so other scripts must not read
 * them earlier. Gold and diamond changes call updateMoneyDelegate so that listeners can refresh.
 */
using UnityEngine;

public class PersistValues : MonoBehaviour {
	/// <summary>
	/// 0 until the first run has stored is_data_init; the item and mission constructors read it
	/// during Awake.
	/// </summary>
	public static int isDataInit = 0;
	
	public static NormalItem item20001;
	public static NormalItem item20002;
	public static NormalItem item20004;
	public static NormalItem item20005;
	public static NormalItem item20009;
	
	public static LevelItem item20010;
	public static LevelItem item20011;
	public static LevelItem item20012;
	public static LevelItem item20013;
	
	public static LevelItem item20033;
	public static LevelItem item20034;
	public static LevelItem item20035;
	
	public static RoleItem item20014;
	public static RoleItem item20015;
	public static RoleItem item20016;
	public static RoleItem item20017;
	public static RoleItem item20018;
	
	public static RoleItem item20036;
	public static RoleItem item20037;
	public static RoleItem item20038;
	public static RoleItem item20039;
	
	public static MoneyItem item20020;
	public static MoneyItem item20021;
	public static MoneyItem item20022;
	public static MoneyItem item20024;
	public static MoneyItem item20025;
	public static MoneyItem item20026;
	
	public static MoneyItem item20069;
	public static MoneyItem item20073;
	
	public static MoneyItem item20031;
	public static MoneyItem item20032;
	
	//mission stat
	public static Mission mission10001;
	public static Mission mission10002;
	public static Mission mission10003;
	public static Mission mission10013;
	public static Mission mission10014;
	public static Mission mission10015;
	public static Mission mission10022;
	public static Mission mission10023;
	public static Mission mission10025;
	public static Mission mission10027;
	public static Mission mission10028;
	public static Mission mission10029;
	public static Mission mission10030;
	public static Mission mission10031;
	public static Mission mission10032;
	public static Mission mission10033;
	public static Mission mission10034;
	
	public delegate void UpdateMoneyDelegate();
	
	/// <summary>
	/// Called after each addGold and addDiamond once it is non-null; subscribers redraw balances
	/// from the getters.
	/// </summary>
	public static UpdateMoneyDelegate updateMoneyDelegate;
	
	void Awake(){
		// This must come before the constructors below, since each of them checks isDataInit.
		isDataInit = PlayerPrefs.GetInt("is_data_init",0);
		
		item20001 = new NormalItem("20001","更多生命",250,MoneyTypeEnum.gold,1);
		item20002 = new NormalItem("20002","双倍金币",1000,MoneyTypeEnum.gold,1);
		item20004 = new NormalItem("20004","无敌",500,MoneyTypeEnum.gold,1);
		item20005 = new NormalItem("20005","加速",800,MoneyTypeEnum.gold,1);
		item20009 = new NormalItem("20009","开宝箱",500, MoneyTypeEnum.gold,1);
		
		item20010 = new LevelItem("20010","双倍金币概率",0,LevelTypeEnum.normal);
		item20011 = new LevelItem("20011","吸铁石概率",0,LevelTypeEnum.normal);
		item20012 = new LevelItem("20012","无敌出现概率",0,LevelTypeEnum.normal);
		item20013 = new LevelItem("20013","加速出现概率",0,LevelTypeEnum.normal);
		
		item20033 = new LevelItem("20033","吸铁石持续时间",0,LevelTypeEnum.delay);
		item20034 = new LevelItem("20034","无敌持续时间",0,LevelTypeEnum.delay);
		item20035 = new LevelItem("20035","加速持续时间",0,LevelTypeEnum.delay);
		
		item20014 = new RoleItem("20014","文森",MoneyTypeEnum.gold,0,1);
		item20015 = new RoleItem("20015","忍者",MoneyTypeEnum.gold,10000,0);
		item20016 = new RoleItem("20016","怪物",MoneyTypeEnum.gold,25000,0);
		item20017 = new RoleItem("20017","凯文",MoneyTypeEnum.diamond,60,0);
		item20018 = new RoleItem("20018","艾娃",MoneyTypeEnum.gold,2000,0);
		
		// Both roles use a fragment currency with price 30; item20031 and item20032 below hold
		// those fragment counts, which BoxPanel compares with Price.
		item20036 = new RoleItem("20036","泰勒",MoneyTypeEnum.fragment_20031,30,0);
		item20037 = new RoleItem("20037","玛瑞",MoneyTypeEnum.fragment_20032,30,0);
		
		item20020 = new MoneyItem("20020",24000,4.99f);
		item20021 = new MoneyItem("20021",115000,19.99f);
		item20022 = new MoneyItem("20022",225000,29.99f);
		
		item20024 = new MoneyItem("20024",60,4.99f);
		item20025 = new MoneyItem("20025",310,19.99f);
		item20026 = new MoneyItem("20026",600,29.99f);
		
		item20069 = new MoneyItem("20069",4000,6);
		item20073 = new MoneyItem("20073",10,6);
	
		// Because MoneyItem always writes, these two counts are set to 0 on every Awake.
		item20031 = new MoneyItem("20031",0,0);
		item20032 = new MoneyItem("20032",0,0);
		
		// Infos and Description writes are not guarded by isDataInit, so they are rewritten on
		// every start.
		item20001.Infos = "死后立刻复活";
		item20002.Infos = "获得金币数量x2";
		item20004.Infos = "无敌时间10s";
		item20005.Infos = "无敌加速时间10s";
		item20009.Infos = "打开宝箱获得惊喜";
		
		item20010.Infos = "提高双金币出现概率";
		item20011.Infos = "提高吸铁石出现概率";
		item20012.Infos = "提高无敌出现概率";
		item20013.Infos = "提高无敌加速出现概率";
		
		item20033.Infos = "吸铁石时间延长";
		item20034.Infos = "无敌时间延长";
		item20035.Infos = "无敌加速时间延长";
		
		item20020.Description = "Pile of coins";
		item20021.Description = "Bag of coins";
		item20022.Description = "Chest of coins";
		
		item20069.Description = "金币";
		item20073.Description = "宝石";
		
		item20024.Description = "Pile of gems";
		item20025.Description = "Bag of gems";
		item20026.Description = "Chest of gems";
		
		
		mission10001 = new Mission("10001","不错的竞速者","跑米数超过 260",-1);
		mission10002 = new Mission("10002","竞速冠军","跑米数超过 1000",-1);
		mission10003 = new Mission("10003","了不起的起跑者","跑米数超过 10000",-1);
		
		mission10013 = new Mission("10013","富有","收集金币 200",-1);
		mission10014 = new Mission("10014","收集者","收集金币 1000",-1);
		mission10015 = new Mission("10015","探险家","收集金币 10000",-1);
		
		mission10022 = new Mission("10022","冒险者","分数达到 10, 000",-1);
		mission10023 = new Mission("10023","运动者","分数达到 100, 000 ",-1);
		mission10025 = new Mission("10025","上帝","分数达到 10, 000, 000 ",-1);
		
		mission10027 = new Mission("10027","菜鸟","升级一个技能到1",1);
		mission10028 = new Mission("10028","中等级","升级一个技能到5",5);
		mission10029 = new Mission("10029","全明星","升级所有技能到5",4);
		
		mission10030 = new Mission("10030","教父","解锁一个角色",1);
		mission10031 = new Mission("10031","僵尸","解锁三个角色",3);
		mission10032 = new Mission("10032","驾驭世界","解锁六个角色",6);
		
		mission10033 = new Mission("10033","天使","用复活道具",-1);
		mission10034 = new Mission("10034","很好","用加速道具",-1);
		
		
		
		
		//first init game
		if(isDataInit == 0){
			PlayerPrefs.SetInt("is_data_init",1);
			ScoreMultiplier = 1;
		}
		// This runs after the guard on every start, so these two roles read as locked; BoxPanel
		// then keeps their draw slots open.
		item20036.Unlocked = 0;
		item20037.Unlocked = 0;
	}
	
	/// <summary>
	/// Reads, adds and writes back; a negative num spends, and the sum is not clamped.
	/// </summary>
	public static void addGold(int num){
		PlayerPrefs.SetInt("item_gold",getGold()+num);
		if(updateMoneyDelegate != null){
			updateMoneyDelegate();
		}
	}
	
	public static void addDiamond(int num){
		Debug.Log("addDiamond:"+num);
		// The key must match getDiamond's "itemdiamond", which differs in form from the gold key
		// "item_gold".
		PlayerPrefs.SetInt("itemdiamond",getDiamond()+num);	
		if(updateMoneyDelegate != null){
			updateMoneyDelegate();
		}
	}
	
	public static int getGold(){
		return PlayerPrefs.GetInt("item_gold",0);
	}
	
	public static int getDiamond(){		
		// Logs the balance on every call, including every label refresh.
		Debug.Log("getDiamond:"+PlayerPrefs.GetInt("itemdiamond"));
		return PlayerPrefs.GetInt("itemdiamond",0);
	}
	
	public static int CurrentCharacter{
		get{return PlayerPrefs.GetInt("current_character",0);}
		set{PlayerPrefs.SetInt("current_character",value);}
	}
	
	public static int TeachComplete{
		get{return PlayerPrefs.GetInt("teach_complete",0);}
		set{PlayerPrefs.SetInt("teach_complete",value);}
	}
	
	public static int HasActiveGame{
		get{return PlayerPrefs.GetInt("hasactivegame",0);}
		set{PlayerPrefs.SetInt("hasactivegame",value);}
	}
	
	public static int HasDeadCount{
		get{return PlayerPrefs.GetInt("hasdeadcount",0);}
		set{PlayerPrefs.SetInt("hasdeadcount",value);}
	}
	
	/// <summary>
	/// Proxies item20001's owned count, so the life count and that item's Count are one value.
	/// </summary>
	public static int LifeNum{
		get{return item20001.Count;}
		set{item20001.Count = value;}
	}
	
	public static int DeadCount{
		get{return PlayerPrefs.GetInt("DeadCount",0);}
		set{PlayerPrefs.SetInt("DeadCount",value);}
	}
	
	public static int ScoreMultiplier{
		// Defaults to 1; Mission.Complete adds one for each write of 1.
		get{return PlayerPrefs.GetInt("score_multiplier",1);}
		set{PlayerPrefs.SetInt("score_multiplier",value);}
	}
	
	/// <summary>
	/// Compares only DayOfYear, so day 45 of a later year also counts as already submitted.
	/// </summary>
	public static bool isRunDataSubmitToday(){
		if(PlayerPrefs.HasKey("submit_run_data_day")){
			int today = System.DateTime.Now.DayOfYear;
		    int lastday = PlayerPrefs.GetInt("submit_run_data_day");
			if(today == lastday){
				return true;
			}
		}
		return false;
	}
	
	public static void SetRunDataSubmitToday(){
		int today = System.DateTime.Now.DayOfYear;
		PlayerPrefs.SetInt("submit_run_data_day", today);
	}
	
	public static bool isUserDataSubmit(){
		// Only the presence of the key is checked; the stored value is ignored.
		if(PlayerPrefs.HasKey("submit_user_data")){
			return true;
		}
		return false;
	}
	
	public static void SetUserDataSubmit(){
		PlayerPrefs.SetInt("submit_user_data", 1);
	}
	
	public static int RemoveCardPrice{
		get{return 200;}
	}
	
	public static int ContinuePrice{
		get{return 5;}
	}
	
	/// <summary>
	/// "#,0" groups thousands with the current culture's separator, so 24000 becomes "24,000" under
	/// a comma culture.
	/// </summary>
	public static string MountFormat(int _mount){
		return string.Format("{0:#,0}",_mount);
	}
	
	/// <summary>
	/// General format prints the shortest form: 4.99f becomes "4.99" and 6 becomes "6".
	/// </summary>
	public static string PriceFormat(float _price){
		return string.Format("{0:G}",_price);
	}
}
