/*
 * Lays out the road by taking pieces from ObjectPool, placing them end to end and returning old
 * ones. StartInitRoads recycles every current piece and builds the first one at a start point.
 * After that, each end trigger the player reaches calls TriggerEnd, which finds the next spawn
 * position and starts createRoad. curRoads holds the active pieces oldest first, and roadManager
 * refills roadInfos for each new piece.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class MapManager : MonoBehaviour
{
	public static MapManager self;
	
	public Transform startPoint1;
	public Transform startPoint0;
	private Transform startPoint;
	
	private List<NewRoadInfo>		roadInfos;
	private List<GameObject>		curRoads;
	private StreetUtil				curStreetUtil;
	private RoadManager				roadManager;
	
	private ObjectPool				objPool;
	private int curLevel = 1;
	public int CurLevel
	{
		get{return curLevel;}
		// Setting the level through this property also calls smoothfollow.self.SetHighHeigh;
		// TriggerEnd writes the field directly and skips that call.
		set{curLevel = value;smoothfollow.self.SetHighHeigh();}
	}
	
	public	GameObject		curRoadLeft;
	public GameObject curRoadRight;
	
	private bool isBothRight = false;
	
	void Awake()
	{
		self = this;
	}

	void Start ()
	{
		roadManager = RoadManager.self;
		objPool = ObjectPool.self;
		curRoads = new List<GameObject>();
		roadInfos = new List<NewRoadInfo>();
	}
	
	public void StartInitRoads()
	{
		CurLevel = 1;
		roadManager.reset();
		roadInfos.Clear();
		// A TeachComplete of 0 starts the road at startPoint0; any other value starts it at
		// startPoint1.
		if(PersistValues.TeachComplete == 0)
		{
			startPoint = startPoint0;
		}else{
			startPoint = startPoint1;
		}
		StartCoroutine(initRoads());
	}
	

	private IEnumerator initRoads()
	{
		
		while(curRoads.Count>0)
		{
			

			_roadObj = curRoads[0];
			_roadSu = _roadObj.GetComponent<StreetUtil>();
			yield return StartCoroutine(_roadSu.recycleRoads());
			
			
			objPool.addObject(_roadObj);

				
			curRoads.RemoveAt(0);
		}
		
		yield return StartCoroutine(createRoad(startPoint.position,startPoint.rotation));
	}

	private GameObject _roadObj;
	private StreetUtil _roadSu;
	private RoadUtil _ru;
	IEnumerator createRoad(Vector3 _loc,Quaternion _rot)
	{
		roadInfos.Clear();
		// The oldest piece is retired only while two or more are active, so the list never grows
		// past two pieces.
		if(curRoads.Count>1)
		{
			_roadObj = curRoads[0];
			_roadSu = _roadObj.GetComponent<StreetUtil>();
			yield return StartCoroutine(_roadSu.recycleRoads());
			
			objPool.addObject(_roadObj);
			
			
			curRoads.RemoveAt(0);
		}
		
		roadManager.generateNextRoad(roadInfos);

		// The first generated entry becomes this piece; the rest stay in roadInfos for
		// _roadSu.createNextRoad.
		NewRoadInfo nri = roadInfos[0];
		roadInfos.RemoveAt(0);
		_roadObj = objPool.getObject(nri.Tag);
		_roadSu = _roadObj.GetComponent<StreetUtil>();
		_roadSu.isStreet = true;
		if(_roadSu == null)
		{
			Debug.Log("no street util name = "+_roadObj.name);
		}
		_ru = _roadSu.myRoadUtil;
		_roadObj.transform.rotation = _rot;
		_roadObj.transform.position = _ru.translateToParentPosition(_loc);
		_roadObj.active = true;
			
			//to setcoin,cannot do it in recycle or it would be deleted
			_ru.ShowCoin(nri.ShowCoin);
			_ru.ShowSkill(nri.ShowSkill);
			_ru.ShowTreasureBox(nri.ShowTreasureBox);
			_ru.ShowLetter(nri.LetterObj,nri.ShowLetter);
		
			curRoads.Add(_roadObj);
			
		yield return StartCoroutine(_roadSu.createNextRoad(roadInfos));
		// A tag containing both "turn" and "both" also builds the second branch, from
		// getNextPosition2 and getNextRotation2.
		if(nri.Tag.Contains("turn") && nri.Tag.Contains("both"))
		{
			Debug.LogWarning("Line 119 ---< MapManager >--- tag : "+nri.Tag+" | time :" + Time.realtimeSinceStartup);
			_roadSu.SetAnotherSideTransformInfo(_ru.getNextPosition2(),_ru.getNextRotation2());
			yield return StartCoroutine(_roadSu.SetAnotherSideRoad(roadInfos));
		}
	}
	
	private string _name;
	private int _index;
	private StreetUtil _su;
	private Vector3 _newLocation;
	private Quaternion _newRot;
	public void TriggerEnd(GameObject other)
	{
		_name = other.name;
		// The trigger name after its first three characters is the index, so "end2" gives 2.
		_index = int.Parse(_name.Substring(3));
		
		if(other.transform.root.name.Contains("level"))
		{
			// A root named like "level3…" sets curLevel from its sixth character, here 3.
			curLevel = int.Parse(other.transform.root.name.Substring(5,1));
		}
		_su = other.transform.parent.parent.GetComponent<StreetUtil>();
		
		// Only pieces whose root tag contains "turn" spawn more road from here.
		if(!other.transform.root.tag.Contains("turn"))
		{
			return;
		}
		_su.TriggerRoad(_index);
		// The next piece starts at curRoadLeft's exit when that is set, otherwise at the street's
		// end. The "end2" trigger switches to curRoadRight instead.
		if(curRoadLeft != null)
		{
			_newLocation = curRoadLeft.GetComponent<RoadUtil>().getNextPosition();
			_newRot = curRoadLeft.GetComponent<RoadUtil>().getNextRotation();
		}else{
			_newLocation = _su.GetEndLocation();
			_newRot = _su.GetEndRotation();
		}
		
		if(other.name == "end2")
		{
			if(curRoadRight != null)
			{
				_newLocation = curRoadRight.GetComponent<RoadUtil>().getNextPosition();
				_newRot = curRoadRight.GetComponent<RoadUtil>().getNextRotation();
			}else{
				Debug.LogError("Line 182 ---< MapManager >--- Object : "+curRoadRight +" is null!");
			}
			
		}
		
		StartCoroutine(createRoad(_newLocation,_newRot));
		
	}
	
	public void SetIsBothRightTrue()
	{
		isBothRight = true;
	}
	public void SetIsBothRightFalse()
	{
		isBothRight = false;
	}
}
