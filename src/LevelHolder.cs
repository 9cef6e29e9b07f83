/*
 * One selectable level on the level map. Start reads its unlock flag and stars from PlayerPrefs
 * and looks up the aluminium it needs; Update shows it locked or open with up to three stars and,
 * on a click on its collider, publishes itself through the static selectedLevel for
 * LevelsController.
 */
using UnityEngine;

public class LevelHolder : MonoBehaviour {
	
	/// <summary>
	/// LevelsController sets this back to null.
	/// </summary>
	public static LevelHolder selectedLevel;
	public string levelName;
	public string levelScene;
	public bool unlocked = false;
	public int starCount;
	private int neededAluminium;
	public string letterText;
	public GameObject lockObject;
	public GameObject star1;
	public GameObject star2;
	public GameObject star3;
	public TextMesh aluminiumLockedText;
	
	// Level specific objects
	public GameObject levelLocked;
	public GameObject levelOpen;
	public GameObject levelNumber;

	public Camera orthoCamera;
	
	// Use this for initialization
	void Start () {
		star1.SetActiveRecursively(false);
		star2.SetActiveRecursively(false);
		star3.SetActiveRecursively(false);
		// Keys are the scene name prefixed with "unlocked " or "stars "; a missing key reads as 0,
		// leaving the level locked with no stars.
		if(PlayerPrefs.GetInt("unlocked "+levelScene) == 1){
			unlocked = true;
		}
		starCount = PlayerPrefs.GetInt("stars "+levelScene);
		neededAluminium = CheckNeededAluminium();
		
	}
	
	/// <summary>
	/// Returns the aluminium entry at the index where levelScene appears in globalLevelList, or 0
	/// when the list is null or the scene is absent.
	/// </summary>
	private int CheckNeededAluminium(){
		if(GameController.globalLevelList!=null){
			for(int i = 0; i < GameController.globalLevelList.Length; i++){
				if(GameController.globalLevelList[i] == levelScene){
					return GameController.globalAluminiumLevelList[i];
				}
			}
		}
		return 0;
	}
	
	// Update is called once per frame
	void Update () {
		// Example: needing 10 with 7 collected shows "You need 3 more"; the text is cleared once
		// enough is held.
		if(neededAluminium > LevelsController.sumOfAluminium){
			aluminiumLockedText.text = "You need "+(neededAluminium-LevelsController.sumOfAluminium)+" more aluminium\nbars to go to the next city";
		}
		else{
			aluminiumLockedText.text = string.Empty;
		}
		
		// Locked when either not unlocked or short of aluminium; the active checks avoid repeating
		// recursive activation every frame.
		if(unlocked == false || neededAluminium > LevelsController.sumOfAluminium){
			levelNumber.active = false;
			if(!levelLocked.active)
				levelLocked.SetActiveRecursively(true);
			if(levelOpen.active)
				levelOpen.SetActiveRecursively(false);
			if(!lockObject.active)
				lockObject.SetActiveRecursively(true);
			if(star1.active)
				star1.SetActiveRecursively(false);
			if(star2.active)
				star2.SetActiveRecursively(false);
			if(star3.active)
				star3.SetActiveRecursively(false);
		}
		else{
			levelNumber.active = true;
			if(levelLocked.active)
				levelLocked.SetActiveRecursively(false);
			if(!levelOpen.active)
				levelOpen.SetActiveRecursively(true);
			if(lockObject.active)
				lockObject.SetActiveRecursively(false);
			
			// 3 or more stars shows all three, 2 shows two, 1 shows one, and 0 or less hides them.
			if(starCount>2){
				if(!star3.active)
					star3.SetActiveRecursively(true);
				if(!star2.active)
					star2.SetActiveRecursively(true);
				if(!star1.active)
					star1.SetActiveRecursively(true);
			}
			else if(starCount>1){
				if(star3.active)
					star3.SetActiveRecursively(false);
				if(!star2.active)
					star2.SetActiveRecursively(true);
				if(!star1.active)
					star1.SetActiveRecursively(true);
			}
			else if(starCount>0){
				if(star3.active)
					star3.SetActiveRecursively(false);
				if(star2.active)
					star2.SetActiveRecursively(false);
				if(!star1.active)
					star1.SetActiveRecursively(true);
			}
			else if(star1.active || star2.active || star3.active){
				star3.SetActiveRecursively(false);
				star2.SetActiveRecursively(false);
				star1.SetActiveRecursively(false);
			}
		}

		
		if(Input.GetMouseButtonDown (0)) {
			Ray ray = orthoCamera.ScreenPointToRay(Input.mousePosition);
			
			RaycastHit rayCastHit;
			if(Physics.Raycast(ray, out rayCastHit))
			{
				// Clicks on locked or short levels are ignored.
				if(rayCastHit.collider == this.collider && unlocked == true && neededAluminium <= LevelsController.sumOfAluminium)
				{
					selectedLevel = this;
				}
			}
		}
	}
}
