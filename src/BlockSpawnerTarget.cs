using UnityEngine;

public class BlockSpawnerTarget : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{

	}
	
	// Update is called once per frame
	void Update () 
	{
		
		float cameraSize = Camera.main.orthographicSize;
		float screenRatio = (float)Camera.main.aspect * cameraSize;
		
		
		
		Vector3 buttom_right_corner = new Vector3(screenRatio, cameraSize, 0) + Camera.main.transform.position;
		Vector3 cube_size = gameObject.GetComponent<SpriteRenderer>().bounds.size;
		
		//Task Cube
		buttom_right_corner += new Vector3(-cube_size.x, -cube_size.y/2-1, 0);
		// Unlike the start area, the sprite is shifted a full width left, so it sits inside the
		// right edge.
		transform.position = buttom_right_corner;
		
	}
}
