/*
 * Keeps game-wide state in static fields that the other scripts read and write. Start resets the
 * per-run fields, Update maps the pause, tutorial and slow-mode flags onto Time settings and
 * submits the score once at game over, and FixedUpdate ends the pre-start phase after a countdown.
 */
using UnityEngine;

public class GameController : MonoBehaviour
{
	public static int gameState = GameState.RUNNING;
	public static class GameState {
		public const int RUNNING = 0;
		public const int GAME_OVER = 1;
	}
	public static int numberOfBars;
	public static bool preStart = true;
	public static int soundOnOff = 0;
	public static int musicOnOff = 0;
	public static bool isPaused = false;
	public static bool levelFinished = false;
	public static string[] globalLevelList;
	public static int[] globalLevelListUnlock;
	public static int[] globalLevelListStars;
	public static int[] globalAluminiumLevelList;
	public static int survivalPoints;
	public static bool isSlowMode;
	public static bool isTutorialVisible;
	private bool scoreSubmitted = false;
	/// <summary>
	/// Fixed steps left before preStart turns false; at a fixed step of 0.02 s, 120 steps last
	/// about 2.4 s of game time.
	/// </summary>
	private int startCounter = 120;
	private float standardFixedDeltaTime;
	
	private OnlineScoresController onlineScores;
	// Use this for initialization
	void Start ()
	{
		onlineScores = (OnlineScoresController)FindObjectOfType(typeof(OnlineScoresController));
		
		DistanceCounter.distance = 0;
		gameState = GameState.RUNNING;
		numberOfBars = 0;
		preStart = true;
		isPaused = false;
		levelFinished = false;
		standardFixedDeltaTime = Time.fixedDeltaTime;
		isTutorialVisible = false;
		isSlowMode = false;
	}
	
	public static void PlaySound(AudioClip audioClip){
		if(soundOnOff == 0){
			AudioSource.PlayClipAtPoint(audioClip, Camera.mainCamera.transform.position);
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		float desiredTimeScale = 1.0f;
		float desiredFixedDelta = standardFixedDeltaTime; 
	
		if( isPaused || isTutorialVisible )
		{
			desiredTimeScale = 0.0f;
		}
		else if ( isSlowMode )
		{
			desiredTimeScale = 0.2f;
			// Scaling the fixed step with the time scale keeps physics steps per real second the
			// same: 0.02 becomes 0.004 game seconds, which is still 0.02 real seconds.
			desiredFixedDelta = standardFixedDeltaTime * 0.2f;
		}
		else
		{
			desiredTimeScale = 1.0f;
		}
	
		 bool timeScaleDifferent = (!Mathf.Approximately(desiredTimeScale, Time.timeScale));
		 bool fixedDeltaDifferent = (!Mathf.Approximately(desiredFixedDelta, Time.fixedDeltaTime));
		
		if( timeScaleDifferent || fixedDeltaDifferent )
		{
      		Time.timeScale = desiredTimeScale;
        	Time.fixedDeltaTime = desiredFixedDelta;
		}
		
		// The score is distance plus survivalPoints and is reported once; the local best rises
		// only when beaten, and only when an OnlineScoresController was found.
		if (gameState == GameState.GAME_OVER && DistanceCounter.distance > 1 && scoreSubmitted == false) {
			if(onlineScores != null){
				onlineScores.ReportScore(DistanceCounter.distance+survivalPoints, "0", 0);
					if(PlayerPrefs.GetInt("LocalScore") < DistanceCounter.distance+survivalPoints){
						PlayerPrefs.SetInt("LocalScore", DistanceCounter.distance+survivalPoints);
					}
				scoreSubmitted = true;
			}
		}
	}
	
	void FixedUpdate(){
		if(startCounter < 1){
			preStart = false;
		}
		else{
			startCounter--;
		}
	}
	
	/// <summary>
	/// Needs globalLevelList and globalLevelListStars filled with the same length. Example: list a,
	/// b, c with b loaded and 2 stars over a stored 1: b's stars become 2, then the step at c
	/// unlocks c; if the loaded scene is last, nothing unlocks.
	/// </summary>
	public static void UnlockNextLevel(int numberOfStars){
		bool foundMatch = false;
		for(int i = 0; i < globalLevelList.Length; i ++){
			if(foundMatch)
			{
				PlayerPrefs.SetInt("unlocked "+globalLevelList[i], 1);
				foundMatch = false;
			}
			
			if(globalLevelList[i] == Application.loadedLevelName){
				if(numberOfStars>globalLevelListStars[i]){
					PlayerPrefs.SetInt("stars "+globalLevelList[i], numberOfStars);
					globalLevelListStars[i] = numberOfStars;
				}
				foundMatch = true;
			}
		}
	}
}
