using UnityEngine;

/// <summary>
/// Survival mode: keeps placing city parts, picked at random from the prefabs, end to end along x
/// ahead of the hero; currentCityPart is the newest one placed.
/// </summary>
public class CityGenerator : MonoBehaviour {
	public GameObject[] cityParts;
	public GameObject hero;
	public float partLength = 40.0f;
	// A new part is placed while the newest one starts less than this far ahead of the hero.
	public float buildAhead = 40.0f;
	public GameObject currentCityPart;
	
	// Use this for initialization
	void Start () {
		PlaceNextPart(transform.position);
	}
	
	// Update is called once per frame
	void Update () {
		if(hero != null && currentCityPart.transform.position.x - hero.transform.position.x < buildAhead){
			PlaceNextPart(currentCityPart.transform.position + new Vector3(partLength, 0, 0));
		}
	}
	
	void PlaceNextPart(Vector3 position){
		GameObject part = cityParts[Random.Range(0, cityParts.Length)];
		currentCityPart = (GameObject)Instantiate(part, position, Quaternion.identity);
	}
}
