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
		float halfWidth = Camera.main.aspect * cameraSize;
		
		
		
		Vector3 top_right_corner = new Vector3(halfWidth, cameraSize, 0) + Camera.main.transform.position;
		Vector3 cube_size = gameObject.GetComponent<SpriteRenderer>().bounds.size;
		
		//Task Cube
		top_right_corner += new Vector3(-cube_size.x, -cube_size.y/2-1, 0);
		// Unlike the start area, the sprite is shifted a full width left, so it sits inside the
		// right edge.
		transform.position = top_right_corner;
		
	}
}
