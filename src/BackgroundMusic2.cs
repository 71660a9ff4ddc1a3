/*
 * Each frame, the first copy to run Update stays as the instance and survives scene loads; later
 * copies destroy themselves.
 */
using UnityEngine;
using UnityEngine.UI;

public class BackgroundMusic2 : MonoBehaviour {

	private static BackgroundMusic2 instance = null;
	public static BackgroundMusic2 Instance
	{
		get { return instance; }
	}

	void Update() 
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
		DontDestroyOnLoad(gameObject); 
		
		
  	}
}
