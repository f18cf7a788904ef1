/*
 * Loads item prices and box probabilities from a server as one comma-separated list. Start keeps a
 * saved copy in PlayerPrefs, downloads the server text, and tries the server text, then the saved
 * copy, then the built-in default, stopping at the first that parses. ParseData applies a list
 * only when every field parses, and saves it as the new copy.
 */
using UnityEngine;
using System.Collections;
using System;

/**
 * 用于从服务器获取游戏数值
 */
public class ServerData : MonoBehaviour {	
	
	/**
	 * 服务器固定地址,修改时和 "gameserver/"的路径保持一致
	 */
	string url = "http://203.0.113.10/gameserver/snowdata.php";
		
	/// <summary>
	/// Built-in fallback in the format ParseData reads, also written as the saved copy on first
	/// run.
	/// </summary>
	string dataStr = "1.0,250,1000,500,800,500,25000,60,30,30,180,220,100,68,20,10,1,200,1,200";
		
	string serverDataKey = "server_data";
		
	IEnumerator Start() {
		if(!PlayerPrefs.HasKey(serverDataKey)){
			PlayerPrefs.SetString(serverDataKey, dataStr);
		}
		WWW www = new WWW(url);
		
		yield return www;
		
		if(www.error == null && !string.IsNullOrEmpty(www.text)){
			// Falls back through the saved copy to the built-in default when the server text
			// cannot be parsed.
			if(!ParseData(www.text) && !ParseData(PlayerPrefs.GetString(serverDataKey))){
				ParseData(dataStr);
			}
		}else if(!ParseData(PlayerPrefs.GetString(serverDataKey))){
			ParseData(dataStr);
		}
	}
	
	private bool ParseData(string _str){
		try{
			// Reads fields 1 to 19 and ignores field 0; a shorter list throws and is rejected.
			string[] arr = _str.Split(',');
			
			int price20001 = ParseNonNegative(arr[1]);
			int price20002 = ParseNonNegative(arr[2]);
			int price20004 = ParseNonNegative(arr[3]);
			int price20005 = ParseNonNegative(arr[4]);
			int price20009 = ParseNonNegative(arr[5]);
			int price20016 = ParseNonNegative(arr[6]);
			int price20017 = ParseNonNegative(arr[7]);
			int price20036 = ParseNonNegative(arr[8]);
			int price20037 = ParseNonNegative(arr[9]);
			
			int[] probs = new int[10];
			for(int i = 0 ; i < probs.Length ; i++){
				probs[i] = ParseNonNegative(arr[10 + i]);
			}
			
			// Every field is parsed before anything is assigned, so a bad list leaves the current
			// prices and probabilities unchanged.
			for(int i = 0 ; i < probs.Length ; i++){
				BoxPanel.probabilities[i] = probs[i];
			}
			
			PersistValues.item20001.Price = price20001;
			PersistValues.item20002.Price = price20002;
			PersistValues.item20004.Price = price20004;
			PersistValues.item20005.Price = price20005;
			PersistValues.item20009.Price = price20009;
			PersistValues.item20016.Price = price20016;
			PersistValues.item20017.Price = price20017;
			PersistValues.item20036.Price = price20036;
			PersistValues.item20037.Price = price20037;
		}catch (Exception e){
			Debug.Log(e.Message);
			return false;
		}
		// Saved only after success, so the saved copy is always a list that parsed.
		PlayerPrefs.SetString(serverDataKey, _str);
		
		return true;
	}
	
	private static int ParseNonNegative(string _s){
		int value = int.Parse(_s);
		if(value < 0){
			// Raising FormatException routes negative values into the same rejection path as text
			// that is not a number.
			throw new FormatException("negative value: " + _s);
		}
		return value;
	}
}
