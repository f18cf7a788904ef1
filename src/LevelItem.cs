/*
 * Upgrade item whose level is persisted per Id. Its static tables give the cost and effect for
 * each level index.
 */
using UnityEngine;

public class LevelItem : Item {
	
	/// <summary>
	/// Costs are indexed by current level, with levelCostType giving the currency: 300, 600, 1800
	/// and 5400 gold, then 9 diamonds.
	/// </summary>
	public static int[] levelCost = new int[]{300,600,1800,5400,9,0};
	public static MoneyTypeEnum[] levelCostType = new MoneyTypeEnum[]{MoneyTypeEnum.gold,MoneyTypeEnum.gold,MoneyTypeEnum.gold,MoneyTypeEnum.gold,MoneyTypeEnum.diamond,MoneyTypeEnum.diamond};
	
	public static float[] coinFactor = new float[]{0,2,4,6,8,10};
	public static float[] magnetFactor = new float[]{0,2,4,6,8,10};
	public static float[] invincibleFactor = new float[]{0,2,4,6,8,10};
	public static float[] accelerationFactor = new float[]{0,2,4,6,8,10};
	
	public static float[] delayTime = new float[]{0,1,2,2,3,3,0};
	public static int[] delayCost = new int[]{250,500,1800,5000,18,0};
	public static MoneyTypeEnum[] delayPriceType = new MoneyTypeEnum[]{MoneyTypeEnum.gold,MoneyTypeEnum.gold,MoneyTypeEnum.gold,MoneyTypeEnum.gold,MoneyTypeEnum.diamond,MoneyTypeEnum.diamond};
	
	private LevelTypeEnum levelType;
	
	public LevelItem(string _id, string _description, int _level, LevelTypeEnum _type){
		Id = _id;
		levelType = _type;
		
		// Once the first-run flag is set, the stored description and level are left alone, so
		// upgrades survive restarts.
		if(PersistValues.isDataInit == 1){return;}
		
		Description = _description;
		Level = _level;
	}
	
public LevelTypeEnum LevelType{
		get{return levelType;}
	}
	
	public int Level{
		get{return PlayerPrefs.GetInt(Id+"level");}
		set{PlayerPrefs.SetInt(Id+"level",value);}
	}
	
	/// <summary>
	/// Indexes delayTime by Level; for example, level 3 gives 2. A level outside 0–6 throws.
	/// </summary>
	public float DelayValue{
		get{return delayTime[Level];}
	}
	
}
