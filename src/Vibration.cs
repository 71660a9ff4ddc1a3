using UnityEngine;

/// <summary>
/// Vibrates the tablet through Android's vibrator service. Off Android it does nothing.
/// </summary>
public static class Vibration {

	public static void Vibrate (long milliseconds)
	{
		CallVibrator (milliseconds);
	}

	// repeat is the index in pattern to repeat from, or -1 to play it once.
	public static void Vibrate (long[] pattern, int repeat)
	{
		CallVibrator (pattern, repeat);
	}

	static void CallVibrator (params object[] args)
	{
		if (Application.platform != RuntimePlatform.Android)
		{
			return;
		}
		using (AndroidJavaClass unityPlayer = new AndroidJavaClass ("com.unity3d.player.UnityPlayer"))
		using (AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject> ("currentActivity"))
		using (AndroidJavaObject vibrator = activity.Call<AndroidJavaObject> ("getSystemService", "vibrator"))
		{
			vibrator.Call ("vibrate", args);
		}
	}
}
