// Stand-in for the engine's Android player class com.unity3d.player.UnityPlayer, reached through
// AndroidJavaClass: currentActivity is the game's Android activity (a plain object here, handed
// to the other Java stand-ins), and UnitySendMessage is how the Java side answers the scripts:
// the message reaches the active object of that name at the next frame.
using UnityEngine;

namespace com.unity3d.player
{
	public class UnityPlayer
	{
		public static AndroidJavaObject currentActivity = new AndroidJavaObject();

		public static void UnitySendMessage(string obj, string method, string arg)
		{
			Host.QueueMessage(obj, method, arg);
		}
	}
}
