using UnityEngine;
using Xunit;

/// <summary>
/// The rules that the jobs rest on, related cases grouped.
/// </summary>
public class Rules : Game
{
	// Another tablet's metrics, as the protected setters allow.
	class Tablet : DisplayMetricsAndroid
	{
		public static void Set(float xdpi, int densityDpi, int widthPixels = 1280, int heightPixels = 800)
		{
			XDPI = xdpi;
			DensityDPI = densityDpi;
			WidthPixels = widthPixels;
			HeightPixels = heightPixels;
		}
	}

	[Fact]
	public void TargetSizeCalcGivesEachDensityItsFormula()
	{
		Play("DHR", "wait 0.02");
		DHRLevelChanger level = Object.FindObjectsOfType<DHRLevelChanger>()[0];
		// What was read from the device, for the tests that come after.
		float xdpi = DisplayMetricsAndroid.XDPI;
		int density = DisplayMetricsAndroid.DensityDPI, width = DisplayMetricsAndroid.WidthPixels, height = DisplayMetricsAndroid.HeightPixels;
		try
		{
			// Screen.dpi is 160, so the banded densities work from 160 / 0.3937 = 406.4 pixels a cm.
			Tablet.Set(120, 120);
			Assert.Equal(1.7875, level.targetSizeCalc(10), 4);		// 10 / 160 * 25.4 + 0.2
			Tablet.Set(160, 160);
			Assert.Equal(0.5751, level.targetSizeCalc(10), 4);		// 406.4 / 10 / 100 * 1.415
			Assert.Equal(0.1270, level.targetSizeCalc(40), 4);		// 406.4 / 40 / 100 * 1.25
			Tablet.Set(240, 240);
			Assert.Equal(6.9088, level.targetSizeCalc(1.5f), 4);	// 406.4 / 1.5 / 100 * 2.55
			Assert.Equal(1.0973, level.targetSizeCalc(10), 4);		// 406.4 / 10 / 100 * 2.7
			Tablet.Set(480, 480);
			Assert.Equal(0.9754, level.targetSizeCalc(3), 4);		// 406.4 / 3 / 100 * 0.72
			Assert.Equal(0.0969, level.targetSizeCalc(30), 4);		// 406.4 / 30 / 100 * 0.715
			Tablet.Set(320, 320);
			Assert.Equal(0.4064, level.targetSizeCalc(10), 4);		// 406.4 / 10 / 100
			Tablet.Set(200, 200);
			Assert.Equal(2.74, level.targetSizeCalc(10), 4);		// 10 / 100 * 25.4 + 0.2
			Tablet.Set(0, 0);
			Assert.Equal(20.32, level.targetSizeCalc(10), 4);		// 1280 / (160 / 2.54)
		}
		finally
		{
			Tablet.Set(xdpi, density, width, height);
		}
	}

	[Fact]
	public void HitWindowIsHalfTheTargetWidthEachSideButTheFullWidthInDHR3()
	{
		Assert.Equal(new[] { true, false }, HitJustInsideAndOutside("DHR", 0.5f, "drag -6", "release"));
		Assert.Equal(new[] { true, false }, HitJustInsideAndOutside("DHR2", 0.5f, "drag -6"));
		Assert.Equal(new[] { true, false }, HitJustInsideAndOutside("DHR3", 1, "drag -6"));
	}

	// Arms a target and tries just inside reach * its width right of its centre, then arms the
	// next and tries just outside on its left; whether each counted as a hit.
	bool[] HitJustInsideAndOutside(string level, float reach, string arm, params string[] end)
	{
		Play(level);
		bool[] hits = new bool[2];
		for (int i = 0; i < 2; i++)
		{
			Do(arm);
			Transform target = Find("TargetArea").transform;
			int before = Count(Output, "Hit");
			DragTo(target.position.x + (i == 0 ? target.localScale.x * reach - 0.01f : -target.localScale.x * reach - 0.01f));
			Do(end);
			hits[i] = Count(Output, "Hit") > before;
		}
		return hits;
	}
}
