using UnityEngine;

public class Hook : MonoBehaviour {
	private float startY;
	public float distance = 2f;
	
	// Use this for initialization
	void Start () {
		startY = transform.position.y;
	}
	
	// Update is called once per frame
	void Update () {
		// Bobs up and down around the start height with a period of 2π seconds; z is forced to 0.
		transform.position = new Vector3(transform.position.x, startY+Mathf.Sin(Time.time) * distance, 0);
	}
}
