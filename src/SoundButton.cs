/*
 * Shows the sound state from GameController.soundOnOff and toggles it when a click's ray from
 * orthoCamera hits this collider first.
 */
using UnityEngine;

public class SoundButton : MonoBehaviour {
	private TextMesh soundButton;
	public Camera orthoCamera;

	// Use this for initialization
	void Start () {
		soundButton=GetComponent<TextMesh>();
	
	}
	
	// Update is called once per frame
	void Update () {
		
		if(GameController.soundOnOff==0)
		{
			soundButton.text = "Sound ON";
		}
		if(GameController.soundOnOff==1)
		{
			soundButton.text = "Sound OFF";
		}
		if(Input.GetMouseButtonDown(0))
		{
			Ray ray = orthoCamera.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			if(Physics.Raycast(ray, out hit))
			{
				if(hit.collider == gameObject.collider)
				{
					// Any value other than 0 toggles to 0; the new value is also stored in
					// PlayerPrefs under "soundOnOff".
					if(GameController.soundOnOff==0)
					{
						GameController.soundOnOff = 1;
						PlayerPrefs.SetInt("soundOnOff",1);
					}
					else
					{
						GameController.soundOnOff = 0;
						PlayerPrefs.SetInt("soundOnOff",0);
					}
				}
			}		
		}
	}
}
