using UnityEngine;

public class FloorController : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnTriggerEnter(Collider other){
		if(other.tag == "Player"){
        	// make the player controller disappear
			Destroy (other.gameObject);
			// State 1 means the run ended in failure; the GUI and the score submission react to
			// it.
			GameController.gameState = GameController.GameState.GAME_OVER;
		}
		
		if(other.tag == "Ragdoll"){
			Destroy (other.gameObject);
		}
	}
}
