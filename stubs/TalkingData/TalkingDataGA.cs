// Stand-in for the TalkingData Game Analytics SDK's entry class (TalkingDataGA): nothing is sent
// anywhere; each call writes what it was told to the log.
using UnityEngine;

public class TalkingDataGA
{
	public static void OnStart(string appId, string channelId)
	{
		Debug.Log("TalkingData OnStart appId=" + appId + " channel=" + channelId);
	}

	public static void OnEnd()
	{
		Debug.Log("TalkingData OnEnd");
	}

	// The id the SDK knows this device by: the engine's device identifier.
	public static string GetDeviceId()
	{
		string deviceId = SystemInfo.deviceUniqueIdentifier;
		Debug.Log("TalkingData GetDeviceId deviceId=" + deviceId);
		return deviceId;
	}
}
