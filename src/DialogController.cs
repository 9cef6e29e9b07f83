using UnityEngine;
public class DialogController : MonoBehaviour {
	public GUIText dialogText;
	public GUIText dialogName;
	public AdventureController adventureController;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// Both labels follow the controller's dialog flag every frame, so nothing else needs to
		// hide them.
		if(adventureController.dialogOn == false)
		{
			dialogText.enabled = false;
			dialogName.enabled = false;
		}
		else
		{
			dialogText.enabled = true;
			dialogName.enabled = true;
		}
	}
}
