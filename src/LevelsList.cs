/*
 * Loads the level list and saved progress into GameController once per application run, guarded by
 * the static loadedLevelsFromPrefs; later scene loads keep the cached arrays.
 */
using UnityEngine;

public class LevelsList : MonoBehaviour {
	public string[] stringLevelList;
	public static bool loadedLevelsFromPrefs = false;
	public static int finishedLevels = 0;
	
	// Use this for initialization
	void Start () {
		if(loadedLevelsFromPrefs == false){
			finishedLevels = 0;
			GameController.globalLevelListStars = new int[stringLevelList.Length];
			GameController.globalLevelList = stringLevelList;
			// finishedLevels counts entries whose "unlocked " key is 1.
			for(int i = 0; i < GameController.globalLevelList.Length; i++){
				if(PlayerPrefs.GetInt("unlocked "+GameController.globalLevelList[i]) == 1){
					finishedLevels++;
				}
			}
			// Stars default to 0 for levels never scored.
			for(int i = 0; i < GameController.globalLevelList.Length; i++){
				GameController.globalLevelListStars[i] = PlayerPrefs.GetInt("stars "+GameController.globalLevelList[i], 0);
			}
			
			loadedLevelsFromPrefs = true;
		}
	}
	
	// Update is called once per frame
	void Update () {
	}
}
