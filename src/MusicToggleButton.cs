using UnityEngine;

public class MusicToggleButton : MonoBehaviour {
	
	// Update is called once per frame
	void Update () {
		if(Input.GetMouseButtonDown(0)) {
			Ray ray = Camera.mainCamera.ScreenPointToRay(Input.mousePosition);
			
			RaycastHit rayCastHit;
			
			if(collider.Raycast(ray, out rayCastHit, 100))
			{
				// Toggles only the sound flag; musicOnOff is left unchanged.
				if(GameController.soundOnOff == 0){
					GameController.soundOnOff = 1;
				}else{
					GameController.soundOnOff = 0;
				}
			}
		}
	}
}
