/*
 * Submits a purchase receipt for server verification and exposes the outcome through a static
 * result code that callers poll with getResult.
 */
using UnityEngine;
using System.Collections;
using System;

public class store : MonoBehaviour {
	private static string tran = string.Empty; 
	private static bool bval = false; 
	public static string iftest ; 
	private static int result ;

	void Update ()
	{
		// This needs both a receipt from setTran and the flag from setVal. The flag is cleared so
		// that one request starts per setVal call, while the receipt stays stored.
		if(bval==true&&!tran.Equals(string.Empty))
		{
		
			StartCoroutine(test2());
			bval = false;
		
		}
		
	}
	public void setTran(string m_value)
	{
		Debug.Log("set Tran");
		tran = m_value; 
	}
	
	public void setVal()
	{
		bval = true; 
	}
	
	
	//server check
	IEnumerator test2() {
		WWWForm form = new WWWForm();
		form.AddField("receipt",tran);
		form.AddField("sandbox", "0");
		
		WWW download = new WWW("http://203.0.113.10/verifyiapreceipt_buy.php", form);
		// -1 means pending. The coroutine ends with 1 only when the response body parses to 1, and
		// with 0 on a network error or any other number.
		result = -1; 
		Debug.Log("Line 38 --- iftest : " + iftest);
		if(iftest == "1"){
			download = new WWW("http://203.0.113.10/verifyiapreceipt_sanbox.php", form);
			Debug.Log("Line 41 !!!");
		}
		
		yield return download;
		
		if (download.error != null) {
			result = 0;
		}else
		{
			result = 0;
			if(int.Parse(download.text) == 1)
			{
				result = 1;
			}
			
		}
		
	}
	public int getResult()
	{
		
		return result; 
		
	}
	
	public void setResult(int m_value){
		
		result = m_value; 
	}
}
