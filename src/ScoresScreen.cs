/*
 * Scrolls the scores text by dragging and provides back and settings buttons that switch scenes.
 * Update turns the vertical drag into a target offset, clamps it and eases scrollOffsetY toward
 * it; scrollOffsetY sets the text's viewport height.
 */
using UnityEngine;

public class ScoresScreen : MonoBehaviour {
	
    private float velocityY = 100.0f;
	private float scrollOffsetY;
	private float offset;
	
	public GUIText backButtonImage;
	public GUIText settings;
	
	public GUIText scoresText;
	
	private float dragStart;
	private float dragLength;
	private float oldOffsetY;
	private bool isDragging=false;
	
	private GameController gameController;
	
	// Use this for initialization
	void Start () {
		// Lowest allowed scroll offset, equal to five screen heights.
		offset=5 * Screen.height;
	  	
		OnlineScoresController.instance.GetScores(0,0);
	
		gameController = (GameController)FindObjectOfType(typeof(GameController));
	}
	
	void Update ()
	{
		
		if(Input.GetMouseButtonDown(0)&&backButtonImage.HitTest(Input.mousePosition))
		{
			LoadingController.LoadLevel("levels");
		}
		if(Input.GetMouseButtonDown(0)&&settings.HitTest(Input.mousePosition))
		{
			LoadingController.LoadLevel("settings");
		}
		
		
		
		
		scoresText.transform.position=new Vector3(scoresText.transform.position.x,0.9f+ (-scrollOffsetY/Screen.height),-1);
		
		if(Input.GetMouseButtonDown(0)&& isDragging==false)
		{
			dragStart=-Input.mousePosition.y;
			oldOffsetY=scrollOffsetY;
			isDragging=true;
		}
		if(Input.GetMouseButton(0)&& isDragging==true)
		{
			// dragStart is the negated press height, so this equals oldOffsetY minus how far the
			// pointer rose. On a 750-pixel screen, a 150-pixel upward drag from rest gives -150,
			// which moves the text from 0.9 toward 1.1.
			dragLength=oldOffsetY-Input.mousePosition.y-dragStart;
		}
		
		if(Input.GetMouseButtonUp(0))
		{
			isDragging=false;
		}
			
		if(dragLength>0)
		{
			dragLength=0;
		}
		
		if(dragLength < -offset)
		{
			dragLength=-offset;
		}
		
		if(isDragging==true&&Mathf.Abs(dragLength-oldOffsetY)> 30)
		{
		}
		
		scrollOffsetY = Mathf.SmoothDamp (scrollOffsetY, dragLength, ref velocityY, 0.1f);
		
	}
}
