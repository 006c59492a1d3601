/*
 * Calls static methods on an Android Java bridge class, passing the current Unity activity.
 * DisplayAds calls Call with a type string and LogEvent forwards an event name. Both rely on
 * AndroidJavaClass, which works only in an Android player.
 */
using UnityEngine;

public class crosspromo : MonoBehaviour {
	
	public void DisplayAds()
	{
		string type = "q";
		AndroidJavaClass jcunity = new AndroidJavaClass("network.cusomeads.com.customads.AndrodiUnityBrigde");
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject activity = jc.GetStatic<AndroidJavaObject>("currentActivity");
		jcunity.CallStatic("Call",activity,type);
	}
	
	public void LogEvent(string name)
	{
		AndroidJavaClass jcunity = new AndroidJavaClass("network.cusomeads.com.customads.AndrodiUnityBrigde");
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject activity = jc.GetStatic<AndroidJavaObject>("currentActivity");
		jcunity.CallStatic("LogEvent",activity,name);
	}
	
}
