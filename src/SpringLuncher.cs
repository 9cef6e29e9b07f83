using UnityEngine;

public class SpringLuncher : MonoBehaviour {

	public AudioClip bounceSound;
	private Animation animationChild;
	// Use this for initialization
	void Start () {
		animationChild= gameObject.GetComponentInChildren<Animation>();
	}
	
	/// <summary>
    /// OnTrigger is called when collider->collider enters the trigger.
    /// </summary>
    /// <param name="other">The collider on the collider.</param>
    void OnTriggerEnter(Collider other)
    {
        if(other.tag=="Player")
		{
			animationChild.Play("spring");
			GameController.PlaySound(bounceSound);
			// Replaces vertical speed with 30 rather than adding to it, so every spring bounce has
			// the same height and keeps horizontal speed.
			other.rigidbody.velocity=new Vector3(other.rigidbody.velocity.x,30,0);	
		}
    }
}
