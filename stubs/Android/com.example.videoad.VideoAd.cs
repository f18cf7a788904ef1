// Stand-in for a video-ad SDK's Java class (com.example.videoad.VideoAd), reached from
// web.WatchVideo through AndroidJavaClass. No video is shown here: Play answers at once that the
// video was watched, sending WatchVideoFinish to the named object (the scripts name Control).
using UnityEngine;

namespace com.example.videoad
{
	public class VideoAd
	{
		public static void Play(AndroidJavaObject activity, string objectName)
		{
			Debug.Log("VideoAd Play: no video here, answers WatchVideoFinish to " + objectName);
			com.unity3d.player.UnityPlayer.UnitySendMessage(objectName, "WatchVideoFinish", "");
		}
	}
}
