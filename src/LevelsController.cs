/*
 * Runs the level-select screen. Awake shows the current city and totals the stars saved for every
 * level as the aluminium that unlocks later levels; Update mirrors the selected LevelHolder's
 * stars, handles clicks on back, play, city arrows and the exit button, and switches between the
 * city's level list and the selected level's info panel.
 */
using UnityEngine;

public class LevelsController : MonoBehaviour {
	public Camera orthoCamera;
	public GameObject levelInfo;
	public GameObject levelsList;
	public GameObject star1;
	public GameObject star2;
	public GameObject star3;
	public static int sumOfAluminium = 0;
	
	public TextMesh backButton;
	public TextMesh levelName;
	public TextMesh levelDesc;
	
	public GameObject backToMissions;
	public GameObject playMission;
	
	public GameObject[] cityMeshes;
	
	public GameObject[] cityLevels;
	public int activeCity;
	
	public GameObject nextCity;
	public GameObject previousCity;
	
	public int[] aluminiumLevelList;
	
	public GameObject toHideItems;
	
	/// <summary>
	/// Needs GameController.globalLevelList already set when Awake runs; it also publishes
	/// aluminiumLevelList for LevelHolder and LoadingController. Example: saved stars of 3, 2 and 0
	/// give sumOfAluminium 5.
	/// </summary>
	void Awake(){
		SetActiveCity();
		GameController.globalAluminiumLevelList = aluminiumLevelList;
		int numberOfStars = 0;
		
		for(int i = 0; i < GameController.globalLevelList.Length; i++){
			numberOfStars += PlayerPrefs.GetInt("stars "+GameController.globalLevelList[i]);
		}
		
		sumOfAluminium = numberOfStars;
	}
	
	/// <summary>
	/// cityLevels is indexed alongside cityMeshes, so it needs at least as many entries; only
	/// objects whose active state must change are toggled.
	/// </summary>
	void SetActiveCity(){
		int counter = 0;
		foreach(GameObject mesh in cityMeshes){
			if(counter == activeCity){
				if(!mesh.active){
					mesh.SetActiveRecursively(true);
					cityLevels[counter].SetActiveRecursively(true);
				}
			}
			else{
				if(mesh.active){
					mesh.SetActiveRecursively(false);
					cityLevels[counter].SetActiveRecursively(false);
				}
			}
			counter++;
		}
		
		levelsList.animation.Play("Gears move in 1");
		levelsList.animation.Play("Gears move in");
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(LevelHolder.selectedLevel!=null){
			if(LevelHolder.selectedLevel.starCount>2){
				if(!star3.active)
					star3.SetActiveRecursively(true);
				if(!star2.active)
					star2.SetActiveRecursively(true);
				if(!star1.active)
					star1.SetActiveRecursively(true);
			}
			else if(LevelHolder.selectedLevel.starCount>1){
				if(star3.active)
					star3.SetActiveRecursively(false);
				if(!star2.active)
					star2.SetActiveRecursively(true);
				if(!star1.active)
					star1.SetActiveRecursively(true);
			}
			else if(LevelHolder.selectedLevel.starCount>0){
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
				// Clearing the selection lets the list-view branch further down run in this same
				// frame.
				if(rayCastHit.collider == backToMissions.collider)
				{
					LevelHolder.selectedLevel=null;
				}
				
				if(rayCastHit.collider == playMission.collider)
				{
					LoadingController.LoadLevel(LevelHolder.selectedLevel.levelScene);
				}
				
				// Arrows react only while active, and Update hides them at the ends, which keeps
				// activeCity within the cityMeshes index range.
				if(previousCity.active && rayCastHit.collider == previousCity.collider)
				{
					activeCity--;
					SetActiveCity();
				}
				
				if(nextCity.active && rayCastHit.collider == nextCity.collider)
				{
					activeCity++;
					SetActiveCity();
				}
				
				if(rayCastHit.collider == backButton.gameObject.collider){
					LoadingController.LoadLevel("room");
				}
					
			}
		}
		
		// While a level is selected, the arrows and other list items are hidden, its name and
		// letterText fill the info panel, and the animations are played again every frame.
		if(LevelHolder.selectedLevel!=null){
			if(toHideItems.active)
				toHideItems.SetActiveRecursively(false);
			
			if(previousCity.active)
				previousCity.SetActiveRecursively(false);
			
			if(nextCity.active)
				nextCity.SetActiveRecursively(false);
			
			levelName.text=LevelHolder.selectedLevel.levelName;
			levelDesc.text=LevelHolder.selectedLevel.letterText;
			
			levelInfo.animation.Play("Gears move in 2");
			levelsList.animation.Play("Gears move in 1");
		}
		else{
			levelInfo.animation.Play("Gears move in 1");
			levelsList.animation.Play("Gears move in 2");
			
			if(!toHideItems.active)
				toHideItems.SetActiveRecursively(true);
			
			// Next is hidden at the last city: with 3 cities and activeCity 2, 3 <= 3 holds.
			if(cityMeshes.Length <= activeCity+1){
				if(nextCity.active)
					nextCity.SetActiveRecursively(false);
			}
			else{
				if(!nextCity.active)
					nextCity.SetActiveRecursively(true);
			}
			
			if(activeCity <= 0){
				if(previousCity.active)
					previousCity.SetActiveRecursively(false);
			}
			else{
				if(!previousCity.active)
					previousCity.SetActiveRecursively(true);
			}
		}
	}
}
