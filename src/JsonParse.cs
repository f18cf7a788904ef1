/*
 * Fetches a notice from a web address at start-up, or later through QuestUrl, and pulls fixed
 * fields out of an answered reply by plain string search, and is done once all are read. For each
 * key, Quest calls trimString to drop characters until result starts with that key, its closing
 * quote and colon, skips the key, quote and colon, and copies the
 * value up to the next quote. Each search starts where the previous one stopped, so the keys must
 * come in this order: success, id, action, message, forceAction, pic, then a second id, action and
 * message.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class JsonParse : MonoBehaviour
{
    public int									success;
	public int Success
	{
		get{return success;}
		set{success = value;}
	}
	public string								id1;
	public string Id1
	{
		get{return id1;}
		set{id1 = value;}
	}
	public string								id2;
	public string Id2
	{
		get{return id2;}
		set{id2 = value;}
	}
	public string								action1;
	public string Action1
	{
		get{return action1;}
		set{action1 = value;}
	}
	public string								message1;
	public string Message1
	{
		get{return message1;}
		set{message1 = value;}
	}
	public string								forceAction1;
	public string ForceAction1
	{
		get{return forceAction1;}
		set{forceAction1 = value;}
	}
	public string								action2;
	public string Action2
	{
		get{return action2;}
		set{action2 = value;}
	}
	public string								message2;
	public string Message2
	{
		get{return message2;}
		set{message2 = value;}
	}
	public string								pic;
	public string Pic
	{
		get{return pic;}
		set{pic = value;}
	}
	bool                                done = false;
	string                              result;
	
	private string url = "http://www.notices.example/api/gameNotice.php?appID=1&country=CN&lang=en&device=iPad3,1&os=0";
	
	void Start()
	{
		// Creates the "xuleurl" preference with "0" only when it is missing, so an existing value
		// is kept.
		if(!PlayerPrefs.HasKey("xuleurl"))
		{
			PlayerPrefs.SetString("xuleurl","0");
		}
		Debug.Log("go");
		StartCoroutine(Quest(url));
	
	}
	public void QuestUrl(string _url)
	{
		StartCoroutine(Quest(_url));
	}
	
	IEnumerator Quest(string _url)
	{
		done = false;
		Debug.Log("start");
		WWW www = new WWW(_url);
        yield return www;
		
		Debug.Log("over");
		if(www.isDone && www.error == null)
		{
			result = www.text;
			Debug.Log(result);
			trimString("success");
			result =result.Substring("success\":".Length);
			// Only the one character after the colon is parsed, so "success":1 gives 1.
			Success = int.Parse(result.Substring(0,1));
			
			trimString("id");
			result = result.Substring("id\":\"".Length);
			int _index = result.IndexOf('"');
			// Example: after trimming, result begins id":"42","action… and skipping the prefix
			// leaves 42","action…, whose first quote is at 2, so Id1 is "42". An empty value ""
			// puts the quote at 0 and gives an empty string.
			if(_index == 0){Id1 = string.Empty;}else{Id1 = result.Substring(0,_index);}
			
			trimString("action");
			result = result.Substring("action\":\"".Length);
			_index = result.IndexOf('"');
			if(_index == 0){Action1 = string.Empty;}else{Action1 = result.Substring(0,_index);}
			
			trimString("message");
			result = result.Substring("message\":\"".Length);
			_index = result.IndexOf('"');
			if(_index == 0){Message1 = string.Empty;}else{Message1 = result.Substring(0,_index);}
			
			trimString("forceAction");
			result = result.Substring("forceAction\":\"".Length);
			_index = result.IndexOf('"');
			if(_index == 0){ForceAction1 = string.Empty;}else{ForceAction1 = result.Substring(0,_index);}
			
			trimString("pic");
			result = result.Substring("pic\":\"".Length);
			_index = result.IndexOf('"');
			if(_index == 0){Pic = string.Empty;}else{Pic = result.Substring(0,_index);}
			
			trimString("id");
			result = result.Substring("id\":\"".Length);
			_index = result.IndexOf('"');
			if(_index == 0){Id2 = string.Empty;}else{Id2 = result.Substring(0,_index);}			
			
			trimString("action");
			result = result.Substring("action\":\"".Length);
			_index = result.IndexOf('"');
			if(_index == 0){Action2 = string.Empty;}else{Action2 = result.Substring(0,_index);}
			
			trimString("message");
			result = result.Substring("message\":\"".Length);
			_index = result.IndexOf('"');
			if(_index == 0){Message2 = string.Empty;}else{Message2 = result.Substring(0,_index);}
			done = true;
		}
	}
	void trimString(string _pattern)
	{
		Debug.Log("patter = "+_pattern);
		// Removes one leading character per pass until the key, its closing quote and colon are at
		// the start (a value that holds the key's letters is passed over), for the caller to skip.
		while(!result.StartsWith(_pattern + "\":"))
		{
			result = result.Substring(1);
		}
		Debug.Log("result = "+result);
	}
}
