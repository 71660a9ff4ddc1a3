/*
 * Runs a pointing game: the player moves a control cube from a start area onto a target sized by
 * targetSizeCalc, and each hit or miss is drawn with sprites and reported to a server. Update
 * shows the next of seven targets whenever the control cube sits in the start area, then judges
 * the cube's position when a touch ends. A hit advances the task and fires the player's rocket;
 * three misses skip the task, add a lost life and make the monster fire. Lives persist in
 * PlayerPrefs; five lost leaves for another scene, and the monster's defeat reloads this one.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class DHRLevelChanger : MonoBehaviour {

	/// <summary>
	/// Read from the "ID" key in Start, 0 when unset; it tags server requests, and its parity
	/// routes the fifth lost life.
	/// </summary>
	public int username;


	//ID Variables
	private string 
	game = "DHR", 
	IDKey = "ID";



  	//Ammo Sprites
	public SpriteRenderer AmmoHolder;
	/// <summary>
	/// Indexed 0 to 2 by failCounter in AmmoChanger.
	/// </summary>
	public Sprite[] Ammos;
	//Vibration pattern
	private int dash = 500, short_gap = 200;
	//Lives
	public SpriteRenderer livesHolder;
	/// <summary>
	/// Indexed 0 to 4 by lives lost in LivesChanger.
	/// </summary>
	public Sprite[] lives;
	/// <summary>
	/// Key for lives lost; BackgroundMusic destroys itself when it wakes in DHR with 4 stored here.
	/// </summary>
	private string livesDHR = "LivesDHR";
	
	//Monster Lives
	public SpriteRenderer monsterLivesHolder;
	/// <summary>
	/// Indexed 0 to 7; MonsterLivesChanger shows index 7 for both 7 and 8.
	/// </summary>
	public Sprite[] monsterLives;
	/// <summary>
	/// Key for the kill count that waitforSeconds raises.
	/// </summary>
	private string monsterKillVar = "MonsterKills";

	//Text Size
	private GUIStyle largeFont;

	//Game Flow Variables
	private GameObject cCube, vCube, goalCube, saCube, aHolder, aHolderMiss, monsterSprite, eksplosionEffect, eksplosionEffect1, deadAudio, monDeadAudio;
	/// <summary>
	/// taskNumber is 0 before the first start-area visit, 1 to 7 for tasks, 8 when all are done and
	/// 9 after the kill; failCounter counts misses on one task, 0 to 3.
	/// </summary>
	public int taskNumber, failCounter, livesCounter, monsterLivesCounter;
	
	
	//Task Sizes (for later changes)	
	public float TS1, TS2, TS3, TS4, TS5, TS6, TS7, saSize;
	/// <summary>
	/// Fed back into targetSizeCalc to get the target's width; Start seeds it with a scale factor,
	/// and each task then stores its raw TS value.
	/// </summary>
	private float currentSize;
	
	// Variables for system calls
	private bool taskActive;
	/// <summary>
	/// Task label sent to the server, such as "Task3" while the third target is shown.
	/// </summary>
	private string currentTask;
	/// <summary>
	/// Sent as text: "true" after a miss, "false" after a hit.
	/// </summary>
	private string failed = "false";
	
	/// <summary>
	/// timer holds Time.time at the task's start, so the server gets elapsed seconds.
	/// </summary>
	private float targetOffset, timer;
	

	/// <summary>
	/// Set once in Start; scaleFactor is the working value that every targetSizeCalc call
	/// overwrites and returns.
	/// </summary>
	private float scaleFactorTask1, scaleFactorTask2, scaleFactorTask3, scaleFactorTask4, scaleFactorTask5, scaleFactorTask6, scaleFactorTask7, scaleFactorSA,scaleFactor;

	/// <summary>
	/// 1 once timer is set for the current attempt; a hit or miss resets it to 0.
	/// </summary>
	private float timerStarted;



	//rocket
	private GameObject prefab;
	/// <summary>
	/// Prefabs cloned by FireRocketMonster and FireRocketPlayer.
	/// </summary>
	public Rigidbody2D rocket, rocketPlayer;
	public float speed = 10.0f;
	/// <summary>
	/// Update watches these clones' x positions to decide when each rocket lands.
	/// </summary>
	private Rigidbody2D rocketClone, rocketClone1;


	/// <summary>
	/// contactServer appends its query string to url.
	/// </summary>
	public string 
	url = "http://research.example/researchProject/uploadDHR.php", 
	path = @"D:\pretest.txt";

	// Questionnaire
	private int DidRunBefore;
	/// <summary>
	/// Key for the questionnaire flag; Start stores 0 under it when it is missing or 0.
	/// </summary>
	private string DidRunBeforeText = "DidNotDoItBefore";
	
	// Use this for initialization
	void Start ()
	{
		
		
		//Player username
		username = PlayerPrefs.GetInt (IDKey, 0);	
	
		
		//For the sprites
		AmmoHolder = GameObject.Find ("AmmoIcon").GetComponent<SpriteRenderer> ();
		livesHolder = GameObject.Find ("LivesIcon").GetComponent<SpriteRenderer> ();
		monsterLivesHolder = GameObject.Find ("ShieldMonsterIcon").GetComponent<SpriteRenderer> ();


		//Makes sure the monster only changes when the user has killed it at least once
		MonsterLivesChanger (0);

		//remembers your currenct amount of lives between scenes
		livesCounter = PlayerPrefs.GetInt (livesDHR, 0);
		// Restores lives lost across scene loads; LivesChanger writes the value back, and a stored
		// 5 would leave the scene at once.
		LivesChanger (livesCounter);
		
		//Control Cube!
		cCube = GameObject.Find ("ControlCube");
		vCube = GameObject.Find ("VConditionCube");
		saCube = GameObject.Find ("startingArea");
		goalCube = GameObject.Find ("TargetArea");
		aHolder = GameObject.Find ("AudioHolder");
		aHolderMiss = GameObject.Find ("AudioHolderMiss");
		deadAudio = GameObject.Find ("DeathAudio");
		monDeadAudio = GameObject.Find ("MonDeathAudio");
		eksplosionEffect = GameObject.Find ("ExplosionEffect");
		// Both explosion renderers are enabled here; Update moves and plays them when a rocket
		// lands.
		eksplosionEffect.GetComponent<Renderer> ().enabled = true;
		eksplosionEffect1 = GameObject.Find ("ExplosionEffect1");
		eksplosionEffect1.GetComponent<Renderer> ().enabled = true;
		
		//monster
		monsterSprite = GameObject.Find ("Wisp");
		
		//Scaling sizes
		
		//Calls the targetsizecalc function to find the correct size of the cube
		scaleFactorSA = targetSizeCalc (saSize);
		
		// Converted once here; Update only swaps these values onto the goal cube's x scale.
		scaleFactorTask1 = targetSizeCalc (TS1);
		scaleFactorTask2 = targetSizeCalc (TS2);
		scaleFactorTask3 = targetSizeCalc (TS3);
		scaleFactorTask4 = targetSizeCalc (TS4);
		scaleFactorTask5 = targetSizeCalc (TS5);
		scaleFactorTask6 = targetSizeCalc (TS6);
		scaleFactorTask7 = targetSizeCalc (TS7);
		currentSize = scaleFactorSA;
		
		largeFont = new GUIStyle ();
		
		//Monster magic!
		float randR = Random.Range (0.2f, 1.0f);
		float randG = Random.Range (0.2f, 1.0f);
		float randB = Random.Range (0.2f, 1.0f);
		// Random tint per scene load, each channel between 0.2 and 1.
		monsterSprite.GetComponent<SpriteRenderer> ().color = new Color(randR, randG, randB);
		
		//Changes the font size
		largeFont.fontSize = 32;
		
		//Changes the game objects sizes
		goalCube.transform.localScale = new Vector3 (scaleFactorTask1, goalCube.transform.localScale.y, goalCube.transform.localScale.z);
		// Only the x scale changes, so targets vary in width but keep their height.
		saCube.transform.localScale = new Vector3 (scaleFactorSA, saCube.transform.localScale.y, saCube.transform.localScale.z);
		
		// Hidden until the control cube first enters the start area.
		goalCube.GetComponent<Renderer> ().enabled = false;
		
		//error counter			
		taskActive = false;
		timer = 0.0f;
		currentTask = "NoTask";
		// Targets appear this far right of the control cube: the converted start-area size plus
		// the converted task 3 size.
		targetOffset = targetSizeCalc (saSize) + targetSizeCalc (TS3);

		
		vCube.GetComponent<Renderer> ().enabled = false;
		
		failed = "false";

		// GetInt's default of 0 makes a missing key and a stored 0 alike; both take the branch
		// that stores 0.
		if (PlayerPrefs.GetInt (DidRunBeforeText, 0) != 0) 
		{
			
			DidRunBefore = PlayerPrefs.GetInt (DidRunBeforeText);
			
		} 
		else 
		{
			
			DidRunBefore = 0;
			
			PlayerPrefs.SetInt (DidRunBeforeText, DidRunBefore);
			PlayerPrefs.Save();
		}
	}
	
	
	//Changes the ammo/bullet sprites to whatever the failCounter(amount of bullets shot) is multiplied by
	public void AmmoChanger(int failCounter)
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
	
	
	//Changes the lives sprites to whatever the livesCounter(amount of times shot by the monster) is multiplied by
	public void LivesChanger(int livesCounter)
	{	
		// Saved first, so the count survives the scene loads that follow.
		PlayerPrefs.SetInt (livesDHR, livesCounter);
		PlayerPrefs.Save ();
			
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
		// The fifth lost life ends the level: even IDs go to Highscore, and odd IDs see the
		// questionnaire once, e.g. ID 7 with PlayedLastLevel unset goes there and stores 1, so
		// later it goes to Highscore.
		case 5:
				//Questionnaire
				string PlayedLastLevel = "PlayedLastLevel";
		
				int PlayedLast = 0;
				if (PlayerPrefs.GetInt (PlayedLastLevel, 0) != 0) 
				{
						PlayedLast = PlayerPrefs.GetInt (PlayedLastLevel);
				}

				// Keeps DidRunBefore in step with a nonzero stored flag before it is written back.
				if (PlayerPrefs.GetInt (DidRunBeforeText, 0) != 0) 
				{
			
					DidRunBefore = PlayerPrefs.GetInt (DidRunBeforeText);
			
				} 

						//Randomize question or not.... 
				if (username % 2 == 0) 
				{
			
					Application.LoadLevel ("Highscore");
			
					} else if (username % 2 == 1 && PlayedLast == 0) 
					{
			
						PlayedLast = 1;
			
						PlayerPrefs.SetInt (DidRunBeforeText, DidRunBefore);
						PlayerPrefs.SetInt (PlayedLastLevel, PlayedLast);
						PlayerPrefs.Save ();
			
						Application.LoadLevel ("questionnaire");
			
					} 
						else 
						{
			
						Application.LoadLevel ("Highscore");
			
						}
			
			
				break;
		// Counts above 5, or negative, show no sprite.
		default:
			livesHolder.sprite = null;
				break;
		}	
	}
	
	
	//Changes the monster lives sprites to whatever the monsterLivesCounter(amount of times shot by the player) is multiplied by
	public void MonsterLivesChanger(int monsterLivesCounter)
	{	
		// Each hit passes its task number, so the sprite steps through indexes 1 to 7 over tasks 1
		// to 7.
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
		// Kill: plays the death sound, hides the monster and starts waitforSeconds, which reloads
		// DHR after 1.436 s.
		case 7:
			monsterLivesHolder.sprite = monsterLives [7];
			monDeadAudio.GetComponent<AudioSource>().Play();
				StartCoroutine (waitforSeconds (1.436f)); 
				monsterSprite.GetComponent<SpriteRenderer> ().enabled = false;
			break;
		// Shows the final sprite without the kill sequence.
		case 8:
			monsterLivesHolder.sprite = monsterLives [7];
			break;
		default:
			monsterLivesHolder.sprite = null;
				break;
		}
	}
	

	//Coroutine that waits for seconds
	IEnumerator waitforSeconds(float seconds)
	{
		// After the wait, adds one stored kill and reloads DHR, which runs Start again with the
		// stored lives.
		yield return new WaitForSeconds(seconds);
		int monsterkill = PlayerPrefs.GetInt (monsterKillVar, 0);
		monsterkill++;
		PlayerPrefs.SetInt(monsterKillVar, monsterkill);
		Application.LoadLevel("DHR");
	}

	
	// The c# call to the server. 
	
	IEnumerator contactServer(string currentTaskPrint, string failedPrint, float timerStopPrint, int failCounterPrint, int livesPrint )
  {
		
		
		
		// time is seconds since the task's start, e.g. a task started at 12.0 and ended at 15.5
		// sends 3.5.
		string requestUrl = url + "?name=" + username + "&gameType=" + game + "&task=" + currentTaskPrint + "&time=" + (Time.time - timerStopPrint) + "&error=" + failedPrint + "&errorCount=" + failCounterPrint + "&lives=" + livesPrint ;
		
		Debug.Log (requestUrl);
		
		WWW www = new WWW (requestUrl);
		
		// Waits for the request to finish; the response is only logged.
		yield return www;
		
		Debug.Log (www);
		


  }
	
	//This function calculates the scalefactor needed to set with and heights to mm, thus having taskworkspace accuracy.	
	public float targetSizeCalc(float size){
		
		// An XDPI of 0 means no Android metrics, so the screen-width fallback below is used.
		if (DisplayMetricsAndroid.XDPI != 0) 
		{

				// Screen width in centimetres; it is returned unchanged when no branch below
				// assigns, e.g. a size above 48 at density 160, 240 or 480.
				scaleFactor = DisplayMetricsAndroid.WidthPixels / (DisplayMetricsAndroid.XDPI / 2.54f);

				float factor = (float)25.4;

				float dpiDevice = 0;
				float sizeMilimetersTarget = size;
				

					// At density 120, dpiDevice is 120 / 0.75 = 160, so size 10 gives 10 / 160 ×
					// 25.4 + 0.2 = 1.7875.
					if (DisplayMetricsAndroid.DensityDPI == 120) 
					{
										

							sizeMilimetersTarget = size;
							dpiDevice = DisplayMetricsAndroid.DensityDPI / (float) (0.75);
							scaleFactor = (sizeMilimetersTarget / dpiDevice) * factor + (float) 0.2;
		
					}
					else if (DisplayMetricsAndroid.DensityDPI == 160) 
					{
										

							sizeMilimetersTarget = size;
							dpiDevice = Screen.dpi;
							float width = DisplayMetricsAndroid.WidthPixels;
							float height = DisplayMetricsAndroid.HeightPixels;

							float diagonal_size_pixels = Mathf.Sqrt((width * width) + (height * height));
							float diag_tablet = diagonal_size_pixels / Screen.dpi;
							// Equals Screen.dpi, as the diagonal cancels; at 160 dpi, size 10
							// gives 160 / 0.3937 / 10 / 100 × 1.415 ≈ 0.575.
							float dpi_calculated = diagonal_size_pixels / diag_tablet;



								// Bands are tested in order, and within one band the result falls
								// as size grows.
								if (size <= (float)3.03){
										scaleFactor = (dpi_calculated / (float)0.3937) / sizeMilimetersTarget / 100 * (float)1.39;
									}
									else if (size <= 12){
										scaleFactor = (dpi_calculated / (float)0.3937) / sizeMilimetersTarget / 100 * (float)1.415;
									}

									else if (size <= (float)23.95){
										scaleFactor = (dpi_calculated / (float)0.3937) / sizeMilimetersTarget / 100 * (float)1.42;
									}

									else if (size <= 48){
										scaleFactor = (dpi_calculated / (float)0.3937) / sizeMilimetersTarget / 100 * (float)1.25;
									}
		
		
					}
					else if (DisplayMetricsAndroid.DensityDPI == 240)
					{
							
							

							sizeMilimetersTarget = size;
							dpiDevice = Screen.dpi;

							float width = DisplayMetricsAndroid.WidthPixels;
							float height = DisplayMetricsAndroid.HeightPixels;
							
							float diagonal_size_pixels = Mathf.Sqrt((width * width) + (height * height));
							float diag_tablet = diagonal_size_pixels / Screen.dpi;
							float dpi_calculated = diagonal_size_pixels / diag_tablet;


							//works for (turn on debug tool in task to see: the DPI and width and height pixels	
							if (size <= (float)1.52){
									// At 240 dpi, size 2 takes the 2.03 band: 240 / 0.3937 / 2 /
									// 100 × 2.6 ≈ 7.92.
									scaleFactor = (dpi_calculated / (float)0.3937) / sizeMilimetersTarget / 100 * (float)2.55;
								} else if (size <= (float)2.03){
									scaleFactor = (dpi_calculated / (float)0.3937) / sizeMilimetersTarget / 100 * (float)2.6;
								}
								else if (size <= (float)3.03){
									scaleFactor = (dpi_calculated / (float)0.3937) / sizeMilimetersTarget / 100 * (float)1.95;
								} else if (size <= (float)6){
									scaleFactor = (dpi_calculated / (float)0.3937) / sizeMilimetersTarget / 100 * (float)2.6;
								}
								else if (size <= (float)12){
									scaleFactor = (dpi_calculated / (float)0.3937) / sizeMilimetersTarget / 100 * (float)2.7;
								} else if (size <= (float)23.96){
									scaleFactor = (dpi_calculated / (float)0.3937) / sizeMilimetersTarget / 100 * (float)2.6;
								} else if (size <= (float)48){
									scaleFactor = (dpi_calculated / (float)0.3937) / sizeMilimetersTarget / 100 * (float)2.5;
								}
		}
		
		
		else if (DisplayMetricsAndroid.DensityDPI == 320){

								// Density 320 has no bands or multiplier, so every size gets a
								// value.
								sizeMilimetersTarget = size;
								dpiDevice = Screen.dpi;
								float width = DisplayMetricsAndroid.WidthPixels;
								float height = DisplayMetricsAndroid.HeightPixels;
							
								float diagonal_size_pixels = Mathf.Sqrt((width * width) + (height * height));
								float diag_tablet = diagonal_size_pixels / Screen.dpi;
								float dpi_calculated = diagonal_size_pixels / diag_tablet;

								//works for (turn on debug tool in task to see: the DPI and width and height pixels	


								scaleFactor = (dpi_calculated / (float)0.3937) / sizeMilimetersTarget / 100;



		}
		
		else if (DisplayMetricsAndroid.DensityDPI == 480){

								sizeMilimetersTarget = size;
								dpiDevice = Screen.dpi;

								float width = DisplayMetricsAndroid.WidthPixels;
								float height = DisplayMetricsAndroid.HeightPixels;

								float diagonal_size_pixels = Mathf.Sqrt((width * width) + (height * height));
								float diag_tablet = diagonal_size_pixels / Screen.dpi;
								float dpi_calculated = diagonal_size_pixels / diag_tablet;

								//works for (turn on debug tool in task to see: the DPI and width and height pixels	
								if (size <= (float)3.02){
									// Density 480 uses four bands, all with multipliers below 1.
									scaleFactor = (dpi_calculated / (float)0.3937) / sizeMilimetersTarget / 100 * (float)0.72;
								}
								else if (size <= 12){
									scaleFactor = (dpi_calculated / (float)0.3937) / sizeMilimetersTarget / 100 * (float)0.73;
								}

								else if (size <= (float)23.95){
									scaleFactor = (dpi_calculated / (float)0.3937) / sizeMilimetersTarget / 100 * (float)0.76;
								}

								else if (size <= 48){
									scaleFactor = (dpi_calculated / (float)0.3937) / sizeMilimetersTarget / 100 * (float)0.715;
								}




		}


					else
					{	

						sizeMilimetersTarget = size;
						// Other densities reuse the density-120 formula with half of DensityDPI.
						dpiDevice = DisplayMetricsAndroid.DensityDPI / 2;
						scaleFactor = (sizeMilimetersTarget / dpiDevice) * factor + (float) 0.2;


								
					}
		} 
		else 
		{
			
			// Screen width in centimetres from Screen.dpi, whatever size was asked for.
			scaleFactor = Screen.width / (Screen.dpi / 2.54f);
			
		} 
		
		// The value also stays in the scaleFactor field until the next call overwrites it.
		return scaleFactor;
	}
	
	
	
	
	//Function that fires a projectile at the player
	void FireRocketMonster(){
		
		// Spawned at the monster and pushed left; Update explodes it once it passes the start
		// area's x.
		rocketClone = (Rigidbody2D) Instantiate(rocket, monsterSprite.transform.position, transform.rotation);
		rocketClone.GetComponent<Rigidbody2D>().AddForce(new Vector3(-2000,0,0));

		long[] pattern = new long[] {0, dash, short_gap, dash};
		Vibration.Vibrate (pattern, -1);

		
	}
	
	//Function that fires the player's projectile
	void FireRocketPlayer(){
		
		// Spawned at the start area and pushed right; Update removes it once it passes the control
		// cube's x.
		rocketClone1 = (Rigidbody2D) Instantiate(rocketPlayer, saCube.transform.position, transform.rotation);
		rocketClone1.GetComponent<Rigidbody2D>().AddForce(new Vector3(2000,0,0));
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		//Gets the x value from the startingArea
		float startingArea = saCube.transform.position.x;

		//Finds a position relative to the target cube, and offset by the targetarea, the size of the target area, half the size of the monster, and the offset for the monster on the picture
		monsterSprite.transform.position = new Vector3 (goalCube.transform.position.x + targetSizeCalc(currentSize)/2 + scaleFactorTask5, goalCube.transform.position.y, goalCube.transform.position.z);


		// Read before the start-area block below moves the goal cube, so the touch test uses the
		// position from the start of the frame.
		float controlCubePosX = cCube.transform.position.x;
		float targetCubePosX = goalCube.transform.position.x;
		
		//Here's where the monster's projectile reaches the player
		if (rocketClone != null) 
		{
			float monsterRocketPosX = rocketClone.transform.position.x; 

			if (monsterRocketPosX < startingArea) 
			{
				
				
				eksplosionEffect1.transform.localPosition = new Vector3 (monsterRocketPosX, saCube.transform.position.y, -11);
				eksplosionEffect1.GetComponent<ParticleSystem> ().Play ();
				deadAudio.GetComponent<AudioSource>().Play();
				
				Destroy (rocketClone.gameObject);

				// livesCounter rose when the third miss fired this rocket; this call stores and
				// draws it, and a fifth loss leaves the scene.
				LivesChanger (livesCounter);
		
				
			}
			
		}
		
		
		//Here's where the player's projectile reaches the monster
		if (rocketClone1 != null) 
		{
			
			float playerRocketPosX = rocketClone1.transform.position.x;

			
			if (playerRocketPosX > cCube.transform.position.x) 
			{
				
				SpriteRenderer sri = rocketClone1.GetComponent<SpriteRenderer> ();
				sri.enabled = false;
				
				eksplosionEffect.transform.localPosition = new Vector3 (cCube.transform.position.x, cCube.transform.position.y, -11);
				eksplosionEffect.GetComponent<ParticleSystem> ().Play ();
				
				aHolder.GetComponent<AudioSource>().Play();

				Vibration.Vibrate (200);
				
				goalCube.GetComponent<Renderer> ().enabled = false;
				
				Destroy (rocketClone1.gameObject);
				// Cleared so later frames skip this block.
				rocketClone1 = null;
				
			}
			
		}



		//Colission
		//If you touch the controlcube, then go to target area....
		if (Input.touchCount > 0) 
		{
			// Hits and misses are judged only when the first touch ends.
			if (Input.GetTouch (0).phase == TouchPhase.Ended) 
			{
				
				// A hit needs an active task and the cube strictly inside the target; a target at
				// x 5 with width 1 accepts 4.5 < x < 5.5.
				if (controlCubePosX > targetCubePosX - targetSizeCalc (currentSize) / 2 && controlCubePosX < targetCubePosX + targetSizeCalc (currentSize) / 2 && taskActive) 
				{
					
					Debug.Log ("Hit");
					
					

					//Change the monster Lives!

					MonsterLivesChanger (taskNumber);

					//End the task!
					taskNumber++;
					// Cleared so the start-area block can show the next task.
					taskActive = false;
					failed = "false";
					vCube.gameObject.GetComponent<Renderer>().material.color = new Color32(0,255,0,1);
					FireRocketPlayer();
					
					//make call to server
					StartCoroutine (contactServer (currentTask, failed, timer, failCounter, livesCounter));
					
					//encode failCounter to a variable
					failCounter = 0;
					
					// The server call above already took this attempt's fail count and start time
					// as arguments.
					timerStarted = 0;

					AmmoChanger(failCounter);
					// After the seventh hit, switches to the final sprite.
					if (taskNumber == 8)
					{
						MonsterLivesChanger (8);
					}
					
				} 
				else 
				{
					if(!taskActive)
					{
						vCube.gameObject.GetComponent<Renderer>().material.color = new Color32(255,0,0,1);						
						goalCube.gameObject.GetComponent<Renderer>().material.color = new Color32(0,0,0,1);
					}
					
					if(taskActive)
					{
						vCube.gameObject.GetComponent<Renderer>().material.color = new Color32(0,0,0,1);
						
					}
					// Releases inside the start area do nothing; elsewhere, during an active task,
					// they count as misses.
					if (controlCubePosX > startingArea - scaleFactorTask3 && controlCubePosX < startingArea + scaleFactorTask3) 
					{
						
					}
					else
					{
						
						if (taskActive) 
						{
							Debug.Log ("Fail hit");
							failed = "true";
							
							Vibration.Vibrate (200);
							
							goalCube.GetComponent<Renderer> ().enabled = false;
							taskActive = false;
							

							Debug.Log ("FailCounter: " + failCounter);
							
							// taskActive was cleared just above, so this always runs.
							if(taskActive == false){
							
								failCounter++;
								AmmoChanger(failCounter);
								
								if(failCounter < 3){
								
									aHolderMiss.GetComponent<AudioSource>().Play();
									
								}
								
								
							}
							// The third miss skips the task, costs a life and makes the monster
							// fire.
							if (failCounter == 3) {
								
								taskNumber++;
								livesCounter++;
								
								FireRocketMonster();
							
							}

							// Sent before the reset below, so a third miss reports errorCount 3
							// and the raised lives count.
							StartCoroutine (contactServer (currentTask, failed, timer, failCounter, livesCounter));

							// Once the third miss is sent, the miss counter starts again.
							if (failCounter == 3) {
								failCounter = 0;
								AmmoChanger(failCounter);
							}
							
							
							currentTask = "noTask";
							
							timerStarted = 0;
		
						}
					}
				}
			}
		}
		
		
		// The start-area zone is startingArea ± scaleFactorTask3, the same test the miss check
		// uses.
		if (controlCubePosX > startingArea - scaleFactorTask3 && controlCubePosX < startingArea + scaleFactorTask3) 
		{	

			
			if (taskNumber == 0) 
			{
				taskNumber = 1;
			}
			
			// While no task is active, each task block sizes the goal to its scale factor, places
			// it targetOffset right of the control cube, shows it and names it; after a miss that
			// is not the third, the same task returns.
			if (taskNumber == 1 && !taskActive)
			{
				
					goalCube.transform.localScale = new Vector3 (scaleFactorTask1, goalCube.transform.localScale.y, goalCube.transform.localScale.z);
					currentSize = TS1;
					goalCube.transform.position = new Vector3 (cCube.transform.position.x + targetOffset, goalCube.transform.position.y, goalCube.transform.position.z);
					goalCube.GetComponent<Renderer>().enabled = true;
					taskActive = true;
					currentTask = "Task1";
				
				Debug.Log ("Task 1");
				
				if (timerStarted == 0) 
					{
						timer = Time.time;
						timerStarted = 1;
					}

			}
			
			// Here the timer check sits outside !taskActive, yet timerStarted still limits it to
			// one start per attempt.
			if (taskNumber == 2)
			{
				if(!taskActive)
				{
					
					goalCube.transform.localScale = new Vector3(scaleFactorTask2, goalCube.transform.localScale.y, goalCube.transform.localScale.z);
					currentSize = TS2;
					
					
					goalCube.transform.position = new Vector3(cCube.transform.position.x + targetOffset, goalCube.transform.position.y, goalCube.transform.position.z);
					goalCube.GetComponent<Renderer> ().enabled = true;
					taskActive = true;
					currentTask = "Task2";
				}
				
				
				Debug.Log("Task 2");
				if (timerStarted == 0) 
				{
					timer = Time.time;
					timerStarted = 1;
				}
			}
			
			if (taskNumber == 3) 
			{
				if(!taskActive)
				{
					goalCube.transform.localScale = new Vector3(scaleFactorTask3, goalCube.transform.localScale.y, goalCube.transform.localScale.z);	
					currentSize = TS3;
					goalCube.transform.position = new Vector3(cCube.transform.position.x + targetOffset, goalCube.transform.position.y, goalCube.transform.position.z);
					goalCube.GetComponent<Renderer> ().enabled = true;
					taskActive = true;
					currentTask = "Task3";
				}
				
				Debug.Log("Task 3");
				
				if (timerStarted == 0) 
				{
					timer = Time.time;
					timerStarted = 1;
				}
			}
			
			if (taskNumber == 4) 
			{
				
				if(!taskActive)
				{
					goalCube.transform.localScale = new Vector3(scaleFactorTask4, goalCube.transform.localScale.y, goalCube.transform.localScale.z);
					currentSize = TS4;
					goalCube.transform.position = new Vector3(cCube.transform.position.x + targetOffset, goalCube.transform.position.y, goalCube.transform.position.z);
					goalCube.GetComponent<Renderer> ().enabled = true;
					taskActive = true;
					currentTask = "Task4";
				}
				
				
				Debug.Log("Task 4");
				if (timerStarted == 0) 
				{
					timer = Time.time;
					timerStarted = 1;
				}
			}
			
			if (taskNumber == 5) 
			{
				
				if(!taskActive)
				{
					goalCube.transform.localScale = new Vector3(scaleFactorTask5, goalCube.transform.localScale.y, goalCube.transform.localScale.z);
					currentSize = TS5;
					goalCube.transform.position = new Vector3(cCube.transform.position.x + targetOffset, goalCube.transform.position.y, goalCube.transform.position.z);
					goalCube.GetComponent<Renderer> ().enabled = true;
					taskActive = true;
					currentTask = "Task5";
				}
				Debug.Log("Task 5 ");
				if (timerStarted == 0) 
				{
					timer = Time.time;
					timerStarted = 1;
				}
			}
			
			if (taskNumber == 6) 
			{
				if(!taskActive)
				{
					
					goalCube.transform.localScale = new Vector3(scaleFactorTask6, goalCube.transform.localScale.y, goalCube.transform.localScale.z);
					currentSize = TS6;
					goalCube.transform.position = new Vector3(cCube.transform.position.x + targetOffset, goalCube.transform.position.y, goalCube.transform.position.z);
					goalCube.GetComponent<Renderer> ().enabled = true;
					taskActive = true;
					currentTask = "Task6";
					Debug.Log("Task 6 ");
				}
				if (timerStarted == 0) 
				{
					timer = Time.time;
					timerStarted = 1;
				}
			}
			
			// Task 7 is the last one with a target; the next step, 8, only kills the monster.
			if (taskNumber == 7) 
			{
				if(!taskActive)
				{
					goalCube.transform.localScale = new Vector3(scaleFactorTask7, goalCube.transform.localScale.y, goalCube.transform.localScale.z);
					currentSize = TS7;
					goalCube.transform.position = new Vector3(cCube.transform.position.x + targetOffset, goalCube.transform.position.y, goalCube.transform.position.z);
					goalCube.GetComponent<Renderer> ().enabled = true;
					taskActive = true;
					currentTask = "Task7";
					Debug.Log("Task 7");
				}
				
				if (timerStarted == 0) 
				{
					timer = Time.time;
					timerStarted = 1;
				}
			}


			// After the seventh task the monster is killed, once: taskNumber then moves past 8.
			if(taskNumber == 8)
			{

				// taskNumber reaches 8 by the seventh hit or by a third miss on task 7; either
				// way, the cube must be back in the start area.
				MonsterLivesChanger(7);
				taskNumber++;
			}
		}
		
	}
}
