/*
 * Keeps one instance across scene loads: any later copy destroys itself on Awake, and one waking
 * in DHR with 4 stored under LivesDHR is destroyed instead of persisting.
 */
using UnityEngine;
using UnityEngine.UI;

public class BackgroundMusic : MonoBehaviour {

	private string livesDHR = "LivesDHR";

	private static BackgroundMusic instance = null;
	public static BackgroundMusic Instance
	{
		get { return instance; }
	}

	void Awake() 
	{
				if (instance != null && instance != this) 
				{
						Destroy (this.gameObject);
					return;
				} 
				else
				{
						instance = this;
				}

		if (Application.loadedLevelName == "DHR" && PlayerPrefs.GetInt (livesDHR, 0) == 4) 
		{

				Destroy(gameObject);

		} 
			 
		else 
		{
			
			DontDestroyOnLoad(gameObject); 
		}
	}
}
