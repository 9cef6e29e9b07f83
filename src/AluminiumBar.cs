using UnityEngine;

/// <summary>
/// A bar the Player picks up once; the bars picked up make the level's stars.
/// </summary>
public class AluminiumBar : MonoBehaviour {
	private bool isTaken = false;
	
	void OnTriggerEnter(Collider other){
		if(isTaken == false && other.tag == "Player"){
			isTaken = true;
			GameController.numberOfBars++;
			Destroy(gameObject);
		}
	}
}
