/*
 * Makes a character that shows a dialog line when the hero comes close while it is selected. It
 * turns to face the hero and turns back when deselected, and characters not yet unlocked by
 * finished levels are hidden at start.
 */
using UnityEngine;

public class TalkableCharacter : MonoBehaviour {
	public string[] dialogs;
	public string charName;
	public int visibleFromLevel;
	
	public AdventureController adventureController;
	public DialogController dialogController;
	
	Quaternion startRotation;

	// Use this for initialization
	void Start () {
		startRotation=transform.rotation;
		if(visibleFromLevel>LevelsList.finishedLevels){
			gameObject.SetActiveRecursively(false);
		}
	}
	
	// Update is called once per frame
	void LateUpdate () {
		if(adventureController.selectedCharacter==null || adventureController.selectedCharacter!=gameObject){
    		transform.rotation=startRotation;
		}
			
		if(adventureController.dialogOn && adventureController.selectedCharacter!=null && adventureController.selectedCharacter==gameObject){
			adventureController.target.transform.position=adventureController.hero.transform.position;
			transform.LookAt(adventureController.hero.transform.position);
		
			dialogController.dialogName.text=charName;
			// There is one line per five finished levels, capped at the last line: 12 finished
			// levels gives index 2, or index 1 if only two lines exist.
			if(dialogs.Length>Mathf.Floor(LevelsList.finishedLevels/5f)){
				dialogController.dialogText.text=dialogs[Mathf.FloorToInt(LevelsList.finishedLevels/5f)];
			}else{
				dialogController.dialogText.text=dialogs[Mathf.FloorToInt(dialogs.Length-1)];
			}
		}
		
		
		Vector3 movementTemp=new Vector3(adventureController.hero.transform.position.x,adventureController.hero.transform.position.y,adventureController.hero.transform.position.z)
		-new Vector3(transform.position.x,transform.position.y,transform.position.z);
		// An sqrMagnitude under 4 means closer than 2 units; the dialog starts only once, since
		// dialogOn is then set.
		if(movementTemp.sqrMagnitude<4 && !adventureController.dialogOn && adventureController.selectedCharacter!=null && adventureController.selectedCharacter==gameObject){
			
			adventureController.dialogOn=true;
			adventureController.target.transform.position=adventureController.hero.transform.position;
			adventureController.hero.transform.LookAt(transform.position);
		}else{
			
		}
	}
}
