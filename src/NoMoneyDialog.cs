/*
 * Singleton holder for three popups: a not-enough-money prompt, a yes/no confirmation and a box
 * purchase prompt. The prompt shows a shortfall and turns on only the currency visuals for the
 * given type, while OpenShop swaps it for the bank panel. Other panels store an action in
 * confirmDelegate before calling ShowConfirm, and ConfirmYes runs that action, then restores
 * normal time and resets the camera.
 */
using UnityEngine;

/**
 * 余额不足提示打开充值页面的对话框
 */
public class NoMoneyDialog : MonoBehaviour {
		
	public static NoMoneyDialog self;
	
	public delegate void ConfirmDelegate();
    
	/**
	 * 买得起和买不起的界面对象
	 */
	public GameObject noMoneyDialog;
	public UILabel label;
	public GameObject comfirmDialog;
	public GameObject buyBoxDialog;
	public GameObject boxPanel;
	public GameObject[] typeItems;
	public GameObject[] getItems;
	
	public GameObject bankPanel;
	
	public ConfirmDelegate confirmDelegate;
	
	void Awake(){
		
		self = this;
	}
	
	/**
	 * 显示对话框的内容并设置提示内容
	 */
	public void show(int num, MoneyTypeEnum type){
		
		noMoneyDialog.SetActiveRecursively(true);
		label.text = "" + num;
		
		for(int i = 0 ; i < typeItems.Length ; i++){
			// Index i of typeItems and getItems is matched against the MoneyTypeEnum value cast to
			// int, so getItems needs at least as many entries as typeItems.
			if(i != (int)type){
				typeItems[i].SetActiveRecursively(false);
				getItems[i].SetActiveRecursively(false);
			}else{
				typeItems[i].SetActiveRecursively(true);
				getItems[i].SetActiveRecursively(true);
			}
		}
	}
	
	public void ShowConfirm(){
		comfirmDialog.SetActiveRecursively(true);
	}
	
	void ConfirmYes(){
		// Runs whatever action the caller stored; calling it while nothing has been assigned
		// throws.
		confirmDelegate();
		comfirmDialog.SetActiveRecursively(false);
		// Puts time back to normal speed after the confirmed action runs.
		Time.timeScale = 1;
		smoothfollow.self.setTarget(null);
		CameraWander.self.InitCamera();
 	}
	
	void ConfirmNo(){
		comfirmDialog.SetActiveRecursively(false);
	}
	
	/**
	 * 界面关闭按钮的事件处理
	 */
	void Close(){
		noMoneyDialog.SetActiveRecursively(false);
	}
	
	void OpenShop(){
		noMoneyDialog.SetActiveRecursively(false);
		bankPanel.SetActiveRecursively(true);
	}
	
	public void ShowBuyBox(){
		buyBoxDialog.SetActiveRecursively(true);
	}
	
	void BuyBox(){
		// Takes item20009's price from gold without checking the balance, then opens the box
		// panel.
		PersistValues.addGold(-(int)PersistValues.item20009.Price);
		buyBoxDialog.SetActiveRecursively(false);
		boxPanel.SetActiveRecursively(true);
	}
	
	void CloseBuyBoxDialog(){
		buyBoxDialog.SetActiveRecursively(false);
	}
}
