/*
 * Runs seven timed trials in which a control cube is moved from a start area to a goal placed to
 * its right, with both sized against the physical screen width, and appends each trial's start and
 * stop times to a text file. Start finds the scene objects by name, computes the scale factor and
 * sizes the start area and goal. Each frame, Update checks for a hit on the armed goal, then for a
 * miss when the cube is outside the start area, and finally, while the cube is inside the start
 * area, arms the goal for the current trial. The counters taskNumber, failCounter and livesCounter
 * are shared by these steps and drive the ammo, lives and monster icons. Once taskNumber reaches 8
 * and the cube is back in the start area, the scene named Highscore is loaded.
 */
using UnityEngine;
using UnityEngine.UI;
using System.IO; 

public class DHRLevelChanger3 : MonoBehaviour 
{
	public SpriteRenderer AmmoHolder;
	public Sprite[] Ammos;
	public SpriteRenderer livesHolder;
	public Sprite[] lives;
	public SpriteRenderer monsterLivesHolder;
	public Sprite[] monsterLives;
	private GameObject cCube;
	private GameObject vCube;
	private GameObject goalCube;
	private GameObject saCube;
	private GameObject aHolder;
	private GameObject monsterSprite;
	private GameObject eksplosionEffect;
	/// <summary>
	/// Current trial: 0 before the cube first sits in the start area, 1 to 7 during trials, and 8
	/// once the seventh is counted. It goes up on a hit or on every third miss.
	/// </summary>
	public int taskNumber;
	/// <summary>
	/// Misses on the current trial. It goes back to 0 on a hit, and also when it reaches 3.
	/// </summary>
	public int failCounter;
	/// <summary>
	/// Trials given up after three misses; LivesChanger has sprites only for 0 to 4.
	/// </summary>
	public int livesCounter;
	public int monsterLivesCounter;
	/// <summary>
	/// Goal widths for trials 1 to 7. Each is divided by scaleFactor to get the goal cube's x
	/// scale.
	/// </summary>
	public float TS1; 						
	public float TS2; 						
	public float TS3; 	
	public float TS4; 						
	public float TS5; 						
	public float TS6; 						
	public float TS7; 	
	public float saSize;					//Starting Area Size
	/// <summary>
	/// Unscaled width of the armed goal. Update divides it by scaleFactor when it tests for a hit.
	/// </summary>
	private float currentSize;				
	/// <summary>
	/// Set when a goal is armed and cleared on a hit or when the cube leaves the start area. Both
	/// the hit check and the miss check depend on it.
	/// </summary>
	private bool taskActive;				
	private string currentTask;
	/// <summary>
	/// How far right of the control cube a new goal is placed: half of scaleFactor.
	/// </summary>
	private float targetOffset;
	/// <summary>
	/// Time.time at the latest frame the goal was armed.
	/// </summary>
	private float timer;
	/// <summary>
	/// Seconds from arming to hit, written to the stop record.
	/// </summary>
	private float timerStop;
	/// <summary>
	/// Screen width in centimetres, from targetSizeCalc.
	/// </summary>
	private float scaleFactor;
	/// <summary>
	/// File that start and stop records are appended to.
	/// </summary>
	public string path = @"D:\pretest.txt";

	void Start () 
	{
		AmmoHolder = GameObject.Find("AmmoIcon").GetComponent<SpriteRenderer>();
		livesHolder = GameObject.Find ("LivesIcon").GetComponent<SpriteRenderer>();
		monsterLivesHolder = GameObject.Find ("ShieldMonsterIcon").GetComponent<SpriteRenderer>();
		// Depends on monsterLivesHolder, found just above; it shows the first monster sprite.
		MonsterLivesChanger (0);
		cCube = GameObject.Find("ControlCube");
		vCube = GameObject.Find ("VConditionCube");
		goalCube = GameObject.Find ("TargetArea");
		saCube = GameObject.Find ("startingArea");
		aHolder = GameObject.Find ("AudioHolder");
		eksplosionEffect = GameObject.Find ("ExplosionEffect");
		eksplosionEffect.GetComponent<Renderer>().enabled = true;
		monsterSprite = GameObject.Find ("Wisp");
		scaleFactor = targetSizeCalc ();							// Size Calc for logarithmic Fitts Law
		currentSize = saSize / scaleFactor;
		goalCube.transform.localScale = new Vector3(TS1 / scaleFactor, goalCube.transform.localScale.y, goalCube.transform.localScale.z);
		saCube.transform.localScale = new Vector3(saSize / scaleFactor, saCube.transform.localScale.y, saCube.transform.localScale.z);
		goalCube.GetComponent<Renderer>().enabled = false;
		taskActive = false;
		timer = 0.00f;
		currentTask = "NoTask";
		// Example: on a screen 6.35 cm wide the offset is about 3.18, so goals appear that far
		// right of the cube.
		targetOffset = scaleFactor / 2;
		vCube.GetComponent<Renderer> ().enabled = false;
		// Moves the monster right by the same offset and gives it the goal's y and z.
		monsterSprite.transform.position = new Vector3 (monsterSprite.transform.position.x + targetOffset,goalCube.transform.position.y,goalCube.transform.position.z);
		// Android has no D: drive: the file goes to the app's own data folder there.
		if (Application.platform == RuntimePlatform.Android)
			path = Path.Combine (Application.persistentDataPath, "pretest.txt");
	}

	/// <summary>
	/// The parameter shadows the field, so only the sprite changes. Counts 0 to 2 select Ammos[0]
	/// to Ammos[2], so the array needs three entries, and anything else, such as 3, clears the
	/// icon.
	/// </summary>
	public void AmmoChanger (int failCounter)
	{
		switch (failCounter) 
		{
		case 0:
			AmmoHolder.sprite = Ammos [0];
			break;
		case 1:
			AmmoHolder.sprite = Ammos [1];
			break;
		case 2:
			AmmoHolder.sprite = Ammos [2];
			break;
		default:
			AmmoHolder.sprite = null;
			break;
		}
	}

	/// <summary>
	/// Counts 0 to 4 select lives[0] to lives[4], so five sprites are needed; 5 or more clears the
	/// icon.
	/// </summary>
	public void LivesChanger (int livesCounter)
	{
		switch (livesCounter) 
		{
		case 0:
			livesHolder.sprite = lives [0];
			break;
		case 1:
			livesHolder.sprite = lives [1];
			break;
		case 2:
			livesHolder.sprite = lives [2];
			break;
		case 3:
			livesHolder.sprite = lives [3];
			break;
		case 4:
			livesHolder.sprite = lives [4];
			break;
		default:
			livesHolder.sprite = null;
			break;
		}
	}

	/// <summary>
	/// Update passes taskNumber - 1 when it arms a trial. Stage 7 also loads the scene Highscore,
	/// and any value outside 0 to 7, such as the 8 sent on the last hit, clears the icon.
	/// </summary>
	public void MonsterLivesChanger (int monsterLivesCounter)
	{
		switch (monsterLivesCounter) 
		{
		case 0:
			monsterLivesHolder.sprite = monsterLives [0];
			break;
		case 1:
			monsterLivesHolder.sprite = monsterLives [1];
			break;
		case 2:
			monsterLivesHolder.sprite = monsterLives [2];
			break;
		case 3:
			monsterLivesHolder.sprite = monsterLives [3];
			break;
		case 4:
			monsterLivesHolder.sprite = monsterLives [4];
			break;
		case 5:
			monsterLivesHolder.sprite = monsterLives [5];
			break;
		case 6:
			monsterLivesHolder.sprite = monsterLives [6];
			break;
		case 7:
			monsterLivesHolder.sprite = monsterLives [7];
			Application.LoadLevel ("Highscore");
			break;
		default:
			monsterLivesHolder.sprite = null;
			break;
		}
	}
		
	/// <summary>
	/// Screen width in centimetres: pixel width divided by pixels per centimetre (dpi / 2.54). The
	/// Android metrics are used when XDPI is non-zero, and Unity's Screen values otherwise.
	/// Example: 1080 / (432 / 2.54) ≈ 6.35. The result is also written to scaleFactor.
	/// </summary>
	public float targetSizeCalc()
	{
		if (DisplayMetricsAndroid.XDPI != 0) //mobile device
			scaleFactor = DisplayMetricsAndroid.WidthPixels / (DisplayMetricsAndroid.XDPI / 2.54f); 
		else //other device
			scaleFactor = Screen.width / (Screen.dpi / 2.54f);

		return scaleFactor;
	}

	/// <summary>
	/// The hit test comes before the miss test and clears taskActive, so one frame cannot count as
	/// both a hit and a miss.
	/// </summary>
	void Update () 
	{
		float sa = saCube.transform.position.x;			
		float pos = cCube.transform.position.x; 
		float taskPos = goalCube.transform.position.x;

		// Keeps the explosion on the control cube at z -10, so it plays where the hit or miss
		// happens.
		eksplosionEffect.transform.localPosition = new Vector3 (cCube.transform.position.x, cCube.transform.position.y, -10f);
		// The hit band is taskPos ± currentSize / scaleFactor, a total width of twice the goal's x
		// scale. Example: TS 2 on a 6.35 cm screen accepts ±0.315.
		if (pos > taskPos - (currentSize / scaleFactor) && pos < taskPos + (currentSize / scaleFactor) && taskActive) 
		{ 
			eksplosionEffect.GetComponent<ParticleSystem>().Play();
			gameObject.GetComponent<Renderer>().material.color = new Color32(0,255,0,1);
			Debug.Log ("Hit");
			taskNumber = taskNumber + 1;									// Counts completed targets
			taskActive = false;
			vCube.gameObject.GetComponent<Renderer>().material.color = new Color32(0,255,0,1);
			goalCube.GetComponent<Renderer>().enabled = false;				//Disables Goal
			// Measured from the last frame the cube was inside the start area, since arming resets
			// timer on every such frame.
			timerStop = Time.time - timer;									
			failCounter = 0;
			AmmoChanger (failCounter);
			// The eighth count sends 8, which clears the monster icon; the scene is loaded later,
			// through stage 7.
			if (taskNumber == 8)
				MonsterLivesChanger (8);

			// The first WriteLine closes the open start line, so each hit leaves a start line
			// followed by a stop line.
			using (StreamWriter writer = File.AppendText( path ))			// Writes data to txt file
			{
				writer.WriteLine(" ");
				writer.WriteLine(currentTask + "Stop " + timerStop);
			}
		}

		else 
		{
			if (!taskActive)												//Sets Goal Cube red when there is no active task
			{
				vCube.gameObject.GetComponent<Renderer>().material.color = new Color32(255,0,0,1);
				goalCube.gameObject.GetComponent<Renderer>().material.color = new Color32(255,0,0,1);
			}
			if (taskActive)
				vCube.gameObject.GetComponent<Renderer>().material.color = new Color32(0,0,0,1);
		}
		// The first frame outside the start area decides the trial: in the hit band it is a hit,
		// anywhere else a miss. After a miss taskNumber stays the same, so going back to the start
		// area arms the same trial again.
		if (!(pos > sa - saSize/scaleFactor/2 && pos < sa + saSize/scaleFactor/2)) 		// Fail hit
		{
			if (taskActive) 
			{
				eksplosionEffect.GetComponent<ParticleSystem>().Play();
				Debug.Log ("Fail hit");
				aHolder.GetComponent<AudioSource> ().Play ();

				currentTask = "noTask";
				goalCube.GetComponent<Renderer> ().enabled = false;				// Disables Goal	
				taskActive = false;												
				Debug.Log("FailCounter: " + failCounter);


				if (!taskActive) 
				{
					failCounter = failCounter + 1;							
					AmmoChanger (failCounter);
				}
				// A third miss gives up the trial and counts it, advances the lives icon and
				// refills the ammo. Example: on trial 5, failCounter reaching 3 moves to trial 6
				// and raises livesCounter by one.
				if (failCounter == 3) 				//Monster hit
				{
					taskNumber = taskNumber + 1;		//counts completed task
					livesCounter = livesCounter + 1;
					LivesChanger (livesCounter);
					failCounter = 0;
					AmmoChanger (failCounter);
				}
			}
		}

		// While the cube stays inside, the goal for taskNumber is armed again every frame: timer
		// restarts and another start record is appended on each of those frames.
		if (pos > sa - saSize/scaleFactor/2 && pos < sa + saSize/scaleFactor/2)
		{///////////////////Task 1
			// Turns the initial 0 into 1, so the first visit arms trial 1.
			if (taskNumber == 0) {
				taskNumber = 1;
			}
			// Each trial block sizes the goal from its TS value, places it targetOffset right of
			// the cube, and shows monster stage taskNumber - 1.
			if (taskNumber == 1) 
			{
				goalCube.transform.localScale = new Vector3 (TS1 / scaleFactor, goalCube.transform.localScale.y, goalCube.transform.localScale.z);
				// Stored unscaled; the hit test applies scaleFactor.
				currentSize = TS1;
				goalCube.transform.position = new Vector3 (cCube.transform.position.x + targetOffset, goalCube.transform.position.y, goalCube.transform.position.z);
				goalCube.GetComponent<Renderer> ().enabled = true;
				taskActive = true;
				currentTask = "Task1 ";
				Debug.Log ("Task 1");
				timer = Time.time;
				MonsterLivesChanger (0);
				using (StreamWriter writer1 = File.AppendText (path))		//Writes data to txt file
				{
					writer1.WriteLine (" ");
					writer1.Write (currentTask + "Start ");
					writer1.Write (timer);
				}
			}
		///////////////////Task 2
			if (taskNumber == 2) 
			{
				goalCube.transform.localScale = new Vector3 (TS2 / scaleFactor, goalCube.transform.localScale.y, goalCube.transform.localScale.z);
				currentSize = TS2;
				goalCube.transform.position = new Vector3 (cCube.transform.position.x + targetOffset, goalCube.transform.position.y, goalCube.transform.position.z);
				goalCube.GetComponent<Renderer> ().enabled = true;
				taskActive = true;
				currentTask = "Task2 ";
				Debug.Log ("Task 2");
				timer = Time.time;
				MonsterLivesChanger (1);
				using (StreamWriter writer2 = File.AppendText (path))
				{
					writer2.WriteLine (" ");
					writer2.Write (currentTask + "Start ");
					writer2.Write (timer);
				}
			}
		///////////////////Task 3
			if (taskNumber == 3) 
			{
				goalCube.transform.localScale = new Vector3 (TS3 / scaleFactor, goalCube.transform.localScale.y, goalCube.transform.localScale.z);
				currentSize = TS3;
				goalCube.transform.position = new Vector3 (cCube.transform.position.x + targetOffset, goalCube.transform.position.y, goalCube.transform.position.z);
				goalCube.GetComponent<Renderer> ().enabled = true;
				taskActive = true;
				currentTask = "Task3 ";
				Debug.Log ("Task 3");
				timer = Time.time;
				MonsterLivesChanger (2);
				using (StreamWriter writer3 = File.AppendText (path))
				{
					writer3.WriteLine (" ");
					writer3.Write (currentTask + "Start ");
					writer3.Write (timer);
				}
			}
			///////////////////Task 4
			if (taskNumber == 4) 
			{
				goalCube.transform.localScale = new Vector3 (TS4 / scaleFactor, goalCube.transform.localScale.y, goalCube.transform.localScale.z);
				currentSize = TS4;
				goalCube.transform.position = new Vector3 (cCube.transform.position.x + targetOffset, goalCube.transform.position.y, goalCube.transform.position.z);
				goalCube.GetComponent<Renderer> ().enabled = true;
				taskActive = true;
				currentTask = "Task4 ";
				Debug.Log ("Task 4");
				timer = Time.time;
				MonsterLivesChanger (3);
				using (StreamWriter writer4 = File.AppendText (path))
				{
					writer4.WriteLine (" ");
					writer4.Write (currentTask + "Start ");
					writer4.Write (timer);
				}
			}
			///////////////////Task 5
			if (taskNumber == 5) 
			{
				goalCube.transform.localScale = new Vector3 (TS5 / scaleFactor, goalCube.transform.localScale.y, goalCube.transform.localScale.z);
				currentSize = TS5;
				goalCube.transform.position = new Vector3 (cCube.transform.position.x + targetOffset, goalCube.transform.position.y, goalCube.transform.position.z);
				goalCube.GetComponent<Renderer> ().enabled = true;
				taskActive = true;
				currentTask = "Task5 ";
				Debug.Log ("Task 5");
				timer = Time.time;
				MonsterLivesChanger (4);
				using (StreamWriter writer5 = File.AppendText (path))
				{
					writer5.WriteLine (" ");
					writer5.Write (currentTask + "Start ");
					writer5.Write (timer);
				}
			}
			///////////////////Task 6
			if (taskNumber == 6) 
			{
				goalCube.transform.localScale = new Vector3 (TS6 / scaleFactor, goalCube.transform.localScale.y, goalCube.transform.localScale.z);
				currentSize = TS6;
				goalCube.transform.position = new Vector3 (cCube.transform.position.x + targetOffset, goalCube.transform.position.y, goalCube.transform.position.z);
				goalCube.GetComponent<Renderer> ().enabled = true;
				taskActive = true;
				currentTask = "Task6 ";
				Debug.Log ("Task 6");
				timer = Time.time;
				MonsterLivesChanger (5);
				using (StreamWriter writer6 = File.AppendText (path))
				{
					writer6.WriteLine (" ");
					writer6.Write (currentTask + "Start ");
					writer6.Write (timer);
				}
			}
			///////////////////Task 7
			if (taskNumber == 7) 
			{
				goalCube.transform.localScale = new Vector3 (TS7 / scaleFactor, goalCube.transform.localScale.y, goalCube.transform.localScale.z);
				currentSize = TS7;
				goalCube.transform.position = new Vector3 (cCube.transform.position.x + targetOffset, goalCube.transform.position.y, goalCube.transform.position.z);
				goalCube.GetComponent<Renderer> ().enabled = true;
				taskActive = true;
				currentTask = "Task7 ";
				Debug.Log ("Task 7");
				timer = Time.time;
				MonsterLivesChanger (6);
				using (StreamWriter writer7 = File.AppendText (path))
				{
					writer7.WriteLine (" ");
					writer7.Write (currentTask + "Start ");
					writer7.Write (timer);
				}
			}
			// Reached once the seventh trial is counted; stage 7 shows the last monster sprite and
			// loads the scene Highscore.
			if (taskNumber == 8) 
			{
				MonsterLivesChanger (7);
			}
		}
	}		
}
