using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class StreetUtil : MonoBehaviour
{
	[HideInInspector]
	public RoadUtil myRoadUtil;
	
	public Transform side1;
	public Transform side2;
	
	
	public GameObject level2Pivot;
	
	private RoadUtil curRoadUtil;
	private List<GameObject> roads1;
	private List<GameObject> roads2;
	private List<GameObject> curRoads;//point to roads1 or roads2

	[HideInInspector]
	public bool isStreet;
	private ObjectPool pool;

	private bool isHaveBothSide = false;
	private int tempIndex;

	void Awake()
	{
		myRoadUtil = GetComponent<RoadUtil>();
	}


	// Use this for initialization
	void Start ()
	{
		pool = ObjectPool.self;

		roads1 = new List<GameObject>();
		roads2 = new List<GameObject>();

	}
	
	public Vector3 GetNextPosition()
	{
		if(curRoads == roads1)
		{
			return side1.position;
		}
		else
		{
			return side2.position;
		}
	}

	public Quaternion GetNextRotation()
	{
		if(curRoads == roads1)
		{
			return side1.rotation;
		}
		else
		{
			return side2.rotation;
		}
	}

	public Vector3 GetEndLocation()
	{
		int len = curRoads.Count - 1;//already have a road has been add to roads
		if(len == -1)//-1 means this is the first road and no new road has been created, so set create road location to roads[0];
		{
			return GetNextPosition();
		}
		else
		{
			return curRoads[len].GetComponent<RoadUtil>().getNextPosition();//data from last road script
		}
	}

	public Quaternion GetEndRotation()
	{
		int len = curRoads.Count - 1;
		if(len == -1)
		{
			return GetNextRotation();
		}
		else
		{
			return curRoads[len].GetComponent<RoadUtil>().getNextRotation();
		}
	}
	/// <summary>
	/// When first road is instantiated, it store all information needed for generating the second street and second one is generated
	/// </summary>
	/// <returns>The next road.</returns>
	/// <param name="_infos">Road infos.</param>
	public IEnumerator createNextRoad(List<NewRoadInfo> _infos)
	{
		yield return 1;
		Vector3 _loc = side1.position;
		Quaternion _rot = side1.rotation;
		tempIndex = 0;
		for(int i = 0;i!= _infos.Count;++i)
		{
			GameObject go = pool.getObject(_infos[i].Tag);//get a map from map pool
			curRoadUtil = go.GetComponent<RoadUtil>();

			go.transform.rotation = _rot;

			go.transform.position = curRoadUtil.translateToParentPosition(_loc);//let road end hooks road start

			//key line of making turn_both happen, or the railcar will stop to move.
			_loc = curRoadUtil.getNextPosition();
			_rot = curRoadUtil.getNextRotation();
			
			go.active = true;
			
			MapManager.self.curRoadLeft = go;
			
			curRoadUtil.ShowCoin(_infos[i].ShowCoin);
			curRoadUtil.ShowSkill(_infos[i].ShowSkill);
			curRoadUtil.ShowTreasureBox(_infos[i].ShowTreasureBox);
			curRoadUtil.ShowLetter(_infos[i].LetterObj,_infos[i].ShowLetter);
			
			roads1.Add(go);
			
			if(_infos[i].Tag.Contains("turn") && _infos[i].Tag.Contains("both"))
			{
				Debug.LogWarning("Line 143 ---< StreetUtil >--- tag : "+_infos[i].Tag+" | time :"+Time.realtimeSinceStartup);
				//store necessary information for another side of map, based on the transform of other object's cylinder
				_loc2 = curRoadUtil.getNextPosition2();
				_rot2 = curRoadUtil.getNextRotation2();

				tempIndex = i+1;
				isHaveBothSide = true;
			}
			yield return 1;
		}
		if(isHaveBothSide)
		{
			isHaveBothSide = false;
			for(int i = tempIndex;i!= _infos.Count;++i)
			{
				GameObject go = pool.getObject(_infos[i].Tag);//get a map from map pool
				curRoadUtil = go.GetComponent<RoadUtil>();
				
				go.transform.rotation = _rot2;
				
				go.transform.position = curRoadUtil.translateToParentPosition(_loc2);//let road end hooks road start

				_loc2 = curRoadUtil.getNextPosition();
				_rot2 = curRoadUtil.getNextRotation();
				
				MapManager.self.curRoadRight = go;
				RoadManager.self.SetIsBothTrue();
				
				go.active = true;
				
				curRoadUtil.ShowCoin(_infos[i].ShowCoin);
				curRoadUtil.ShowSkill(_infos[i].ShowSkill);
				curRoadUtil.ShowTreasureBox(_infos[i].ShowTreasureBox);
				curRoadUtil.ShowLetter(_infos[i].LetterObj,_infos[i].ShowLetter);
				
				roads2.Add(go);				
				yield return 1;
			}
		}
	}

	private Vector3 _loc2 ;
	private Quaternion _rot2 ;
	public IEnumerator SetAnotherSideRoad(List<NewRoadInfo> _infos)
	{
		// This function and the upper one strongly depend on the following variables:
		// Vector3    _loc2
		// Quaternion _rot2
		yield return 1;

		Debug.Log("Line 212 ---< StreetUtil >--- time : "+Time.realtimeSinceStartup);
		
		for(int i = 0;i!= _infos.Count;++i)
		{
			GameObject go = pool.getObject(_infos[i].Tag);//get a map from map pool
			curRoadUtil = go.GetComponent<RoadUtil>();
			
			go.transform.rotation = _rot2;

			go.transform.position = curRoadUtil.translateToParentPosition(_loc2);//let road end hooks road start
			
			_loc2 = curRoadUtil.getNextPosition();
			_rot2 = curRoadUtil.getNextRotation();
			
			MapManager.self.curRoadRight = go;

			go.active = true;
			
			curRoadUtil.ShowCoin(_infos[i].ShowCoin);
			curRoadUtil.ShowSkill(_infos[i].ShowSkill);
			curRoadUtil.ShowTreasureBox(_infos[i].ShowTreasureBox);
			curRoadUtil.ShowLetter(_infos[i].LetterObj,_infos[i].ShowLetter);
			
			roads2.Add(go);
			
			yield return 1;
		}
	}

	public void SetAnotherSideTransformInfo(Vector3 tempLoc,Quaternion tempRot)
	{
		Debug.Log("Line 236 ---< StreetUtil >--- < Info > time : "+Time.realtimeSinceStartup);
		_loc2 = tempLoc;
		_rot2 = tempRot;
	}

	public void TriggerRoad(int _index)
	{
		if(_index==1)
		{
			curRoads = roads1;
		}
		else
		{
			curRoads = roads2;
		}
	}

	/// <summary>
	/// 	Is player triggered this road
	/// </summary>
	/// <returns><c>true</c>, if triggered, <c>false</c> otherwise.</returns>
	public bool IsTriggered()
	{
		return curRoads!=null;
	}

	/// <summary>
	/// Recycle 
	/// 1. curRoads = null;
	///  and roads list
	/// </summary>
	/// <returns>The roads.</returns>
	public IEnumerator recycleRoads()
	{
		isStreet = false;
		curRoads=null;


		foreach(GameObject go in roads1)
		{
			ObjectPool.self.addObject(go);

			yield return 1;
		}
		roads1.Clear();

		foreach(GameObject go in roads2)
		{
			ObjectPool.self.addObject(go);

			yield return 1;	
		}
		roads2.Clear();
	
		yield return 0;
	}
}
