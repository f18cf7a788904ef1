using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Builds analytics event data
/// </summary>
public class Statistics
{
	

	#region character_used
	/// <summary>
	/// character_used.
	/// </summary>
	/// <param name="name">Name.</param>
	public static void CharacterUsed(string name)
	{
		Dictionary<string,string> dict = new Dictionary<string,string>();
		dict.Add("character name",name);
	}
	#endregion
	#region update_level
	/// <summary>
	/// update_level.
	/// </summary>
	/// <param name="skillName">Skill name.</param>
	/// <param name="level">Level.</param>
	public static void SkillLevel(string skillName,int level)
	{
		Dictionary<string,string> dict = new Dictionary<string,string>();
		dict.Add(skillName,string.Empty+level);
	}
	#endregion

	#region props_buy
	public static void propsBuy(string propsName)
	{
	}
	#endregion

	public static void DeadSpeed(float speed)
	{
		Dictionary<string,string> dict = new Dictionary<string,string>();
		dict.Add("dead speed",string.Empty+speed);
	}
}
