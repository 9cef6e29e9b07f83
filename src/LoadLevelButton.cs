/*
 * Loads the "levels" scene directly when a left click's main-camera ray hits this object's own
 * collider within 100 units.
 */
using UnityEngine;

public class LoadLevelButton : MonoBehaviour {
	
	// Update is called once per frame
	void Update () {
		if(Input.GetMouseButtonDown(0)) {
			Ray ray = Camera.mainCamera.ScreenPointToRay(Input.mousePosition);
			
			RaycastHit rayCastHit;
			
			if(collider.Raycast(ray, out rayCastHit, 100))
			{
				Application.LoadLevel("levels");
			}
		}
	}
}
