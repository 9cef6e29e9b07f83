/*
 * A text label that shows the shared ChainMusic musicOn flag and flips it when clicked.
 */
using UnityEngine;

public class MusicButton : MonoBehaviour {
	TextMesh musicButton;
	public Camera orthoCamera;
	void Start () {
		musicButton = this.GetComponent<TextMesh> ();
	}
	/// <summary>
	/// The label is refreshed every frame, so it also follows changes made elsewhere.
	/// </summary>
	void Update () {
		if (ChainMusic.instance.musicOn == true) {
			musicButton.text = "Music ON";
		}
		if (ChainMusic.instance.musicOn == false) {
			musicButton.text = "Music OFF";
		}
		if (Input.GetMouseButtonDown (0)) {
			Ray ray = orthoCamera.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			// A click counts only when the ray through the cursor hits this object's own collider
			// first.
			if (Physics.Raycast(ray, out hit) && hit.collider == gameObject.collider){
				if(ChainMusic.instance.musicOn == true){
					ChainMusic.instance.musicOn = false;
				}else{
					ChainMusic.instance.musicOn = true;
				}

			}
		}
		
	}
}
