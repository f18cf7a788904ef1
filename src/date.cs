/*
 * Makes sure each stored statistic and achievement key exists in PlayerPrefs, creating missing
 * ones as 0 without touching existing values. It then reads the achievement flags and clears the
 * alpha of the matching colour for each one already earned.
 */
using UnityEngine;

public class date : MonoBehaviour {

  
	
	int shop_circle;

	int shop_tieshi;
	
	int shop_wudi;
	
	int shop_wudijiasu;

	int shop_manyCoin;
	
	int achivement_novicerunner;
	
	int achivement_pocketChange;
	
	int achivement_adventurer;
	
	int achivement_sprinter;
	
	int achivement_misterRun;
	
	int achivement_piggyBank;
	
	int achivement_treasureHunter;
	
	int achivement_megaBonus;

	int achivement_athlete;
	
	int achivement_lumpRun;
	
	int achivement_resurrection;
	
	int achivement_basicPowers;
	
	int achivement_highRoller;
	
	int achivement_payday;
	
	int achivement_headStart;
	
	
	/// <summary>
	/// initchengjiu only ever writes the alpha of these, pairing them in order with the
	/// achievements, from color1 for novicerunner to color10 for lumpRun.
	/// </summary>
	Color color1;
	
	Color color2;
	
	Color color3;
	
	Color color4;
	
	Color color5;
	
	Color color6;
	
	Color color7;
	
	Color color8;

	Color color9;
	
	Color color10;
	


	void Awake () 
	{		
		
		// Every key below follows one pattern: create it at 0 if absent, otherwise leave the
		// stored value as it is, so running Awake again never resets progress.
		if(!PlayerPrefs.HasKey("noid"))
		{
			PlayerPrefs.SetInt("noid",0);
		}
		
		//现有金币数
		if(!PlayerPrefs.HasKey("totalCoinleft"))
		{
			PlayerPrefs.SetInt("totalCoinleft",0);
		}else{
		}
		
		//历史最高得分
		if(!PlayerPrefs.HasKey("highestScore"))
		{
			PlayerPrefs.SetInt("highestScore",0);
		}else{
		}
		
		//最长跑动距离
		if(!PlayerPrefs.HasKey("longestRun"))
		{
			PlayerPrefs.SetInt("longestRun",0);
		}else{
			
		}
		
		//单次最多获得金币数
		if(!PlayerPrefs.HasKey("mostCoin"))
		{
			PlayerPrefs.SetInt("mostCoin",0);
		}else{
			
		}
	
		//玩游戏次数记录
		if(!PlayerPrefs.HasKey("totalGames"))
		{
			PlayerPrefs.SetInt("totalGames",0);
		}else{
			
		}
		
		
		//总体跑动距离
		if(!PlayerPrefs.HasKey("totalDistance"))
		{
			PlayerPrefs.SetInt("totalDistance",0);
		}else{
			
		}
		
		
		//总得分
		if(!PlayerPrefs.HasKey("totalCoins"))
		{
			PlayerPrefs.SetInt("totalCoins",0);
		}else{
			
		}
		
		
		// Runs after the statistic keys are ensured and before InitColor, so the colour alphas are
		// already set when InitColor runs.
		initchengjiu();
		
		InitColor();
	}


	void Start () {

	}
	
	//初始成就已经完成的
	public void initchengjiu()
	{
		//新人奔跑者
		if(!PlayerPrefs.HasKey("achivement_novicerunner"))
		{
			// A newly created key is not read back, so on a first run the field keeps its default
			// and the colour is left as it was.
			PlayerPrefs.SetInt("achivement_novicerunner",0);
		}else{
			
			achivement_novicerunner=PlayerPrefs.GetInt("achivement_novicerunner");
			// Only a stored value of exactly 1 counts as earned, and any other number leaves the
			// colour alone.
			if(achivement_novicerunner==1){
				// Zeroes only the alpha, keeping r, g and b.
				color1.a=0f;
			}
		}
		
		//Pocket Change
		if(!PlayerPrefs.HasKey("achivement_pocketChange"))
		{
			PlayerPrefs.SetInt("achivement_pocketChange",0);
		}else{
			
			achivement_pocketChange=PlayerPrefs.GetInt("achivement_pocketChange");
			if(achivement_pocketChange==1){
				color2.a=0f;
			}
		}
		
		//adventurer 
		if(!PlayerPrefs.HasKey("achivement_adventurer"))
		{
			PlayerPrefs.SetInt("achivement_adventurer",0);
		}else{
			
			achivement_adventurer=PlayerPrefs.GetInt("achivement_adventurer");
			if(achivement_adventurer==1){
				color3.a=0f;
			}
		}
		
		//Sprinter
		if(!PlayerPrefs.HasKey("achivement_sprinter"))
		{
			PlayerPrefs.SetInt("achivement_sprinter",0);
		}else{
			
			achivement_sprinter=PlayerPrefs.GetInt("achivement_sprinter");
			if(achivement_sprinter==1){
				color4.a=0f;
			}
		}
		
		//Mister Run
		if(!PlayerPrefs.HasKey("achivement_misterRun"))
		{
			PlayerPrefs.SetInt("achivement_misterRun",0);
		}else{
			
			achivement_misterRun=PlayerPrefs.GetInt("achivement_misterRun");
			if(achivement_misterRun==1){
				color5.a=0f;
			}
		}
		
		//piggy Bank
		if(!PlayerPrefs.HasKey("achivement_piggyBank"))
		{
			PlayerPrefs.SetInt("achivement_piggyBank",0);
		}else{
			
			achivement_piggyBank=PlayerPrefs.GetInt("achivement_piggyBank");
			if(achivement_piggyBank==1){
				color6.a=0f;
			}
		}
		
		//treasure Hunter
		if(!PlayerPrefs.HasKey("achivement_treasureHunter"))
		{
			PlayerPrefs.SetInt("achivement_treasureHunter",0);
		}else{
			
			achivement_treasureHunter=PlayerPrefs.GetInt("achivement_treasureHunter");
			if(achivement_treasureHunter==1){
				color7.a=0f;
			}
		}
		
		//mega Bonus
		if(!PlayerPrefs.HasKey("achivement_megaBonus"))
		{
			PlayerPrefs.SetInt("achivement_megaBonus",0);
		}else{
			
			achivement_megaBonus=PlayerPrefs.GetInt("achivement_megaBonus");
			if(achivement_megaBonus==1){
				color8.a=0f;
			}
		}
		
		//athlete
		if(!PlayerPrefs.HasKey("achivement_athlete"))
		{
			PlayerPrefs.SetInt("achivement_athlete",0);
		}else{
			
			achivement_athlete=PlayerPrefs.GetInt("achivement_athlete");
			if(achivement_athlete==1){
				color9.a=0f;
			}
		}
		
		
		//Lump Run
		if(!PlayerPrefs.HasKey("achivement_lumpRun"))
		{
			PlayerPrefs.SetInt("achivement_lumpRun",0);
		}else{
			
			achivement_lumpRun=PlayerPrefs.GetInt("achivement_lumpRun");
			if(achivement_lumpRun==1){
				// lumpRun is the last of the ten keys this method checks, and each one follows the
				// same pattern.
				color10.a=0f;
			}
		}
			
	}

	void InitColor()
	{
	}
}
