/*
 * Drives the game's whole loop of main menu, run, death, revive or fail, and back to the menu, and
 * exposes itself to other scripts through the static self set in Awake. Menu, pause and fail
 * screens are shown and hidden by playing groups of UIButtonTween forward or backward, and an id
 * per panel records which way it was last played. A run starts through the StartRun coroutine
 * after InitGame has reset the player, audio and camera. Per-run coins, score and distance, the
 * timed skill flags and the revive and ad timers live in fields that Update and the coroutines
 * share. Payments go out to the native Android activity through JNI, and their outcome returns as
 * a string code to OnBillingResult, which resumes the matching flow.
 */
using UnityEngine;
using System;
using System.Collections;

public class buttoncontrol : MonoBehaviour {
    /// <summary>
    /// Base number written to ShowLetterModelCount in StartRun, before the run-count and distance
    /// bonuses are added: at most 11 + 12 + 9 = 32 with the default.
    /// </summary>
    public int showLetterMinNum = 11;
    /// <summary>
    /// Base number written to ShowBoxModelCount in StartRun: at most 17 + 10 + 3 = 30 with the
    /// default.
    /// </summary>
    public int showBoxMinNum = 17;

    /// <summary>
    /// Assigned in Awake; callers such as OnBillingResult and other scripts reach the controller
    /// through it.
    /// </summary>
    public static buttoncontrol self = null;

    private float revivePanelTime = 1f;

    public GameObject bankbutton;

    public GameObject loadinggameobject;

    public UIButtonTween title_anchorTween;
    public UIButtonTween shopTween;
    public UIButtonTween playTween;
    public UIButtonTween staicTween;
    public UIButtonTween moregameTween;
    public UIButtonTween missionTween;
    public UIButtonTween gamecenterTween;
    public UIButtonTween dailyTween;

    public UIButtonTween beginbackgroundTween;

    /// <summary>
    /// PausePanelFalse and PausePanelTrue play PasueBack1Tween in the opposite direction to the
    /// other five pause tweens.
    /// </summary>
    public UIButtonTween PasueBack1Tween;
    public UIButtonTween PasueBack2Tween;
    public UIButtonTween PasueMainween;
    public UIButtonTween PasueNewTween;
    public UIButtonTween PasueResumeTween;
    public UIButtonTween wenziTween;

    /// <summary>
    /// Raised by PasueTimeDone and cleared on the next Update.
    /// </summary>
    private bool ifPasueTimeDone = false;

    public UIButtonTween FailBack1Tween;
    public UIButtonTween FailBack2Tween;
    public UIButtonTween FailMainween;
    public UIButtonTween FailstoreTween;
    public UIButtonTween FailRunagainTween;
    public UIButtonTween FailwenziTween;

    public UIButtonTween tittleTween;

    public UIButtonTween revivePanelTween;
    /// <summary>
    /// While true, the next Update plays the card-shuffle sound, starts Clock and clears the flag;
    /// Clock raises it again after 1 s, so the sound repeats about once a second.
    /// </summary>
    private bool revivePanelif = false;
    /// <summary>
    /// Gates Clock: while this is true, Clock re-raises revivePanelif, and clearing it
    /// (DownRevivePanel, Chahao) ends the repeating sound.
    /// </summary>
    private bool revivePanelif2 = false;

    public UIButtonTween homeTween;

    public UIButtonTween reviveBackGroundTween;

    public UIButtonTween playdailyTween;

    public string url = "http://game-server.example/primidrun.php";

     public GameObject mainPanel;
     /// <summary>
     /// 1 after MianPanelFlase and 0 after ShowMainMenu; MainPanelDisable deactivates mainPanel
     /// only when it is 1.
     /// </summary>
     private int mainPanelid;
     public GameObject failPanel;
     /// <summary>
     /// 1 after FailPanelTrue and 0 after FailPanelFalse; FailPanelDisable deactivates failPanel
     /// only when it is 0.
     /// </summary>
     private int failPanelid;
     public GameObject pausePanel;
     /// <summary>
     /// 0 after PausePanelFalse and 1 after PausePanelTrue; PausePanelDisable deactivates
     /// pausePanel only when it is 1.
     /// </summary>
     private int pausePanelid;
     public GameObject runPanel;
     public GameObject runPanelDaily;

     public GameObject storePanel;

     public GameObject missionPanel;

     public GameObject statPanel;

     public GameObject revivePanel;

     public GameObject teachPanel;

     public GameObject boxPanel;

     public GameObject bankPanel;

     public GameObject freePanel;

    public GameObject dailyPanel;
    public GameObject dailyfinishPanel;

     public GameObject normalRunRoad;

     public Transform cameraInitTrans;
     private GameObject mycamera;
     private player characterScript;

     public GameObject myplayer;

     private smoothfollow smoothfollowScript;

     private SplineController SplineControllerScript;

     /// <summary>
     /// Captured once in Awake from playerBeginTranform; InitGame, StartRun and resetNewPlayer put
     /// the player back here.
     /// </summary>
     private Vector3 playerBeginPosition;
     public Transform playerBeginTranform;

     /// <summary>
     /// Set to zero by resetScore and raised by one each time the revive panel is shown.
     /// </summary>
     private int reviveCount;

     /// <summary>
     /// Either 1 or 2, chosen in resetScore; ExecuteAddCoin multiplies every pickup by it.
     /// </summary>
     private int coinMultiplier;

     private int scoreMultiplier;

     /// <summary>
     /// Each of these four is 15 plus a level factor, computed in resetProbability and read through
     /// the public properties further down.
     /// </summary>
     private float coinProbability;

     private float magnetProbability;

     private float invincibleProbability;

     private float accelerationProbability;

     /// <summary>
     /// Base durations in seconds; MagnetLastTime, InvincibleLastTime and AccelerationLastTime add
     /// the matching item DelayValue to them.
     /// </summary>
     private float magnetLastTime = 11f;
     private float invincibleLastTime = 10f;
     private float accelerationLastTime = 11f;

     private int meterNum;

     private int curDistance;

     private int curScore;

     private int curCoin;

     /// <summary>
     /// The skill flags are static, so every instance of the class sees the same values; Update
     /// clears flags 2 to 4 once their deadlines pass.
     /// </summary>
     private static bool ifskill1 = false;

     private static bool ifskill2 = false;

     private static bool ifskill3 = false;

     private static bool ifskill4 = false;

     /// <summary>
     /// Each holds a Time.time deadline written by the matching setSkill method and compared
     /// against Time.time in Update.
     /// </summary>
     private float skill1time1;
     private float skill1time2;
     private float skill1time3;
     private float skill1time4;

     public int speed = 6;

     private bool firstPlay = true;

     private bool bGetTreasureBox = false;

     public GameObject startSpot;

     public GameObject npc;

     npc npcScript;

    public bool showBridge;

    public GameObject  allteach;

    public GameObject wu1;
    public GameObject wu2;
    public GameObject wu3;

    /// <summary>
    /// TapPause acts only while this is true; BeginControl and EnablePause set it, while the bridge
    /// skills, a life revive, Revive and ShowFailPanel clear it.
    /// </summary>
    private bool canPause;

    private bool ifad = true;

    public date mydate;

    private int shareId;

    private string uuid;
    private string device_type;
    private string operatingSystemID;

    /// <summary>
    /// Countdown in seconds that Update lowers by Time.deltaTime while ifadmob is true; a run start
    /// sets it to 10 and ShowFreePanel to 20.
    /// </summary>
    private float admobTime = 20f;
    /// <summary>
    /// Cleared by Update on the first frame that admobTime has reached zero or below, which stops
    /// the countdown.
    /// </summary>
    private bool ifadmob = true;

    private int admobnum;
    private int chastboostnum;

    private bool iftoday = true;

    public web myweb;
    
    public RunStat runStart;

    public AudioSource roarSource;
    public AudioSource skill2Source;
    public AudioSource skill3Source;
    public AudioSource skill4Source;
    public AudioSource lifesSource;

    public Transform leftTop;

    public AudioSource shuffleCardSource;

    public mytime mytimemethod;

    /// <summary>
    /// deadnum rises by one each time ShowFailPanel runs; lemengid is moved from 0 to 1 on the
    /// first run start.
    /// </summary>
    private int deadnum;
    private int lemengid;

    public string result = string.Empty;

    public GameObject pannelgameobject;

    /// <summary>
    /// Caches the camera's smoothfollow and SplineController and the npc script, so a GameObject
    /// tagged MainCamera with both components and an npc with its component must exist. Awake runs
    /// before any Start, so self is available to the other scripts' Start methods. Frame rate is
    /// capped at 60.
    /// </summary>
    void Awake()
    {
        self = this;
        mycamera = GameObject.FindGameObjectWithTag("MainCamera");
        smoothfollowScript = mycamera.GetComponent<smoothfollow>();
        npcScript = npc.GetComponent<npc>();
        playerBeginPosition = playerBeginTranform.position;
        SplineControllerScript = mycamera.GetComponent<SplineController>();
        Application.targetFrameRate = 60;
    }

    /// <summary>
    /// Hands the current Unity activity to the native Init method, resets the scene with InitGame,
    /// opens the analytics session under an anonymous account keyed by device id, and then asks the
    /// native side for a unique id, passing this GameObject's name.
    /// </summary>
    void Start () {
        jc1 = new AndroidJavaClass("com.tom.pkgame.MainActivity");
        jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
     	jo =  jc.GetStatic<AndroidJavaObject>("currentActivity");
		jc1.CallStatic("Init", jo);
        InitGame();

        TalkingDataGA.OnStart("YOUR_TALKINGDATA_APP_ID", "your_channel_id");

        TDGAAccount acct = TDGAAccount.SetAccount(TalkingDataGA.GetDeviceId());
        acct.SetAccountType(AccountType.ANONYMOUS);

        InitAndGenerate("Control");
    }

    /// <summary>
    /// Calls the native GenerateUniqueID with the current activity and objName; GetGUID is the
    /// public string-taking entry that stores such an id.
    /// </summary>
    public void InitAndGenerate(string objName){
        jc2 = new AndroidJavaClass("com.example.generateguid.MainActivity");
		jc3 = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
     	jo1 =  jc3.GetStatic<AndroidJavaObject>("currentActivity");
		jc2.CallStatic("GenerateUniqueID", jo1,objName);
    }

    /// <summary>
    /// Saves the id under the key uuid, which PayByTom puts in front of every order id; until it is
    /// saved, GetString returns an empty string and the order id is the timestamp alone.
    /// </summary>
    public void GetGUID(string id){
        Debug.Log("Return the unique id here:"+id);
        PlayerPrefs.SetString("uuid",id);
    }

    /// <summary>
    /// Static JNI handles shared by all instances; PayByTom creates jc, jc1 and jo again before
    /// each payment.
    /// </summary>
    private static AndroidJavaClass jc2;
    private static AndroidJavaClass jc3;
	private static AndroidJavaObject jo;
    private static AndroidJavaObject jo1;

    private static AndroidJavaClass jc;
    private static AndroidJavaClass jc1;

    /// <summary>
    /// Puts the scene back into menu state: switches from the run music to the menu music, stops
    /// the run, sets the camera to wander and shows the start spot. It shows the teaching panel in
    /// place of the normal road only while TeachComplete is 0. It then resets the magnet, the
    /// character and the pickup probabilities and returns the player to its start pose. Start,
    /// NewGame, runAgain, ShowStore, ShowMainMenu and billing code 10 all call it.
    /// </summary>
    public void InitGame() {
        if (player.self.backgroundAudio.isPlaying)
        {
            player.self.backgroundAudio.Stop();
        }

        if (!player.self.menuAudio.isPlaying)
        {
            player.self.menuAudio.Play();
        }

        player.isStart = false;
        smoothfollow.self.SetWander(true);
        meterNum = 250;
        startSpot.SetActiveRecursively(true);
        if (PersistValues.TeachComplete == 0)
        {
           normalRunRoad.SetActiveRecursively(false);
           teachPanel.active = true;
        }
        else {
            allteach.SetActiveRecursively(false);
        }
        player.magnet = false;
        HideStart.self.StopHide();
        resetNewPlayer();
        resetProbability();
        myplayer.transform.position = playerBeginPosition;
        myplayer.transform.rotation = Quaternion.identity;
    }

    /// <summary>
    /// True from PayByTom until OnBillingResult finishes; DownRevivePanel checks it so the 5 s
    /// revive timeout does not close the panel while a payment is still open.
    /// </summary>
    public bool isPaying = false;
    /// <summary>
    /// TapBegin sets this to 60 before showing the activation pay panel, and ActiveGameYes passes
    /// it on to PayByTom.
    /// </summary>
    public static int dialogId = 0;
    public static string orderId = "";
    public GameObject activeGamePayPanel;

    public void ActiveGameYes(){
        activeGamePayPanel.SetActiveRecursively(false);
        PayByTom(dialogId);
    }

    public void ActiveGameNo(){
        activeGamePayPanel.SetActiveRecursively(false);
        ShowMainMenu();
    }

    /// <summary>
    /// Builds the order id from the stored uuid and the local time. Format "s" gives
    /// yyyy-MM-ddTHH:mm:ss, and removing the dashes and colons leaves yyyyMMddTHHmmss. The money
    /// code selects the item name, number and amount reported with the charge request. A code
    /// outside 60 to 64 leaves an empty name and zero counts. The native TomPay then receives the
    /// same code.
    /// </summary>
    public void PayByTom(int money) {
        DateTime currentTime = DateTime.Now;
        string timeString = currentTime.ToString("s").Replace("-", string.Empty).Replace(":", string.Empty);
        orderId = PlayerPrefs.GetString("uuid")+timeString;
        Debug.Log("orderId:"+orderId);
        string itemName=string.Empty;
        int itemNumber=0;
        int itemCurrencyAmount=0;

        if(money==60 || money ==61){
            itemName = "激活游戏";
            itemNumber = 4;
            itemCurrencyAmount = 0;
        }else if(money == 62){
            itemName = "购买金币";
            itemNumber = 4;
            itemCurrencyAmount = 1000;
        }else if(money == 63){
            itemName = "购买钻石";
            itemNumber = 4;
            itemCurrencyAmount = 10;
        }else if(money == 64){
            itemName = "购买复活";
            itemNumber = 2;
            itemCurrencyAmount = 0;
        }

        // Logs the charge request under orderId so that OnChargeSuccess in OnBillingResult can
        // close it with the same id.
        TDGAVirtualCurrency.OnChargeRequest(orderId, itemName, itemNumber, "CNY", itemCurrencyAmount, "TomPay"); 
        isPaying = true;
        jc1 = new AndroidJavaClass("com.tom.pkgame.MainActivity");
        jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jc1.CallStatic("TomPay", jo, money);
    }

    /// <summary>
    /// Receives the payment outcome as a string code. Code 0 activates the game and starts a run
    /// with the same steps as TapBegin. Code 1 activates the game and restarts from the fail
    /// screen. Codes 2 and 3 credit gold or diamonds from the item counts. Code 4 charges
    /// ContinuePrice in diamonds and revives. Code 10 returns to the menu, and code 14 closes the
    /// revive panel through Chahao. Codes 11 to 13 change nothing. isPaying is cleared after every
    /// code.
    /// </summary>
    void OnBillingResult(string result) {
        Debug.Log("BillingResult=" + result);
        if (result.Equals("10"))
        {
            ShowMainMenu();
            InitGame();
        }
        else if (result.Equals("11"))
        {
        }
        else if (result.Equals("12"))
        {
        }
        else if (result.Equals("13"))
        {
        }
        else if (result.Equals("14"))
        {
            buttoncontrol.self.Chahao();
        }
        else if (result.Equals("0"))
        {
            TDGAVirtualCurrency.OnChargeSuccess(orderId);
            PersistValues.HasActiveGame = 1;
            mytimemethod.playwanchengdaily();
            MianPanelFlase();
            if (lemengid == 0)
            {
                lemengid = 1;
            }
            admobTime = 10.0f;
            ifadmob = true;
            runPanel.active = true;
            if (buttoncontrol.self.iffinshDaily() == 0)
            {
                runPanelDaily.SetActiveRecursively(true);
            }
            StartCoroutine(StartRun());
        }
        else if (result.Equals("1"))
        {
            TDGAVirtualCurrency.OnChargeSuccess(orderId);
            PersistValues.HasActiveGame = 1;
            buttoncontrol.self.runAgain();
            buttoncontrol.self.InitGame();

        }
        else if (result.Equals("2"))
        {
            TDGAVirtualCurrency.OnChargeSuccess(orderId);

            PersistValues.addGold(PersistValues.item20069.Count);
        }
        else if (result.Equals("3"))
        {
            TDGAVirtualCurrency.OnChargeSuccess(orderId);
            PersistValues.addDiamond(PersistValues.item20073.Count);
        }
        else if (result.Equals("4"))
        {
            TDGAVirtualCurrency.OnChargeSuccess(orderId);
            // Passes a negative amount to addDiamond, so ContinuePrice is taken from the balance.
            // The revive-panel coroutines are then stopped before the panel is closed and the
            // player revived.
            PersistValues.addDiamond(-PersistValues.ContinuePrice);
            buttoncontrol.self.StopDownRevivePanel();
            buttoncontrol.self.CardPanel();
            buttoncontrol.self.Revive();
        }
        
        isPaying = false;
    }

    /// <summary>
    /// Gives a run its start-up sequence. After 0.1 s it swaps to the run music, marks the run as
    /// started and writes the letter and box spawn counts. It then starts road generation and, one
    /// frame later, resets the camera, player, npc and score. The roar plays after another 0.5 s.
    /// </summary>
    IEnumerator StartRun() 
    {
        yield return new WaitForSeconds(0.1f);
        if (player.self.menuAudio.isPlaying)
        {
            player.self.menuAudio.Stop();
        }

        if (!player.self.backgroundAudio.isPlaying)
        {
            player.self.backgroundAudio.Play();
        }
       
        smoothfollow.self.SetWander(false);
        player.isStart = true;
        player.self.ResetStay();
        RunStat.self.Reset();
        // Uses the previous run's distance, because resetScore only runs further down. Example:
        // RunTimes 20 gives 20/4 = 5 and CurDistance 6000 gives 6000/2500 = 2, so 11 + 5 + 2 = 18
        // letters.
        int tempTimes=UnityEngine.PlayerPrefs.GetInt("RunTimes")/4>=12?12:UnityEngine.PlayerPrefs.GetInt("RunTimes")/4;
        int tempMeter=self.CurDistance/2500>=9?9:self.CurDistance/2500;
        #region 飞行字母
        PlayerPrefs.SetInt("ShowLetterModelCount", this.showLetterMinNum + tempTimes + tempMeter);
        // The box count uses different caps. With the same example, 20/3 = 6 and min(2, 3) = 2, so
        // 17 + 6 + 2 = 25.
        tempTimes = UnityEngine.PlayerPrefs.GetInt("RunTimes") / 3 >= 10 ? 10 : UnityEngine.PlayerPrefs.GetInt("RunTimes") / 3;
        tempMeter = self.CurDistance / 2500 >= 3 ? 3 : self.CurDistance / 2500;
        #endregion

        #region 宝箱
        PlayerPrefs.SetInt("ShowBoxModelCount", this.showBoxMinNum + tempTimes + tempMeter);     //宝箱问题
        #endregion

        // The run counter goes up only after both counts are written, so the current run is not
        // yet counted in them.
        PlayerPrefs.SetInt("RunTimes", UnityEngine.PlayerPrefs.GetInt("RunTimes") + 1);    //跑一次次数增加
        MapManager.self.StartInitRoads();
        bGetTreasureBox = false;

        //playerrun
        yield return 2;

       // Runs one frame after StartInitRoads, because the yield just before waits a single frame
       // whatever integer it returns.
       smoothfollowScript.setifdead();

        smoothfollowScript.setTarget(player.self.lookPoint);
        characterScript.setAlive();
        smoothfollowScript.notsetlook();
        npcScript.ResetValue();
        SplineControllerScript.Play();
        //update to be current cha spawn position
        myplayer.transform.position = playerBeginPosition;
        myplayer.transform.rotation = Quaternion.identity;
        mycamera.transform.position = cameraInitTrans.position;
        // Sets the score to zero only after the spawn counts above have read last run's
        // CurDistance.
        resetScore();
        DisableBridge();

        yield return new WaitForSeconds(0.5f);
        roarSource.Play();

        // Plays the daily tween unless the daily task is stored as finished (dailyfinish equal to
        // 1).
        if (PlayerPrefs.GetInt("dailyfinish") != 1) {
            playdailyTween.Play(true);
        }
        

    }


    /// <summary>
    /// Each frame, it restarts the revive-panel sound loop, runs the ad countdown and ends any
    /// timed skill whose deadline has passed.
    /// </summary>
    void Update()
    {

        if (revivePanelif)
        {
            shuffleCardSource.Play();
            StartCoroutine("Clock");
            revivePanelif = false;
        }
        if (ifPasueTimeDone)
        {
            ifPasueTimeDone = false;
        }

        if (ifadmob && admobTime > 0)
        {
            admobTime = admobTime - Time.deltaTime;
        }
        else if (ifadmob && admobTime <= 0)
        {
            ifadmob = false;
        }

        // Example: setSkill2 at Time.time 100 with no item bonus sets the deadline to 111, and the
        // first frame at or after 111 turns the magnet and its sound off.
        if (ifskill2 && skill1time2 <= Time.time)
        {
            ifskill2 = false;
            player.magnet = false;
            skill2Source.Stop();
        }

        if (ifskill3 && skill1time3 <= Time.time)
        {
            ifskill3 = false;
            ObjectPool.self.bridgeDelegate(false);
            showBridge = false;
            skill3Source.Stop();
        }
        if (ifskill4 && skill1time4 <= Time.time)
        {
            ifskill4 = false;
            ObjectPool.self.bridgeDelegate(false);
            showBridge = false;
            skill4Source.Stop();
        }
    }



    void FailPanelTrue()
    {
        FailBack1Tween.Play(true);
        FailBack2Tween.Play(true);
        FailMainween.Play(true);
        FailstoreTween.Play(true);
        FailRunagainTween.Play(true);
        FailwenziTween.Play(true);
        failPanelid = 1;
    }
    void FailPanelFalse()
    {
        FailBack1Tween.Play(false);
        FailBack2Tween.Play(false);
        FailMainween.Play(false);
        FailstoreTween.Play(false);
        FailRunagainTween.Play(false);
        FailwenziTween.Play(false);
        failPanelid = 0;
    }

    /// <summary>
    /// Called by TapPause as the pause screen opens; it sets pausePanelid to 0, so
    /// PausePanelDisable leaves the panel active.
    /// </summary>
    void PausePanelFalse()
    {
        PasueBack1Tween.Play(false);
        PasueBack2Tween.Play(true);
        PasueMainween.Play(true);
        PasueNewTween.Play(true);
        PasueResumeTween.Play(true);
        wenziTween.Play(true);

        pausePanelid = 0;

    }
    /// <summary>
    /// Plays the pause tweens the other way and sets pausePanelid to 1; ResumeGame, NewGame and
    /// ShowMainMenu call it.
    /// </summary>
    void PausePanelTrue()
    {
        PasueBack1Tween.Play(true);
        PasueBack2Tween.Play(false);
        PasueMainween.Play(false);
        PasueNewTween.Play(false);
        PasueResumeTween.Play(false);
        wenziTween.Play(false);
        pausePanelid = 1;
    }

    /// <summary>
    /// Activates the daily panel and has mytimemethod check completion, start its timer and show
    /// the daily text.
    /// </summary>
    void ShowDailyPanel() {
        dailyPanel.SetActiveRecursively(true);
        mytimemethod.ifwanchengdaily();
        mytimemethod.SetTime(true);
        mytimemethod.dailyzimushow();
    }

    void HideDailyPanel() {
        dailyPanel.SetActiveRecursively(false);
        mytimemethod.SetTime(false);
    }

    /// <summary>
    /// Plays the main-menu tweens forward, which is the direction ShowMainMenu reverses. It also
    /// hides the loading object and sets mainPanelid to 1 so that MainPanelDisable may deactivate
    /// the panel.
    /// </summary>
    void MianPanelFlase()
    {
        title_anchorTween.Play(true);
        shopTween.Play(true);
        playTween.Play(true);
        staicTween.Play(true);
        moregameTween.Play(true);
        missionTween.Play(true);
        gamecenterTween.Play(true);
        beginbackgroundTween.Play(true);
        dailyTween.Play(true);
        loadinggameobject.active = false;
        mainPanelid = 1;
    }

    /// <summary>
    /// Counts the death toward HasDeadCount while the game is not activated. It then plays the
    /// revive tweens backward and starts HideRevivePanel, which deactivates the panel 0.6 s later,
    /// after the tweens have had time to run.
    /// </summary>
    public void CardPanel()
    {
        if (PersistValues.HasActiveGame == 0)
        {
            PersistValues.HasDeadCount++;
        }

        revivePanelTween.Play(false);

        tittleTween.Play(false);

        reviveBackGroundTween.Play(false);
        StartCoroutine("HideRevivePanel");
    }

    IEnumerator HideRevivePanel() {
        yield return new WaitForSeconds(0.6f);
        revivePanel.SetActiveRecursively(false);
    }



    /// <summary>
    /// The revive offer lasts 5 s. If no payment is open by then, the sound loop stops, the panel
    /// closes, deadReset tallies the run and opens the fail screen, and the menu music comes back.
    /// If a payment is open, nothing happens here and the billing code decides what follows.
    /// </summary>
    IEnumerator DownRevivePanel()
    {

        yield return new WaitForSeconds(5f);
        if (!isPaying)
        {
            revivePanelTween.Play(false);
            tittleTween.Play(false);
            revivePanelif = false;
            revivePanelif2 = false;
            CardPanel();
            Debug.Log("DownRevivePanel");
            deadReset();
            if (player.self.backgroundAudio.isPlaying)
            {
                player.self.backgroundAudio.Stop();
            }

            if (!player.self.menuAudio.isPlaying)
            {
                player.self.menuAudio.Play();
            }
        }
    }

    /// <summary>
    /// Waits 1 s and re-raises revivePanelif, but only while revivePanelif2 is still true; Update
    /// starts it by name.
    /// </summary>
    IEnumerator Clock()
    {
        if (revivePanelif2)
        {
            yield return new WaitForSeconds(1f);
            revivePanelif = true;
        }
    }
    /// <summary>
    /// StopAllCoroutines stops every coroutine on this component, not only DownRevivePanel: Clock,
    /// HideRevivePanel, StartRun and pending ExecuteAddCoin calls stop too.
    /// </summary>
    public void StopDownRevivePanel() { 
        StopAllCoroutines();
    }


    public void MainPanelDisable()
    {
        if (mainPanelid == 1)
        {
            mainPanel.SetActiveRecursively(false);
        }
        else
        {
            // do nothing
        }
    }

    public void FailPanelDisable()
    {
        if (failPanelid == 0)
        {
            failPanel.SetActiveRecursively(false);
        }
        else
        {
            // do nothing
        }
    }

    public void PausePanelDisable()
    {
        if (pausePanelid == 1)
        {
            pausePanel.SetActiveRecursively(false);
        }
        else
        {

        }
    }

    /// <summary>
    /// A run may start if the game is activated, or if it is not and DeadCount is below 3. For
    /// example, DeadCount 2 starts the run, while 3 shows the activation pay panel with dialogId
    /// 60. ShowFailPanel raises DeadCount once per finished run.
    /// </summary>
    public void TapBegin()   //开始之前判断
    {
        if (PersistValues.HasActiveGame == 1 || (PersistValues.HasActiveGame == 0 && PersistValues.DeadCount < 3))
        {
            mytimemethod.playwanchengdaily();
            MianPanelFlase();
            if (lemengid == 0)
            {
                lemengid = 1;
            }
            admobTime = 10.0f;
            ifadmob = true;
            runPanel.active = true;
            if(buttoncontrol.self.iffinshDaily()==0){
                runPanelDaily.SetActiveRecursively(true);
            }
            StartCoroutine(StartRun());
        }
        else
        {
            dialogId = 60;
            activeGamePayPanel.SetActiveRecursively(true);
        }

    }

     /// <summary>
     /// Acts only while canPause is true. Setting Time.timeScale to 0 freezes Time.time, so the
     /// skill deadlines in Update and any WaitForSeconds stop advancing as well. ResumeGame does
     /// not restore the timescale itself but hands resuming to RunStat.self.ResumeFromUserPause.
     /// </summary>
     public void  TapPause()     //暂停播放速度0   动画旋转
    {
      if(canPause){     //可以暂停的时候才能暂停
        if (player.self.backgroundAudio.isPlaying)
        {
            player.self.backgroundAudio.Stop();
        }

        if (!player.self.menuAudio.isPlaying)
        {
            player.self.menuAudio.Play();
        }
        runPanel.SetActiveRecursively(false);
        pausePanel.SetActiveRecursively(true);
        PausePanelFalse();
        characterScript.setNotAlive();
        characterScript.animationPlayer.Stop();
        Time.timeScale = 0f;
      }
       
    }

    public void ResumeGame() {
        PausePanelTrue();
        runPanel.active = true;
        if (iffinshDaily() == 0)
        {
            runPanelDaily.SetActiveRecursively(true);
        }
        RunStat.self.ResumeFromUserPause();
    }

    /// <summary>
    /// Starts over from the pause screen: closes the pause tweens, returns the daily tween object
    /// to its fixed local position, resets with InitGame and starts a fresh StartRun.
    /// </summary>
    public void NewGame() {
        PausePanelTrue();
        playdailyTween.gameObject.transform.localPosition = new Vector3(65, 80, 400);
        runPanel.active = true;
        if (buttoncontrol.self.iffinshDaily() == 0)
        {
            runPanelDaily.SetActiveRecursively(true);
        }
        InitGame();
        StartCoroutine(StartRun());
    }


    /// <summary>
    /// StartCoroutine runs ExecuteDeath up to its first yield at once, so its first steps happen
    /// before runStart.Reset and StopRun.
    /// </summary>
    public void death()     //人死亡后
    {
        Debug.Log("death");
        StartCoroutine(ExecuteDeath());        
        runStart.Reset();
        characterScript.StopRun();
    }
    /// <summary>
    /// With no lives left, it takes the dead model for the current character from the pool and
    /// places it at the player's pose, then sends the player back to the start. After the camera
    /// shake and 0.1 s it opens the revive panel and starts the 5 s DownRevivePanel timeout. With
    /// lives left, it spends one and revives the player where they fell. Both paths record the
    /// death speed.
    /// </summary>
    IEnumerator ExecuteDeath()     //死亡执行
    {
        playdailyTween.gameObject.transform.localPosition = new Vector3(65, 80, 400);
        npcScript.Disappear();

        Debug.Log("lifenum:"+PersistValues.LifeNum);
        if (PersistValues.LifeNum == 0)
        {

            // CurrentCharacter indexes deathModelNames, which has seven entries.
            deadModel = ObjectPool.self.getObject(deathModelNames[PersistValues.CurrentCharacter]);
            deadModel.transform.position = myplayer.transform.position;
            deadModel.transform.rotation = myplayer.transform.rotation;
            deadModel.SetActiveRecursively(true);
            myplayer.transform.position = playerBeginTranform.position;

            smoothfollowScript.setTarget(deadModel.transform);
            smoothfollowScript.ShakeCamera(1);
            yield return new WaitForSeconds(0.1f);
            smoothfollowScript.SetWander(true);
            Debug.Log("reviveCount:" + reviveCount);
            playdailyTween.gameObject.transform.localPosition = new Vector3(65, 80, 400);
            runPanel.SetActiveRecursively(false);
            revivePanel.SetActiveRecursively(true);
            revivePanelTween.Play(true);
            Loading.self.Play(true);
            tittleTween.Play(true);
            revivePanelif = true;
            revivePanelif2 = true;
            reviveBackGroundTween.Play(true);
            reviveCount++;
            Debug.Log("yes there");
            StartCoroutine("DownRevivePanel");
        }
        else
        {
            // Spends one life, refreshes the revive count on the run panel and marks mission10033
            // complete the first time this happens.
            PersistValues.LifeNum--;
            runPanel.SendMessage("UpdateRevive");
            characterScript.giveLife();
            //Revive after one life free
            canPause = false;
            if (PersistValues.mission10033.Complete == 0)
            {
                PersistValues.mission10033.Complete = 1;
            }
            lifesSource.Play();
            runStart.ReviveTips2();
        }
        Statistics.DeadSpeed(player.self.GetSpeed());
    }

    /// <summary>
    /// Restores a run after a paid revive. It swaps the music back, turns the camera to the player
    /// and puts the player at the dead model's pose before that model goes back to the pool. This
    /// relies on deadModel having been set by the no-lives branch of ExecuteDeath.
    /// </summary>
    public void Revive()
    {
        if (player.self.menuAudio.isPlaying)
        {
            player.self.menuAudio.Stop();
        }

        if (!player.self.backgroundAudio.isPlaying)
        {
            player.self.backgroundAudio.Play();
        }
        runPanel.active = true;
        
        if (iffinshDaily() == 0)
        {
            runPanelDaily.SetActiveRecursively(true);
        }
        
        smoothfollowScript.setTarget(player.self.lookPoint);
        npcScript.Disappear();
        myplayer.transform.position = deadModel.transform.position;
        myplayer.transform.rotation = deadModel.transform.rotation;
        ObjectPool.self.addObject(deadModel);
        characterScript.giveLife();
        //Revive after one life free
        canPause = false;
        
    }

    /// <summary>
    /// Records the run's results with StatResult, releases the camera target, returns the dead
    /// model to the pool and starts the fail screen.
    /// </summary>
    public void deadReset()
    {
        StatResult();

        smoothfollowScript.setTarget(null);
        ObjectPool.self.addObject(deadModel);

        Debug.Log("222222222");
        StartCoroutine(ShowFailPanel());
    }
    
    public void directRevive()
    {
        characterScript.reviveWithoutInvincible();
    }

    /// <summary>
    /// Opens the fail screen without calling StatResult, so unlike deadReset it does not add to the
    /// run totals or check missions.
    /// </summary>
    public void directDead()
    {
        Debug.Log("333333333");
        StartCoroutine(ShowFailPanel());

        npcScript.Disappear();
        smoothfollowScript.ShakeCamera(1);
        

        Debug.Log("4444444444");

    }

    public void Quitmy() {
        pannelgameobject.SetActiveRecursively(true);
    }
    public void QuitmyYes() {
        Application.Quit();
    }

    public void QuitmyNo() {
        pannelgameobject.SetActiveRecursively(false);
    }

    /// <summary>
    /// Closes the revive offer without paying. It hides the pay sub-panel, stops every coroutine on
    /// this component (including the 5 s timeout and Clock), and then follows the same closing
    /// steps as the DownRevivePanel timeout. Billing code 14 takes this path too.
    /// </summary>
    public void Chahao() {
        if (RevivePanel.self.revivePayPanel.active)
        {
            RevivePanel.self.revivePayPanel.SetActiveRecursively(false);
        }
        StopAllCoroutines();
        revivePanelTween.Play(false);

        tittleTween.Play(false);
        revivePanelif = false;
        revivePanelif2 = false;
        CardPanel();
        Debug.Log("chahao");
        deadReset();
        
        if (player.self.backgroundAudio.isPlaying)
        {
            player.self.backgroundAudio.Stop();
        }

        if (!player.self.menuAudio.isPlaying)
        {
            player.self.menuAudio.Play();
        }
      
    }



    /// <summary>
    /// Swaps to the menu music and stops the skill sounds. If a treasure box was picked up this
    /// run, it shows the box panel and waits one frame at a time until that panel is deactivated.
    /// It then clears the bridge skills and the magnet, counts the death toward the TapBegin limit
    /// and shows the fail panel.
    /// </summary>
    IEnumerator ShowFailPanel()
    {
        Debug.Log("ShowFailPanel");
        
        
        if (player.self.backgroundAudio.isPlaying)
        {
            player.self.backgroundAudio.Stop();
        }

        if (!player.self.menuAudio.isPlaying)
        {
            player.self.menuAudio.Play();
        }

        if (skill2Source.isPlaying)
        {
            skill2Source.Stop();
        }
        if (skill3Source.isPlaying)
        {
            skill3Source.Stop();
        }
        if (skill4Source.isPlaying)
        {
            skill4Source.Stop();
        }
        if (bGetTreasureBox)
        {
            boxPanel.SetActiveRecursively(true);
            while (boxPanel.active)
            {
                yield return 1;
            }
        }
        yield return 1;
        if (ifskill3 || ifskill4)
        {
            ObjectPool.self.bridgeDelegate(false);
            showBridge = false;
            ifskill3 = false;
            ifskill4 = false;
        }
        player.magnet = false;
        canPause = false;
        PersistValues.DeadCount++;

        deadnum = deadnum + 1;
        Statistics.DeadSpeed(player.self.GetSpeed());

        playdailyTween.gameObject.transform.localPosition = new Vector3(65, 80, 400);
        runPanel.SetActiveRecursively(false);
        failPanel.SetActiveRecursively(true);
        FailPanelTrue();
        if (deadModel)
        {
            ObjectPool.self.addObject(deadModel);
        }
    }

    /// <summary>
    /// Restarts from the fail screen: closes the fail tweens, shows the run panel, clears the
    /// player's skill 3 and 4 state, resets with InitGame and starts StartRun.
    /// </summary>
    public void runAgain()
    {
        FailPanelFalse();
        playdailyTween.gameObject.transform.localPosition = new Vector3(65, 80, 400);
        runPanel.active = true;
        
        if (iffinshDaily() == 0)
        {
            runPanelDaily.SetActiveRecursively(true);
        }
        player.self.Reset_isSkill3_or_4();
        InitGame();
        StartCoroutine(StartRun());
    }

    #region 跑完的时候统计结果
    /// <summary>
    /// Adds this run's coins, score and distance to the UserStat totals, passes the per-run values
    /// to the PerRun properties, counts one game, credits the coins as gold and checks missions.
    /// </summary>
    void StatResult()
    {
        UserStat.MaxCoin += curCoin;
        UserStat.MaxCoinPerRun = curCoin;
        UserStat.MaxScore += CurScore;
        UserStat.MaxScorePerRun = CurScore;
        UserStat.MaxDistance += curDistance;
        UserStat.MaxDistancePerRun = curDistance;
        UserStat.GameTime++;
        
        //reward player with money
        PersistValues.addGold(curCoin);
        //check mission complete
        checkMission();
    }

    /// <summary>
    /// Sets the run counters to zero before a run. One item20002 is used up for a coin multiplier
    /// of 2: a Count of 3 gives a doubled run and leaves 2. scoreMultiplier is read from
    /// PersistValues, and sceneMultiplier goes back to 1.2.
    /// </summary>
    void resetScore() {
        curCoin = 0;
        curScore = 0;
        curDistance = 0;
        reviveCount = 0;
        coinMultiplier = 1;
        if (PersistValues.item20002.Count > 0)
        {
            coinMultiplier = 2;
            PersistValues.item20002.Count--;
        }
        scoreMultiplier = PersistValues.ScoreMultiplier;
        sceneMultiplier = 1.2f;
        runPanel.SendMessage("UpdateValue");
        runStart.ResetLabel();
        runPanel.SendMessage("UpdateRevive");
    }

    /// <summary>
    /// Each threshold marks its mission complete only while that mission is still 0, and several
    /// tiers can complete in one run. Example: curCoin 1500 completes 10013 and 10014 but not
    /// 10015.
    /// </summary>
    void checkMission()
    {
        if (curDistance >= 260)
        {
            if (PersistValues.mission10001.Complete == 0)
            {
                PersistValues.mission10001.Complete = 1;
            }
        }
        if (curDistance >= 1000)
        {
            if (PersistValues.mission10002.Complete == 0)
            {
                PersistValues.mission10002.Complete = 1;
            }
        }
        if (curDistance >= 10000)
        {
            if (PersistValues.mission10003.Complete == 0)
            {
                PersistValues.mission10003.Complete = 1;
            }
        }
        if (curCoin >= 200)
        {
            if (PersistValues.mission10013.Complete == 0)
            {
                PersistValues.mission10013.Complete = 1;
            }
        }
        if (curCoin >= 1000)
        {
            if (PersistValues.mission10014.Complete == 0)
            {
                PersistValues.mission10014.Complete = 1;
            }
        }
        if (curCoin >= 10000)
        {
            if (PersistValues.mission10015.Complete == 0)
            {
                PersistValues.mission10015.Complete = 1;
            }
        }
        if (curScore >= 10000)
        {
            if (PersistValues.mission10022.Complete == 0)
            {
                PersistValues.mission10022.Complete = 1;
            }
        }
        if (curScore >= 100000)
        {
            if (PersistValues.mission10023.Complete == 0)
            {
                PersistValues.mission10023.Complete = 1;
            }
        }

        if (curScore >= 1000000)
        {
            if (PersistValues.mission10025.Complete == 0)
            {
                PersistValues.mission10025.Complete = 1;
            }
        }
    }
    #endregion
    /// <summary>
    /// Besides the score display, StartRun reads this property to scale the next run's letter and
    /// box counts.
    /// </summary>
    public int CurDistance
    {
        get { return curDistance; }
        set { curDistance = value; } 
    }

    public int CurCoin
    {
        get { return curCoin; }
        set { curCoin = value; }
    }

    public int CurScore
    {
        get { return curScore; }
        set { curScore = value; }
    }

    public  void Bandao()   //npc绊倒播放动画
    {
        npcScript.OnStumble();
    }

    #region 捡金币、跑路增加金币
    /// <summary>
    /// The coin is added one frame later in ExecuteAddCoin, using coinMultiplier at that moment: 5
    /// coins with a multiplier of 2 add 10.
    /// </summary>
    public void AddCoin(int num)
    {
        StartCoroutine(ExecuteAddCoin(num));
    }

    IEnumerator ExecuteAddCoin(int num)
    {
        yield return 1;
        CurCoin += num * coinMultiplier;
        runPanel.SendMessage("UpdateValue");
    }

    /// <summary>
    /// Adds 28 plus 3 for each full 4 of throughCount, using integer division: throughCount 10
    /// gives 18 + 2*3 + 10 = 34.
    /// </summary>
    public void AddDistance(int throughCount) {
        curDistance += 18 + (throughCount / 4) * 3 + 10;
        runPanel.SendMessage("UpdateValue");
        runStart.CompareDistance();
    }

    /// <summary>
    /// Compounds by 1.2 on each call, so two calls after resetScore give 1.2 * 1.2 * 1.2 = 1.728.
    /// </summary>
    public void SetSceneMultiplier() {
        sceneMultiplier *= 1.2f;
    }
    #endregion

    /// <summary>
    /// Scores 300 for each started band of 200, times scoreMultiplier: num 450 gives (int)2.25 = 2,
    /// then 300 * 3 * 2 = 1800 with a multiplier of 2.
    /// </summary>
    public void addScore(float num) {
        tmpScore = 300 * ((int)(num / 200f) + 1) * scoreMultiplier;
        CurScore += (int)tmpScore;
        runStart.UpdateScore(tmpScore);
        runPanel.SendMessage("UpdateValue");
    }

    public bool getskill1()
    {
        return ifskill1;
    }

    public bool Getskill2()
    {
        return ifskill2;
    }
    public bool getskill3()
    {
        return ifskill3;
    }
    public bool getskill4()
    {
        return ifskill4;
    }

    /// <summary>
    /// Adds a flat 200 coins directly, without coinMultiplier and without refreshing the run panel.
    /// </summary>
    public void setSkill1()
    {
        ifskill1 = true;
        CurCoin = CurCoin + 200;
    }

    /// <summary>
    /// Turns the magnet on until Time.time passes the deadline, which includes the item20033 delay;
    /// Update turns it off afterwards.
    /// </summary>
    public void setSkill2()
    {
        ifskill2 = true;
        skill1time2 = Time.time + MagnetLastTime;
        player.magnet = true;
        skill2Source.Play();
    }

    /// <summary>
    /// Shows the bridge and blocks pausing until the invincible deadline, when Update hides the
    /// bridge again.
    /// </summary>
    public void setSkill3()
    {
        ifskill3 = true;
        skill1time3 = Time.time + InvincibleLastTime;
        ObjectPool.self.bridgeDelegate.Invoke(true);
        showBridge = true;
        canPause = false;
        skill3Source.Play();
    }

    /// <summary>
    /// Works like setSkill3 but uses the acceleration duration and its own sound.
    /// </summary>
    public void setSkill4()
    {
        ifskill4 = true;
        skill1time4 = Time.time + AccelerationLastTime;
        ObjectPool.self.bridgeDelegate.Invoke(true);
        showBridge = true;
        canPause = false;
        skill4Source.Play();
    }

    public void setBridge()
    {
       ObjectPool.self.bridgeDelegate.Invoke(true);
       showBridge = true;
    }

    public void setnotBridge()
    {
        ObjectPool.self.bridgeDelegate.Invoke(false);
        showBridge = false;
    }

    /// <summary>
    /// characterScript is first assigned here, through InitGame in Start, and is reused by the run,
    /// pause and death code. CurrentCharacter indexes characterNames for statistics.
    /// </summary>
    void resetNewPlayer() {
        myplayer.transform.position = playerBeginPosition;
        characterScript = myplayer.GetComponent<player>();
        characterScript.SetControl(false);
        characterScript.ResetPlayer((CharacterEnum)PersistValues.CurrentCharacter);
        Statistics.CharacterUsed(characterNames[PersistValues.CurrentCharacter]);
    }

    /// <summary>
    /// Each pickup chance is 15 plus the LevelItem factor for the level of its upgrade item; a
    /// factor of 5 gives 20.
    /// </summary>
    void resetProbability() {
        float coinFactor = LevelItem.coinFactor[PersistValues.item20010.Level];
        float magnetFactor = LevelItem.magnetFactor[PersistValues.item20011.Level];
        float invincibleFactor = LevelItem.invincibleFactor[PersistValues.item20012.Level];
        float accelerationFactor = LevelItem.accelerationFactor[PersistValues.item20013.Level];

        coinProbability = calculateProbability(15f, coinFactor);
        magnetProbability = calculateProbability(15f, magnetFactor);
        accelerationProbability = calculateProbability(15f, accelerationFactor);
        invincibleProbability = calculateProbability(15f, invincibleFactor);
    }

    float calculateProbability(float factor, float _curFactor) {
        return factor + _curFactor;
    }

    #region 获取一些药剂的概率
    public float CoinProbability
    {
        get { return coinProbability; }
    }

    public float MagnetProbability
    {
        get { return magnetProbability; }
    }

    public float InvincibleProbability
    {
        get { return invincibleProbability; }
    }

    public float AccelerationProbability
    {
        get { return accelerationProbability; }
    }
    #endregion 

    void DisableBridge() {
        ObjectPool.self.bridgeDelegate(false);
        showBridge = false;
    }

    /// <summary>
    /// Uses wu2's active state as the switch for both wu2 and wu3; wu1 is left as it is.
    /// </summary>
    public void setVisableSky()
    {

        if (!wu2.active) {
            wu2.SetActiveRecursively(true);
            wu3.SetActiveRecursively(true);
        }
    }

    public void setNotVisableSky()
    {

        if (wu2.active) {
            wu2.SetActiveRecursively(false);
            wu3.SetActiveRecursively(false);

        }
    }

    public void DisablePause()
    {
        canPause = false;
    }
    public void EnablePause()
    {
        canPause = true;
    }
    /// <summary>
    /// Hands control to the player, hides the skill buttons and allows pausing from this point on.
    /// </summary>
    public void BeginControl()
    {
        characterScript.SetControl(true);
        runPanel.SendMessage("HideSkill");

        canPause = true;
    }

    public void ShowBankPanel()
    {
        bankPanel.SetActiveRecursively(true);
    }
    /// <summary>
    /// An x below 100 on the play or fail-main button counts as that screen showing, so its tweens
    /// are played out before the store opens. The bank button is hidden when web.self.Tapjoy is
    /// "0".
    /// </summary>
    public void ShowStore() {
        if (playTween.gameObject.transform.localPosition.x < 100)
        {
            MianPanelFlase();
        }
        if (FailMainween.gameObject.transform.localPosition.x < 100)
        {
            FailPanelFalse();
        }
        storePanel.SetActiveRecursively(true);

        if (web.self.Tapjoy == "0")
        {
            bankbutton.SetActiveRecursively(false);
        }

        InitGame();
    }

    /// <summary>
    /// Returns from the fail screen to the main menu and resets the scene with InitGame.
    /// </summary>
    void FailToMainMenu() {
        FailPanelFalse();
        mainPanel.SetActiveRecursively(true);
        runPanel.SetActiveRecursively(false);
        InitGame();
    }


    void ShowMission() {
        MianPanelFlase();


        missionPanel.SetActiveRecursively(true);
    }

    /// <summary>
    /// Returns 0 when dailyfinish has never been stored; callers show runPanelDaily on 0, and
    /// StartRun plays the daily tween for any value other than 1.
    /// </summary>
    public int iffinshDaily() {
        return PlayerPrefs.GetInt ("dailyfinish");
    }
    void ShowStat() {
        MianPanelFlase();

        statPanel.SetActiveRecursively(true);
    }

    /// <summary>
    /// Plays the menu tweens backward and sets mainPanelid to 0, then resets with InitGame. It
    /// closes the fail or pause screen if its main button sits at an x below 100.
    /// </summary>
    public void ShowMainMenu() {

        mainPanel.SetActiveRecursively(true);
        title_anchorTween.Play(false);
        shopTween.Play(false);
        playTween.Play(false);
        staicTween.Play(false);
        moregameTween.Play(false);
        missionTween.Play(false);
        gamecenterTween.Play(false);
        beginbackgroundTween.Play(false);
        dailyTween.Play(false);
        mainPanelid = 0;
        InitGame();
        if (FailMainween.gameObject.transform.localPosition.x < 100)
        {
            FailPanelFalse();
        }

        if (PasueMainween.gameObject.transform.localPosition.x <100)
        {
            PausePanelTrue();
        }
        
    }

    /// <summary>
    /// Restarts the ad countdown at 20 s.
    /// </summary>
    public void ShowFreePanel() {
        freePanel.SetActiveRecursively(true);
        admobTime = 20;
        ifadmob = true;
    }

    public void PasueTimeDone()
    {
        ifPasueTimeDone = true;
    }

    public void label() {
        loadinggameobject.active = false;
    }
    /// <summary>
    /// StartRun sets this to false; if it is true when ShowFailPanel runs, the fail screen waits
    /// for the box panel to close.
    /// </summary>
    public bool GetTreasureBox
    {
        get { return bGetTreasureBox; }
        set { bGetTreasureBox = value; }
    }

    /// <summary>
    /// With the item20033 DelayValue at 3, the magnet lasts 11 + 3 = 14 s.
    /// </summary>
    public float MagnetLastTime
    {
        get { return magnetLastTime+PersistValues.item20033.DelayValue; }
    }
    public float AccelerationLastTime
    {
        get { return accelerationLastTime+PersistValues.item20035.DelayValue; }
    }
    public float InvincibleLastTime
    {
        get { return invincibleLastTime + PersistValues.item20034.DelayValue; }
    }

    #region 看广告
    /// <summary>
    /// Credits a flat 2000 gold.
    /// </summary>
    void WatchVideoFinish()
    {
        PersistValues.addGold(2000);
    }
    #endregion

    /// <summary>
    /// Set only in the no-lives branch of ExecuteDeath; Revive, deadReset and ShowFailPanel give it
    /// back to the object pool.
    /// </summary>
    GameObject deadModel;
    /// <summary>
    /// Closes the analytics session opened in Start.
    /// </summary>
    void OnDestroy()
    {
        TalkingDataGA.OnEnd();
    }

    /// <summary>
    /// 角色死亡模型
    /// </summary>
    string[] deathModelNames = {"dead_tanxianjia2", "dead_nvTanxianjia", "dead_RenZhe", "dead_Monster", "dead_kexuejia", "dead_nanShibing", "dead_nvshibing"};

    /// <summary>
    /// characterNames has nine entries while deathModelNames has seven, so CurrentCharacter has to
    /// be valid for each array wherever that array is indexed.
    /// </summary>
    string[] characterNames = {"Prince of Persia", "Persian Princess", "Doll Zombie", 
        "Naughty Zombie", "Football man", "Cute Zombie", "Brutal Zombie", "Persian Zombie", 
        "Persia Zombie"	
    };
    #region 得分的相关设置
    float scoreUpdateTime;
    /// <summary>
    /// sceneMultiplier is set to 1.2 by resetScore and compounded by SetSceneMultiplier; tmpScore
    /// keeps the last increment computed in addScore.
    /// </summary>
    float sceneMultiplier;
    float tmpScore;

    #endregion
}
