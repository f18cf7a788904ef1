// Stand-in for the Android billing SDK's Java class com.tom.pkgame.MainActivity ("TomPay"), reached
// from the scripts through AndroidJavaClass. No payment can be made here: every TomPay call is
// answered UNPAID, with the code's failure answer 10 + (code - 60) sent as OnBillingResult to the
// object Control. Nothing here ever answers paid (code - 60); only a test may send that itself.
using UnityEngine;

namespace com.tom.pkgame
{
	public class MainActivity
	{
		public static void Init(AndroidJavaObject activity)
		{
			Debug.Log("TomPay Init");
		}

		public static void TomPay(AndroidJavaObject activity, int code)
		{
			string answer = (10 + (code - 60)).ToString();
			Debug.Log("TomPay code=" + code + ": not paid, answers " + answer);
			com.unity3d.player.UnityPlayer.UnitySendMessage("Control", "OnBillingResult", answer);
		}
	}
}
