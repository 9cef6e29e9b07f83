using UnityEngine;

public class SlidingPipe : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	/// <summary>
    /// OnTrigger is called when collider->collider enters the trigger.
    /// </summary>
    /// <param name="other">The collider on the collider.</param>
    void OnTriggerEnter(Collider other)
    {
        if(other.tag=="Player")
		{
			// Only when no slide is running, the player is snapped one unit to the side of the
			// pipe they came from.
			if(this.transform.position.x - other.transform.position.x > 0 && RunnerController.isOnSlidingCounter <=0)
			{
				other.transform.position=new Vector3(this.transform.position.x-1,other.transform.position.y,0); 
			}
			else if(this.transform.position.x - other.transform.position.x < 0 && RunnerController.isOnSlidingCounter <=0)
			{
				other.transform.position=new Vector3(this.transform.position.x+1,other.transform.position.y,0);
			}
			
			// Refilled on every contact frame; RunnerController is expected to count it down after
			// the player leaves.
			RunnerController.isOnSlidingCounter=5;	
		}
    }
	
	void OnTriggerStay(Collider other)
    {
		if(other.tag=="Player")
		{
			RunnerController.isOnSlidingCounter=5;
		}
	}
}
