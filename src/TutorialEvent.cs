/*
 * Shows a tutorial menu when RunEvent is called, then waits for the one swipe or tap named by
 * requiredAction. When that input comes, the menu is hidden, the global tutorial flag is cleared
 * and this object is destroyed.
 */
using UnityEngine;

public class TutorialEvent : MonoBehaviour {
	public GameObject tutorialMenu;
	public RunnerController runnerController;
	public enum RequiredActions{SwipeUp,SwipeDown,SwipeLeft,SwipeRight,Tap};
	public RequiredActions requiredAction=RequiredActions.SwipeDown;

	bool activated;


	// Use this for initialization
	void Start () {
		// The menu stays hidden until RunEvent turns it on.
		tutorialMenu.SetActiveRecursively(false);
	}
	
	// Update is called once per frame
	void Update () {
		// Input is ignored until RunEvent has run, so an early swipe does not finish the step.
		if(activated){
			if(runnerController.swipeUp && requiredAction==RequiredActions.SwipeUp){
				GameController.isTutorialVisible=false;
				tutorialMenu.SetActiveRecursively(false);
				Destroy(gameObject);
			}
			
			if(runnerController.swipeDown && requiredAction==RequiredActions.SwipeDown){
				GameController.isTutorialVisible=false;
				tutorialMenu.SetActiveRecursively(false);
				Destroy(gameObject);
			}
			
			if(runnerController.swipeLeft && requiredAction==RequiredActions.SwipeLeft){
				GameController.isTutorialVisible=false;
				tutorialMenu.SetActiveRecursively(false);
				Destroy(gameObject);
			}
			
			if(runnerController.swipeRight && requiredAction==RequiredActions.SwipeRight){
				GameController.isTutorialVisible=false;
				tutorialMenu.SetActiveRecursively(false);
				Destroy(gameObject);
			}
			
			// Tap accepts any press of the left mouse button this frame.
			if(Input.GetMouseButtonDown(0) && requiredAction==RequiredActions.Tap){
				GameController.isTutorialVisible=false;
				tutorialMenu.SetActiveRecursively(false);
				Destroy(gameObject);
			}
		}
	}

	public void RunEvent(){
		activated=true;
		GameController.isTutorialVisible=true;
		tutorialMenu.SetActiveRecursively(true);
	}
}
