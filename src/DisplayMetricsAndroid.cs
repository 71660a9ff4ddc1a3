using UnityEngine;

/// <summary>
/// The tablet's display metrics, read once from Android's DisplayMetrics through the Java bridge.
/// Off Android every value stays 0, which the callers take to mean "not a device".
/// </summary>
public class DisplayMetricsAndroid {

	public static float XDPI { get; protected set; }
	public static int DensityDPI { get; protected set; }
	public static int WidthPixels { get; protected set; }
	public static int HeightPixels { get; protected set; }

	static DisplayMetricsAndroid ()
	{
		if (Application.platform != RuntimePlatform.Android)
		{
			return;
		}
		using (AndroidJavaClass unityPlayer = new AndroidJavaClass ("com.unity3d.player.UnityPlayer"))
		using (AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject> ("currentActivity"))
		using (AndroidJavaObject resources = activity.Call<AndroidJavaObject> ("getResources"))
		using (AndroidJavaObject metrics = resources.Call<AndroidJavaObject> ("getDisplayMetrics"))
		{
			XDPI = metrics.Get<float> ("xdpi");
			DensityDPI = metrics.Get<int> ("densityDpi");
			WidthPixels = metrics.Get<int> ("widthPixels");
			HeightPixels = metrics.Get<int> ("heightPixels");
		}
	}
}
