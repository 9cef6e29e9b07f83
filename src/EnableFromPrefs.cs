using UnityEngine;

public class EnableFromPrefs : MonoBehaviour {
	public string prefName = string.Empty;
	
	// Use this for initialization
	void Start () {
		// Hidden by default; shown only when the pref has been set to 1.
		renderer.enabled = false;
		if(PlayerPrefs.GetInt(prefName,0) == 1){
			renderer.enabled = true;
		}
	}
	
	// Update is called once per frame
	void Update () {
	}
}
