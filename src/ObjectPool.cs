/*
 * Keeps inactive copies of road and item prefabs, grouped by tag, so pieces are reused rather than
 * created and destroyed. Awake starts initObjects, which fills the pool after half a second and
 * then sets IsReady. addObject puts an object back into the pool and getObject takes one out.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ObjectPool : MonoBehaviour
{
	public	static								ObjectPool	self;
	
	public GameObject[] prefabs;
	private Dictionary<string,List<GameObject>> dics;
	private Vector3 initLocation;
	private List<GameObject> tmpList;
	public delegate void BridgeDelegate(bool active);
	public BridgeDelegate bridgeDelegate;
	private Transform trans;
	private bool						isReady = false;
	public bool IsReady
	{
		get{return isReady;}
	}
	
	void Awake()
	{
		self = this;
		trans = transform;
		dics = new Dictionary<string,List<GameObject>>();
		initLocation = Vector3.one * 1000;
		StartCoroutine(initObjects());
	}
	
	IEnumerator initObjects()
	{
		yield return new WaitForSeconds(0.5f);
		isReady = false;
		int len = prefabs.Length;
		int quantity = 0;
		for(int i = 0;i<len;i++)
		{
			string name = prefabs[i].name;
			// The copy count is the last two characters of the prefab name, so a name ending in 05
			// makes five copies.
			quantity = int.Parse(name.Substring(name.Length - 2));
            for (int j = 0; j < quantity; j++)
            {
                addObject(Instantiate(prefabs[i]) as GameObject);
            }
        }
        yield return 1;

        isReady = true;
        buttoncontrol.self.mainPanel.SendMessage("UpdateState");
    }
	
	public void addObject(GameObject _obj)
	{
		_obj.SetActiveRecursively(false);
		// Pooled objects wait inactive at (1000, 1000, 1000), parented under the pool.
		_obj.transform.position = initLocation;
		_obj.transform.parent = trans;
		string _tag = _obj.tag;
		if(dics.TryGetValue(_tag,out tmpList))
		{
			tmpList.Add(_obj);
		}else{
			tmpList = new List<GameObject>();
			tmpList.Add(_obj);
			dics.Add(_tag,tmpList);
		}
		
	}
	
	public GameObject getObject(string _tag)
	{
		GameObject _obj;
		if(dics.TryGetValue(_tag,out tmpList))
		{
			if(tmpList.Count>0)
			{
				_obj = tmpList[0];
				tmpList.RemoveAt(0);
				_obj.transform.parent = null;
				
				return _obj;
			}
		}
		// When no pooled copy is available, the first prefab with a matching tag is instantiated
		// inactive and returned without joining the pool; it joins later when passed to addObject.
		// The method returns null when no prefab matches.
		int len = prefabs.Length;
		for(int i = 0;i < len;i++)
		{
			if(prefabs[i].CompareTag(_tag))
			{
				_obj = Instantiate(prefabs[i],initLocation,Quaternion.identity) as GameObject;
				_obj.SetActiveRecursively(false);
				return _obj;
			}
		}
		return null;
	}
}
