/*
 * Describes one road piece by a start marker and up to two end markers where following pieces
 * attach, and passes show requests to the ObjectUtil on the same object.
 */
using UnityEngine;

public class RoadUtil : MonoBehaviour
{
	//Delegation
	public RecycleObjects m_recycleObjectDelegate;
	public delegate void RecycleObjects();
	
	public Transform m_start;
	public Transform m_end;
	public Transform m_end2;
	
	public bool isNotRandom;



	private ObjectUtil objUtil;


	void Awake()
	{
		objUtil = GetComponent<ObjectUtil>();
	}

	void Start()
	{
		m_recycleObjectDelegate+=recycle;
	}
	//child map location to trans location
	public Vector3 translateToParentPosition(Vector3 v)
	{
		// Subtracts the start marker's offset from the root, so placing the root here puts the
		// start on v; e.g. start 2 ahead of the root and v at z=10 gives z=8.
		return v - m_start.position + transform.position;
	}
	public Vector3 getNextPosition()
	{
		return m_end.position;
	}
	public Quaternion getNextRotation()
	{
		return m_end.rotation;
	}
	
	public Vector3 getNextPosition2()
	{
		return m_end2.position;
	}
	
	public Quaternion getNextRotation2()
	{
		return m_end2.rotation;
	}
	
	
	public void ShowCoin(bool flag)
	{
		objUtil.ShowCoins(flag,isNotRandom);
	}
	
	public void ShowSkill(bool flag)
	{
		objUtil.ShowSkill(flag);
	}
	public void ShowTreasureBox(bool flag)
	{
		objUtil.ShowTreasureBox(flag);
	}

	
	public void ShowLetter(GameObject letterObj,bool flag)
	{
		objUtil.ShowLetter(letterObj,flag);
	}
	
	void recycle()
	{		
	}
}
