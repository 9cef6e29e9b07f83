using UnityEngine;

public class Orbiter : MonoBehaviour
{
	// Controls the distance of orbit
	public float radius = 10.0f;
	
	// Controls the speed of orbit
	public float temporalScaleFactor = 1.0f;

	void Start()
	{

	} 

	void Update()
	{
		// One orbit takes 2π / temporalScaleFactor seconds; starts at the top since sine is zero
		// at time zero.
		float interval = Time.time * temporalScaleFactor;
		transform.localPosition = new Vector3(radius * Mathf.Sin(interval), radius * Mathf.Cos(interval), 0.0f);
	}   
}
