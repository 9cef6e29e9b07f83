/*
 * Drives the in-level menus from mouse clicks: on a left click one ray is cast from the camera
 * object named "Camera", and the hit collider is compared against each menu text or button. Pause
 * state from GameController shows or hides the pause menu, and at game over the failure text, gear
 * and bar icons are set.
 */
using UnityEngine;

public class GameGui : MonoBehaviour {
	public TextMesh restartText;
	public TextMesh exitText;
	public TextMesh missionFailedText;
	public TextMesh nextMissionText;
	
	public GameObject pauseButton;
	public TextMesh pausedExit;
	public TextMesh pausedResume;
	public TextMesh pausedRestart;
	public GameObject gear;
	public GameObject pausedMenu;
	public GameObject bar1;
	public GameObject bar2;
	public GameObject bar3;

	public bool switchAmbientColor;
	
	private GameObject orthoCamera;
	// Use this for initialization
	void Start () {
		orthoCamera = GameObject.Find("Camera");
		gear.SetActiveRecursively(false);
		bar1.SetActiveRecursively(false);
		bar2.SetActiveRecursively(false);
		bar3.SetActiveRecursively(false);
		
		if(switchAmbientColor){
			RenderSettings.ambientLight = new Color(0.5372549f,0.5568628f,0.6039216f,1);
		}
	}
	
	void FixedUpdate () {
		
	}
	// Update is called once per frame
	void Update ()
	{
		bool foundRay = false;
		RaycastHit hitHolder = new RaycastHit();
		
		if(Input.GetMouseButtonDown(0)){
			Ray ray = orthoCamera.camera.ScreenPointToRay(Input.mousePosition);
			// Only hits within 100 units count; foundRay stays false on frames with no click, so
			// every button check below depends on it.
			foundRay = Physics.Raycast(ray, out hitHolder, 100);
		}
		
		if(GameController.isPaused)
		{
			if(!pausedMenu.active){
				pausedMenu.SetActiveRecursively(true);
			}
			if(foundRay && hitHolder.collider == pausedRestart.collider){
				LoadingController.LoadLevel(Application.loadedLevelName);
			}
			
			if(foundRay && hitHolder.collider == pausedExit.collider){
				LoadingController.LoadLevel("levels");
			}
			
			// Resuming also clears any music suppression.
			if(foundRay && hitHolder.collider == pausedResume.collider){
				GameController.isPaused = false;
				if(ChainMusic.instance != null && ChainMusic.instance.suppress){
					ChainMusic.instance.suppress = false;
				}
			}
		}
		else{
			if(pausedMenu.active)
				pausedMenu.SetActiveRecursively(false);
		}
		
		if(GameController.gameState == GameController.GameState.GAME_OVER){
			if(nextMissionText.gameObject.active)
				nextMissionText.gameObject.SetActiveRecursively(false);
			
			missionFailedText.text = "Mission\nfailed";
			if(!gear.active)
				gear.SetActiveRecursively(true);
			
			// Bars stay active only where numberOfBars reaches their index: with 2, bar1 and bar2
			// remain and bar3 is hidden.
			if(bar1.active && GameController.numberOfBars <= 0)
				bar1.SetActiveRecursively(false);
			
			if(bar2.active && GameController.numberOfBars < 2)
				bar2.SetActiveRecursively(false);
			
			if(bar3.active && GameController.numberOfBars < 3)
				bar3.SetActiveRecursively(false);
		}
		
		// The !gear.active guard lets this block run only on the frame the gear first appears.
		if(GameController.gameState == 2 && !gear.active){
			gear.SetActiveRecursively(true);
			
			if(bar1.active && GameController.numberOfBars <= 0)
				bar1.SetActiveRecursively(false);
			
			if(bar2.active && GameController.numberOfBars < 2)
				bar2.SetActiveRecursively(false);
			
			if(bar3.active && GameController.numberOfBars < 3)
				bar3.SetActiveRecursively(false);
		}
		
		// Pausing is only possible while the run is in progress.
		if(GameController.gameState == GameController.GameState.RUNNING && foundRay && hitHolder.collider == pauseButton.collider)
		{
			GameController.isPaused = true;
		}
				
		
		// Restart, next mission and exit are checked in every state, paused or not.
		if(foundRay && hitHolder.collider == restartText.collider){
			LoadingController.LoadLevel(Application.loadedLevelName);
		}
		
		if(foundRay && hitHolder.collider == nextMissionText.collider){
			LoadingController.LoadNextLevel();
		}
		
		if(foundRay && hitHolder.collider == exitText.collider){
			LoadingController.LoadLevel("levels");
		}
	}
}
