/*
 * Tracks in-app purchase status in static fields that other code polls. Update consumes each store
 * result other than -1: it sets buyState to -1 for a result of 0 and to 3 for any other value,
 * then resets the store result and nowBuyId. The string-argument handlers set buyState or
 * productDataState, and some hide the waiting_texture object.
 */
using UnityEngine;


public class buy : MonoBehaviour

{
	 public store storescript;
	
	public static bool GetList = false;
	public static int buyState=0;
	public static int nowBuyId=0;
	public static int productDataState=0; //0 刚开始读取   1成功   -1失败	
	/// <summary>
	/// Eight identifiers, the same count as the ids 1 to 8 that BuySomeThing accepts.
	/// </summary>
	static string[] productIdentifiers = new string[]{ "snow_0.99coin",
                                                       "snow_4.99coin",
                                                       "snow_19.99coin",
                                                       "snow_29.99coin",
                                                      
                                                       "snow_0.99gems",
                                                       "snow_4.99gems",
                                                       "snow_19.99gems",
                                                       "snow_29.99gems"
                                                     };
		    
	void OnDisable()
    {
    }

	void Start () 
	{
	}
	

	// Update is called once per frame
	
	void Update () {
			// -1 means nothing is pending, and writing -1 back after handling makes each result
			// count once.
			if(storescript.getResult()!= -1)
		{
			if(storescript.getResult()==0){
				buyState=-1;storescript.setResult(-1);nowBuyId=0;
				return;
			}
			buyState=3;
			Debug.Log("state = 3");
			storescript.setResult(-1);nowBuyId=0;
			return;
		}
	
	}
	
	
	//检测是否开启购买
	public static bool CanBuy(){
		return true;
			}
	
	public static void RequestProductData()
	{}
	void receiptValidationFailed(string error){
		Debug.Log("galrivia !!! validateReceiptFailed");
	}
	
	void receiptValidationRawResponseReceived(string response){
		Debug.Log("galrivia !!!validateReceiptRawResponse");
	}
	
	
	void purchaseFailed(string returnValue)
	{
		//关闭等待画面 
		
		GameObject.Find("waiting_texture").active=false;
		Debug.Log("galrivia fail!!!!!!!!!!!!!!!");
		Debug.Log("FUCK1_purchaseFailed");
		// -1 is also the value Update sets when the store reports 0.
		buyState=-1;
		
	}
	void receiptValidationSuccessful(){
		Debug.Log("Validation se!!!!!!!galrivia");
		
	}
	
	public void productPurchased(string returnValue)
	{
		
		Debug.Log("our productPurchased!!!!!!!!");
		// Update can later overwrite this 1 with 3 or -1 once the store reports.
		buyState=1;
		
	}
	void myValidation()
	{	
		Debug.Log("galrivia time ti ============"+Time.time);
	

	}
	void success(){
		Debug.Log("chenggong!~~~~");
		//取消等待画面 
		if( GameObject.Find("waiting_texture")!=null){
		GameObject.Find("waiting_texture").active=false;
		}
	}
	void failed(){
		Debug.Log("shibai!~~~~");
		//取消等待画面
		if( GameObject.Find("waiting_texture")!=null){
		GameObject.Find("waiting_texture").active=false;
		}
	}
	
	void purchaseCancelled(string error){
		////关闭等待画面 
		if( GameObject.Find("waiting_texture")!=null){
		GameObject.Find("waiting_texture").active=false;
		}
		Debug.Log("purchaseCancelled!!!!!!!!!!!galrivia");
		// 2 sets a cancellation apart from a failure (-1).
		buyState=2;
	}
	
	void productListRequestFailed(string error){
		Debug.Log("productListRequestFailed!!!!!!!galrivia");
		productDataState=-1;
	}
	public  static void BuySomeThing(int id)
	{
		// Only ids 1 to 8 change nowBuyId, so BuySomeThing(9) after BuySomeThing(3) leaves it at
		// 3.
		switch(id){
		case 1:nowBuyId=1;break;
		case 2:nowBuyId=2;break;
		case 3:nowBuyId=3;break;
		case 4:nowBuyId=4;break;
		case 5:nowBuyId=5;break;
		case 6:nowBuyId=6;break;
		case 7:nowBuyId=7;break;
		case 8:nowBuyId=8;break;
		
		}
	}
	void buyOne()
	{}
	void buyTwo()
	{}
	void buyThree()
	{}
	void buyFour()
	{}
	void buyFive()
	{}

}
