/*
 * Uploads the saved high score with the player name as a GET query string, only when Start runs
 * with deathCaller equal to 1.
 */
using UnityEngine;
using System.Collections;

public class uploadToServer : MonoBehaviour {
	public int highScore;
	public int deathCaller;
	public string url = "http://scores.example/researchProject/upload.php";
	public string username = "Test";
	private string highScoreKey = "HighScore";

	// Use this for initialization
	public void Start () {
		Debug.Log ("kom her ind");
		if (deathCaller == 1) {
			StartCoroutine (run ());
			// Cleared so a later Start call skips the upload.
			deathCaller = 0;
		}
	}
	IEnumerator run () {
		Debug.Log ("kom her ind2");
		highScore = PlayerPrefs.GetInt(highScoreKey, 0);
		url = url + "?name=" + username + "&score=" + highScore;
		WWW www = new WWW(url);
		// Wait until the download is done
		yield return www; 
		Debug.Log(www);
	}
}
