using UnityEngine;

public class BlockSpawnerStartArea : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{

	}
	
	// Update is called once per frame
	void Update () 
	{
		
		float cameraSize = Camera.main.orthographicSize;
		float halfWidth = Camera.main.aspect * cameraSize;
	
		// Orthographic half-height times aspect gives half-width, so this is the camera's
		// top-right world corner. It is recomputed every frame to follow the camera.
		Vector3 top_right_corner = new Vector3(halfWidth, cameraSize, 0) + Camera.main.transform.position;
		Vector3 cube_size = gameObject.GetComponent<SpriteRenderer>().bounds.size;
		
		//Task Cube
		top_right_corner += new Vector3(cube_size.x/2, -cube_size.y/2-1, 0);
		// The sprite sits half its width outside the right edge and one unit below half its
		// height.
		transform.position = top_right_corner;

	}
}
