// Stand-in for Unity's Java bridge (AndroidJavaClass, AndroidJavaObject) and for the Android device
// behind it, which is not rebuilt: it answers only the calls that the game's classes make, with the
// display that the host sets, and prints and keeps each vibration it is asked for.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		internal readonly string className;
		internal readonly Dictionary<string, object> fields = new Dictionary<string, object>();

		/// <summary>
		/// The constructor arguments are ignored here, whereas Unity passes them to the Java
		/// class's constructor.
		/// </summary>
		public AndroidJavaObject(string className, params object[] args)
		{
			this.className = className;
		}

		public T Get<T>(string fieldName)
		{
			return (T)fields[fieldName];
		}

		public T GetStatic<T>(string fieldName)
		{
			return (T)AndroidDevice.Answer(className, fieldName, new object[0]);
		}

		public T Call<T>(string methodName, params object[] args)
		{
			return (T)AndroidDevice.Answer(className, methodName, args);
		}

		public void Call(string methodName, params object[] args)
		{
			AndroidDevice.Answer(className, methodName, args);
		}

		/// <summary>
		/// Disposing does nothing in this stub, unlike Unity, which releases the Java reference.
		/// </summary>
		public void Dispose()
		{
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className)
		{
		}
	}

	public static class AndroidDevice
	{
		static int widthPixels, heightPixels, densityDpi;
		static float xdpi;

		// Each vibrate call received, as it was made.
		public static readonly List<string> vibrations = new List<string>();

		public static void SetDisplay(int widthPixels, int heightPixels, int densityDpi, float xdpi)
		{
			AndroidDevice.widthPixels = widthPixels;
			AndroidDevice.heightPixels = heightPixels;
			AndroidDevice.densityDpi = densityDpi;
			AndroidDevice.xdpi = xdpi;
		}

		/// <summary>
		/// Any member not listed here throws, whereas Unity would reach the real Java member.
		/// </summary>
		internal static object Answer(string className, string member, object[] args)
		{
			switch (className + "." + member)
			{
				case "com.unity3d.player.UnityPlayer.currentActivity":
					return new AndroidJavaObject("android.app.Activity");
				case "android.app.Activity.getResources":
					return new AndroidJavaObject("android.content.res.Resources");
				case "android.content.res.Resources.getDisplayMetrics":
					AndroidJavaObject metrics = new AndroidJavaObject("android.util.DisplayMetrics");
					metrics.fields["widthPixels"] = widthPixels;
					metrics.fields["heightPixels"] = heightPixels;
					metrics.fields["densityDpi"] = densityDpi;
					metrics.fields["xdpi"] = xdpi;
					return metrics;
				case "android.app.Activity.getSystemService" when "vibrator".Equals(args[0]):
					return new AndroidJavaObject("android.os.Vibrator");
				case "android.os.Vibrator.vibrate":
					string call = "vibrate(" + string.Join(", ", args.Select(a => a is long[] pattern ? "[" + string.Join(", ", pattern) + "]" : a)) + ")";
					vibrations.Add(call);
					Debug.Log(call);
					return null;
			}
			throw new InvalidOperationException("the stand-in device has no " + className + "." + member);
		}
	}
}
