/*
 * Pairs a road type name with an integer coin value.
 */
using UnityEngine;

public class RoadCandidate
{
	public string type;
	public int coin;
	public RoadCandidate(string _type,int _coin)
	{
		type = _type;
		coin = _coin;
	}
}
