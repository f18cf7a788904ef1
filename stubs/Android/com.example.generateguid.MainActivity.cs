// Stand-in for the device-id plugin's Java class com.example.generateguid.MainActivity, reached
// through AndroidJavaClass: GenerateUniqueID makes a new GUID and sends it as GetGUID to the
// named object.
using System;
using UnityEngine;

namespace com.example.generateguid
{
	public class MainActivity
	{
		public static void GenerateUniqueID(AndroidJavaObject activity, string objectName)
		{
			com.unity3d.player.UnityPlayer.UnitySendMessage(objectName, "GetGUID", Guid.NewGuid().ToString());
		}
	}
}
