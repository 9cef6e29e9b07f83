using UnityEngine;

/// <summary>
/// The level's end: the Player reaching it finishes the level once and saves the bars as stars.
/// </summary>
public class LevelEnd : MonoBehaviour {
	
	void OnTriggerEnter(Collider other){
		if(GameController.levelFinished == false && other.tag == "Player"){
			GameController.levelFinished = true;
			GameController.gameState = 2;
			GameController.UnlockNextLevel(GameController.numberOfBars);
		}
	}
}
