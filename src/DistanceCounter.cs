using UnityEngine;

public class DistanceCounter : MonoBehaviour {
	public GameObject hero;
	public static int distance = 0;
	
	// Use this for initialization
	void Start () {
		distance = 0;
	}
	
	// Update is called once per frame
	void Update () {
		// Once the hero is destroyed the score text stops changing and keeps its last value.
		if (hero != null) {
			// Distance only grows, so running backwards never lowers the score; the cast
			// truncates, e.g. x = 12.9 gives 12.
			if(hero.transform.position.x > distance)
			{
				distance = (int)hero.transform.position.x;
				guiText.text = "Score: " + (distance+GameController.survivalPoints);
			}
				
		}
	}
}
