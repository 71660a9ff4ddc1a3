using UnityEngine;

/// <summary>
/// The game's tablet and levels, as Unity's player would load them. Scenes are not written: each
/// builder makes only the objects that the scripts look up or need, under the names they use, with
/// the values that the Inspector would hold. Art is blank placeholder sprites.
/// </summary>
public static class Levels
{
	// A 1280 x 800 tablet at 160 dpi.
	public static void SetUpTablet()
	{
		Application.platform = RuntimePlatform.Android;
		AndroidDevice.SetDisplay(1280, 800, 160, 160);
		Screen.width = 1280;
		Screen.height = 800;
		Screen.dpi = 160;
	}

	// server is the study's server, e.g. http://127.0.0.1:8080; the scripts' own addresses are never called.
	public static void Register(string server)
	{
		Engine.AddLevel("DHR", () =>
		{
			DHRLevelChanger level = BuildDHR<DHRLevelChanger>();
			level.url = server + "/researchProject/uploadDHR.php";
			level.rocket = Rocket("MonsterRocket");
			level.rocketPlayer = Rocket("PlayerRocket");
		});
		Engine.AddLevel("DHR2", () => BuildDHR<DHRLevelChanger2>());
		Engine.AddLevel("DHR3", () => BuildDHR<DHRLevelChanger3>());
		Engine.AddLevel("Menu", () =>
		{
			GameObject camera = new GameObject("Main Camera");
			camera.transform.position = new Vector3(0, 0, -10);
			camera.AddComponent<Camera>().orthographicSize = 5;
			GameObject about = SpriteObject("AboutButton", 0, -3, 2, 1);
			about.AddComponent<BoxCollider2D>().size = new Vector2(2, 1);
			about.AddComponent<About>();
			new GameObject("Music").AddComponent<BackgroundMusic2>();
			SpriteObject("StartAreaBlock", 0, 0, 1, 1).AddComponent<BlockSpawnerStartArea>();
			SpriteObject("TargetBlock", 0, 0, 1, 1).AddComponent<BlockSpawnerTarget>();
		});
		Engine.AddLevel("Highscore", () =>
		{
			uploadToServer upload = new GameObject("Uploader").AddComponent<uploadToServer>();
			upload.deathCaller = 1;
			upload.url = server + "/researchProject/upload.php";
		});
	}

	// The objects of the DHR level and its two pretests, and the level's script on an object with
	// a renderer of its own.
	static T BuildDHR<T>() where T : MonoBehaviour
	{
		SpriteObject("ControlCube", -8, 0, 0.3f, 0.3f);
		SpriteObject("VConditionCube", -8, 2, 0.3f, 0.3f);
		SpriteObject("startingArea", -6, 0, 1, 1);
		SpriteObject("TargetArea", 0, 0, 1, 1);
		SpriteObject("Wisp", 4, 0, 1, 1);
		SpriteObject("AmmoIcon", -7, 4, 1, 1);
		SpriteObject("LivesIcon", -5, 4, 1, 1);
		SpriteObject("ShieldMonsterIcon", 6, 4, 1, 1);
		foreach (string name in new[] { "AudioHolder", "AudioHolderMiss", "DeathAudio", "MonDeathAudio" })
		{
			new GameObject(name).AddComponent<AudioSource>();
		}
		foreach (string name in new[] { "ExplosionEffect", "ExplosionEffect1" })
		{
			GameObject effect = new GameObject(name);
			effect.AddComponent<Renderer>();
			effect.AddComponent<ParticleSystem>();
		}
		new GameObject("Music").AddComponent<BackgroundMusic>();

		dynamic level = SpriteObject("LevelChanger", 0, -4, 1, 1).AddComponent<T>();
		level.Ammos = Sprites("Ammo", 3);
		level.lives = Sprites("Lives", 5);
		level.monsterLives = Sprites("Monster", 8);
		// Target and start-area sizes in millimetres, across the size bands of targetSizeCalc.
		level.TS1 = 3f;
		level.TS2 = 6f;
		level.TS3 = 9f;
		level.TS4 = 12f;
		level.TS5 = 20f;
		level.TS6 = 30f;
		level.TS7 = 45f;
		level.saSize = 2f;
		return level;
	}

	static GameObject SpriteObject(string name, float x, float y, float width, float height)
	{
		GameObject go = new GameObject(name);
		go.transform.position = new Vector3(x, y, 0);
		go.AddComponent<SpriteRenderer>().sprite = new Sprite(name, new Vector2(width, height));
		return go;
	}

	// A prefab: Unity keeps it out of the scene; here it waits, unmoved, below the screen.
	static Rigidbody2D Rocket(string name)
	{
		return SpriteObject(name, 0, -20, 0.5f, 0.2f).AddComponent<Rigidbody2D>();
	}

	static Sprite[] Sprites(string name, int count)
	{
		Sprite[] sprites = new Sprite[count];
		for (int i = 0; i < count; i++)
		{
			sprites[i] = new Sprite(name + i, new Vector2(1, 1));
		}
		return sprites;
	}
}
