/*
 * Loads scenes behind a loading screen: static LoadLevel finds the object named
 * "LoadingController" and has it show the loading text and texture first. Start restores normal
 * time scale and music after a load; Escape steps back through the scenes.
 */
using UnityEngine;

public class LoadingController : MonoBehaviour {
	public GUIText loadingText;
	public GUITexture loadingTexture;
	
	// Use this for initialization
	void Start () {
		Time.timeScale = 1;
		if(ChainMusic.instance != null && ChainMusic.instance.suppress){
			ChainMusic.instance.suppress = false;
		}
	}
	
	 public static void LoadLevel (string levelname){
		GameObject.Find("LoadingController").GetComponent<LoadingController>().LoadLevelAndLoading(levelname);
	}
	
	public void LoadLevelAndLoading(string levelname){
		loadingText.enabled = true;
		loadingTexture.enabled = true;
		Application.LoadLevel(levelname);
		
	}
	
	/// <summary>
	/// Pausing or losing focus suppresses music; resume, regained focus or the next scene load clears it.
	/// </summary>
	void OnApplicationPause(bool paused) {
		if(ChainMusic.instance!=null){
			ChainMusic.instance.suppress = paused;
		}
	}
	void OnApplicationFocus(bool focused) {
		if(ChainMusic.instance!=null){
			ChainMusic.instance.suppress = !focused;
		}
	}
	
	/// <summary>
	/// Stars are summed up to and including each entry; after the current scene it loads the first
	/// later level whose requirement the sum meets, else "levels". Example: stars 3, 2, 0 and
	/// requirements 0, 0, 4, on the second level: the sum at the third is 5, so the third loads.
	/// </summary>
	public static void LoadNextLevel()
	{
		bool foundMatch = false;
		int numberOfStars = 0;
		for(int i = 0; i < GameController.globalLevelList.Length; i ++){
			numberOfStars += GameController.globalLevelListStars[i];
			if(foundMatch && numberOfStars >= GameController.globalAluminiumLevelList[i]){
				LoadLevel(GameController.globalLevelList[i]);
				foundMatch = false;
				return;
			}
			
			if(GameController.globalLevelList[i] == Application.loadedLevelName){
				foundMatch = true;
			}
		}
		LoadLevel("levels");
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetKeyDown(KeyCode.Escape)){
			if(Application.loadedLevelName == "room"){
				Application.Quit();
			}else if(Application.loadedLevelName == "levels"){
					LoadLevel("room");
			}
			else
			{
				LoadLevel("levels");
			}
			
		}
	}
}
