/*
 * Drives each job of the game through Game's Play and Do and asserts what a player or the server
 * would see: sprites, shown renderers, printed sounds and bursts, vibrations, loaded level names,
 * PlayerPrefs and upload queries. Play resets the engine and PlayerPrefs, so each block starting
 * with Play begins afresh. Every action runs in frames of 0.02 s, so the waits and times asserted
 * here are counts of frames.
 */
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>
/// One test a job of the game, each asserting what that job must show.
/// </summary>
public class Jobs : Game
{
	/// <summary>
	/// Miss drags from the start area at x = -6 to x = 3 and releases. HitTarget releases at -2.54,
	/// where the first hit's explosion is asserted below, then waits 0.2 s, ten frames.
	/// </summary>
	static readonly string[] Miss = { "drag -6", "drag 3", "release" };
	static readonly string[] HitTarget = { "drag -6", "drag -2.54", "release", "wait 0.2" };

	[Fact]
	public void AboutButtonLoadsAboutOnlyWhenTouched()
	{
		// Through the stub camera (size 5, aspect 1.6), tap 100 100 maps to world (-6.75, -3.75),
		// outside the 2 x 1 button at (0, -3). Tap 640 160 maps to (0, -3), the button's centre.
		Play("Menu", "tap 100 100");
		Assert.Equal("Menu", Application.loadedLevelName);
		Do("tap 640 160");
		Assert.Equal("About", Application.loadedLevelName);
	}

	[Fact]
	public void MusicIsKeptOnceAcrossLevelsAndDroppedInDHRAtFourLives()
	{
		Play("DHR", "wait 0.02");
		BackgroundMusic kept = BackgroundMusic.Instance;
		// The reload builds a second Music object; two frames later only the first instance is
		// left.
		Application.LoadLevel("DHR");
		Do("wait 0.04");
		Assert.Equal(new[] { kept }, Object.FindObjectsOfType<BackgroundMusic>());

		Play("DHR", "pref LivesDHR 4", "wait 0.02");
		Assert.Empty(Object.FindObjectsOfType<BackgroundMusic>());
	}

	[Fact]
	public void SecondMusicCopyIsRemovedOnItsFirstUpdate()
	{
		Play("Menu", "wait 0.02");
		BackgroundMusic2 kept = BackgroundMusic2.Instance;
		Application.LoadLevel("Menu");
		Do("wait 0.04");
		Assert.Equal(new[] { kept }, Object.FindObjectsOfType<BackgroundMusic2>());
	}

	[Fact]
	public void StartAreaBlockFollowsTheCamerasTopRightCorner()
	{
		// Orthographic size 5 on a 1280 x 800 screen: the corner is (8, 5); the block is 1 x 1.
		Play("Menu", "wait 0.02");
		Assert.Equal(new Vector3(8.5f, 3.5f, -10), Find("StartAreaBlock").transform.position);
		Find("Main Camera").transform.position = new Vector3(1, 2, -10);
		Do("wait 0.02");
		// Moving the camera by (1, 2) moves the block by the same amount on the next frame.
		Assert.Equal(new Vector3(9.5f, 5.5f, -10), Find("StartAreaBlock").transform.position);
	}

	[Fact]
	public void TargetBlockStandsItsWidthInsideTheCorner()
	{
		Play("Menu", "wait 0.02");
		// The x of 7 is the corner's 8 less the block's width of 1.
		Assert.Equal(new Vector3(7, 3.5f, -10), Find("TargetBlock").transform.position);
	}

	[Fact]
	public void StartAreaArmsTheTaskOnceAndPlacesTheTarget()
	{
		Play("DHR");
		Do(HitTarget);
		Do("drag -6.7");
		Assert.False(Shown("TargetArea"));
		Do("drag -6", "wait 0.1");
		Transform target = Find("TargetArea").transform;
		Assert.True(Shown("TargetArea"));
		// Task 2 (6 mm) at 160 dpi: 160 / 0.3937 / 6 / 100 * 1.415; the offset adds 2 mm and 9 mm
		// likewise: 2.82449 + 0.63895.
		Assert.Equal(0.9584, target.localScale.x, 3);
		Assert.Equal(-6 + 3.46344, target.position.x, 3);
		// The timer started on the first frame in the start area, 7 frames before the release.
		Do("drag -2.54", "release");
		Match upload = Regex.Match(Uploads.Last(), "&task=Task2&time=([^&]+)&");
		Assert.Equal(0.14, double.Parse(upload.Groups[1].Value, CultureInfo.InvariantCulture), 3);
	}

	[Fact]
	public void HitAdvancesTheMonsterFiresTheRocketAndUploads()
	{
		Play("DHR", "pref ID 3");
		Do(Miss);
		Do("drag -6", "drag -2.54", "release", "wait 0.5");
		Assert.Contains("Hit", Output);
		Assert.Equal("Monster1", SpriteOf("ShieldMonsterIcon"));
		Assert.Equal("Ammo0", SpriteOf("AmmoIcon"));
		Assert.False(Shown("TargetArea"));
		Assert.Equal(new Vector3(-2.54f, 0, -11), Find("ExplosionEffect").transform.position);
		Assert.Contains("burst: ExplosionEffect\nsound: AudioHolder\nvibrate(200)", Output);
		// One vibration comes from the miss and one from the hit.
		Assert.Equal(new[] { "vibrate(200)", "vibrate(200)" }, AndroidDevice.vibrations);
		// The hit is sent with the misses before it.
		Assert.Matches(@"^/researchProject/uploadDHR\.php\?name=3&gameType=DHR&task=Task1&time=[\d.]+&error=false&errorCount=1&lives=0$", Uploads.Last());
	}

	[Fact]
	public void ReleaseAwayFromTargetAndStartAreaIsAMiss()
	{
		Play("DHR", "drag -6", "drag -6.3", "release");
		Assert.DoesNotContain("Fail hit", Output);
		Assert.Empty(AndroidDevice.vibrations);
		Assert.Empty(Uploads);

		// Releasing at x = 3 is a miss. It gives one vibration, the Ammo1 sprite and one upload
		// with error=true.
		Do("drag 3", "release");
		Assert.Equal(new[] { "vibrate(200)" }, AndroidDevice.vibrations);
		Assert.Equal("Ammo1", SpriteOf("AmmoIcon"));
		Assert.Contains("sound: AudioHolderMiss", Output);
		Assert.Matches(@"^/researchProject/uploadDHR\.php\?name=0&gameType=DHR&task=Task1&time=[\d.]+&error=true&errorCount=1&lives=0$", Uploads.Single());
	}

	[Fact]
	public void ThirdMissSkipsTheTaskAndTheMonsterTakesALife()
	{
		Play("DHR");
		Do(Miss);
		Do(Miss);
		Do(Miss);
		Do("wait 0.5");
		Assert.Equal("vibrate([0, 500, 200, 500], -1)", AndroidDevice.vibrations.Last());
		// Three misses print only two miss sounds; the third plays the death burst and sound
		// instead.
		Assert.Equal(2, Count(Output, "sound: AudioHolderMiss"));
		Assert.Contains("burst: ExplosionEffect1\nsound: DeathAudio", Output);
		Assert.True(Find("ExplosionEffect1").transform.position.x < -6);
		Assert.Equal("Lives1", SpriteOf("LivesIcon"));
		Assert.Equal("Ammo0", SpriteOf("AmmoIcon"));
		Assert.EndsWith("&errorCount=3&lives=1", Uploads.Last());
		Assert.Null(Find("MonsterRocket(Clone)"));

		Do(Miss);
		// The skipped task leaves Task2 next, with the error count back at 1.
		Assert.Matches(@"&task=Task2&time=[\d.]+&error=true&errorCount=1&lives=1$", Uploads.Last());
	}

	[Fact]
	public void FifthLifeLostEndsTheGameByID()
	{
		Play("DHR", "pref ID 2", "pref LivesDHR 4");
		Do(Miss);
		Do(Miss);
		Do(Miss);
		Do("wait 0.5");
		Assert.Equal("Highscore", Application.loadedLevelName);
		Assert.Equal(5, PlayerPrefs.GetInt("LivesDHR"));

		// An ID of 2 ends at Highscore, while an ID of 3 goes to the questionnaire on the first
		// frame; after PlayedLastLevel is set, the next DHR load goes to Highscore.
		Play("DHR", "pref ID 3", "pref LivesDHR 5", "wait 0.02");
		Assert.Equal("questionnaire", Application.loadedLevelName);
		Assert.Equal(1, PlayerPrefs.GetInt("PlayedLastLevel"));
		Application.LoadLevel("DHR");
		Do("wait 0.04");
		Assert.Equal("Highscore", Application.loadedLevelName);
	}

	[Fact]
	public void SeventhHitKillsTheMonsterAndReloadsDHR()
	{
		Play("DHR", "pref LivesDHR 2");
		// Monster holds eight sprites, and the seventh hit kills the monster.
		for (int i = 0; i < 7; i++)
		{
			Do(HitTarget);
		}
		Assert.Contains("sound: MonDeathAudio", Output);
		Assert.False(Find("Wisp").GetComponent<SpriteRenderer>().enabled);
		// MonsterKills is still 0 after 1.2 s and becomes 1 by 1.3 s.
		Do("wait 1.2");
		Assert.Equal(0, PlayerPrefs.GetInt("MonsterKills"));
		Do("wait 0.1");
		Assert.Equal(1, PlayerPrefs.GetInt("MonsterKills"));
		Assert.Equal(2, Count(Output, "level: DHR\n"));
		Assert.Equal("Lives2", SpriteOf("LivesIcon"));
		Assert.True(Shown("Wisp"));
	}

	[Fact]
	public void StartAreaSizeFollowsTheTabletsDensity()
	{
		// 2 mm at 160 dpi, in the band up to 3.03 mm: 160 / 0.3937 / 2 / 100 * 1.39.
		Play("DHR", "wait 0.02");
		Assert.Equal(2.8245, Find("startingArea").transform.localScale.x, 3);
	}

	[Fact]
	public void PretestLogsStartAndStopAndLoadsDHR3()
	{
		// Just past the start zone's drawn edge (2 mm: 0.098 wide) the target is missed.
		Play("DHR2", "drag -6", "drag -5.93");
		Assert.Equal("Ammo1", SpriteOf("AmmoIcon"));

		File.Delete("pretest.txt");
		Play("DHR2", "drag -6", "drag 4.16");
		Assert.Equal(new[] { " ", "Task1 Start 0.04 ", "Task1 Stop 0.02" }, File.ReadAllLines("pretest.txt"));

		Do("drag -6", "drag 0", "drag -6", "drag 0", "drag -6", "drag 0");
		Assert.Equal("Lives1", SpriteOf("LivesIcon"));
		// Tasks 3 to 7 each log a stop, but Task2, lost to the three misses, never does.
		for (int task = 3; task <= 7; task++)
		{
			Do("drag -6", "drag 4.16");
		}
		Assert.DoesNotContain("Task2 Stop", File.ReadAllText("pretest.txt"));
		Assert.Contains("Task7 Stop", File.ReadAllText("pretest.txt"));
		Do("drag -6");
		Assert.Equal("DHR3", Application.loadedLevelName);
	}

	[Fact]
	public void SecondPretestLoadsHighscoreAfterTheSeventhTarget()
	{
		Play("DHR3", "drag -6", "drag -5.93");
		Assert.Equal("Ammo1", SpriteOf("AmmoIcon"));

		File.Delete("pretest.txt");
		Play("DHR3");
		for (int task = 1; task <= 7; task++)
		{
			Do("drag -6", "drag 4.16");
		}
		Assert.Equal(7, Count(File.ReadAllText("pretest.txt"), " Stop "));
		Do("drag -6");
		Assert.Equal("Highscore", Application.loadedLevelName);
	}

	[Fact]
	public void HighscoreIsUploadedOnce()
	{
		Play("Highscore", "pref HighScore 42", "wait 0.02");
		Assert.Equal(new[] { "/researchProject/upload.php?name=Test&score=42" }, Uploads);
		uploadToServer upload = Object.FindObjectsOfType<uploadToServer>().Single();
		Assert.Equal(0, upload.deathCaller);
		// The first upload left deathCaller at 0 (Levels set it to 1), so calling Start again
		// sends nothing.
		upload.Start();
		Assert.Single(Uploads);
	}
}
