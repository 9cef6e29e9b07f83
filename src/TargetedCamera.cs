using UnityEngine;


/// <summary>
/// Turns every frame to face target; target must be assigned or Update throws.
/// </summary>
public class TargetedCamera : MonoBehaviour
{
	public GameObject target;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		transform.LookAt(target.transform.position);
	}
}
