using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Only a tap whose touch begins on a collider named exactly like this object opens the About
/// scene. Other touches are ignored.
/// </summary>
public class About : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		if(Input.touchCount > 0){
			if(Input.GetTouch(0).phase == TouchPhase.Began){
				
				RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position), Vector2.zero);
				if(hit.collider != null && hit.collider.name == this.gameObject.name){
					
					Application.LoadLevel ("About");

				}
			}
		}
	}
}
