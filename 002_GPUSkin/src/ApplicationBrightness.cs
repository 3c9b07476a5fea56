/*
 * Sets and reads the brightness of the current Android window through the Unity player's current
 * activity and the window attributes' screenBrightness field. It relies on Android Java classes,
 * so it needs an Android player.
 */
using UnityEngine;

public static class ApplicationBrightness
{
	public static void SetApplicationBrightnessTo(float Brightness)
	{
		AndroidJavaObject Activity = null;
		AndroidJavaClass UnityPlayerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		Activity = UnityPlayerClass.GetStatic<AndroidJavaObject>("currentActivity");
		// Window attributes are changed on the Android UI thread, so the change is posted there
		// and can take effect after this method returns.
		Activity.Call("runOnUiThread", new AndroidJavaRunnable(() => {
		    AndroidJavaObject layoutParamsObject=null;
		    AndroidJavaObject window = Activity.Call<AndroidJavaObject>("getWindow");
		    layoutParamsObject = window.Call<AndroidJavaObject>("getAttributes");
		    // Android treats values from 0 to 1 as a brightness level, and a negative value as the
		    // preferred default.
		    layoutParamsObject.Set<float>("screenBrightness", Brightness);
		    window.Call("setAttributes", layoutParamsObject);
		}));
	}
	
	public static float GetApplicationBrightness()
	{
	    AndroidJavaClass UnityPlayerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject Activity = UnityPlayerClass.GetStatic<AndroidJavaObject>("currentActivity");
		AndroidJavaObject window = Activity.Call<AndroidJavaObject>("getWindow");
		AndroidJavaObject layoutParamsObject = window.Call<AndroidJavaObject>("getAttributes");
		
		// 获取亮度
		return layoutParamsObject.Get<float>("screenBrightness");
	}
}
