using UnityEngine;

public class MusicToggleButton : MonoBehaviour {
	
	// Update is called once per frame
	void Update () {
		if(Input.GetMouseButtonDown(0)) {
			Ray ray = Camera.mainCamera.ScreenPointToRay(Input.mousePosition);
			
			RaycastHit rayCastHit;
			
			if(collider.Raycast(ray, out rayCastHit, 100))
			{
				// Toggles the music flag that BackgroundMusic follows, saved as SoundButton saves its own.
				if(GameController.musicOnOff == 0){
					GameController.musicOnOff = 1;
					PlayerPrefs.SetInt("musicOnOff",1);
				}else{
					GameController.musicOnOff = 0;
					PlayerPrefs.SetInt("musicOnOff",0);
				}
			}
		}
	}
}
