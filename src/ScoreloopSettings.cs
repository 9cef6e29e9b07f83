/*
 * Draws login and email fields and passes them to OnlineScoresController.UpdateLoginAndEmail when
 * saveText is clicked. Start asks for the current user data, which UserSettingsBehaviour copies
 * into the two public fields.
 */
using UnityEngine;
using Scoreloop.CoreSocial.API;
using Scoreloop.CoreSocial.API.Model;

// Scoreloop
public class ScoreloopSettings : MonoBehaviour {
	
	public GUIText backButtonImage;
	public GUIText saveText;
	public GUIText messageText;
	public GUISkin skin;
	
	public string userName=string.Empty;
	public string userEmail=string.Empty;
		
	private GameController gameController; // main game logic
	
	void Start ()
	{
		gameController=(GameController)FindObjectOfType(typeof(GameController));
		OnlineScoresController.instance.GetUserLoginAndEmail();
	}
	
	void Update ()
	{
		
		
		if(Input.GetMouseButtonDown(0)&&backButtonImage.HitTest(Input.mousePosition))
		{
			LoadingController.LoadLevel("scores");
		}
		
		if(Input.GetMouseButtonDown(0)&&saveText.HitTest(Input.mousePosition))
		{
			OnlineScoresController.instance.UpdateLoginAndEmail(userName,userEmail);
		}
	}
	
	void OnGUI()
	{
		GUI.skin=skin;
		
        // Layout uses a virtual 1200 by 750 screen: on a 2400 by 1500 display the scale is 2, so
        // the login field at (220,180) is drawn at (440,360).
        GUI.matrix = Matrix4x4.TRS (Vector3.zero, Quaternion.identity, new Vector3 (Screen.width / 1200.0f, Screen.height / 750.0f, 1.0f));
		
		userName=GUI.TextField(new Rect(220,180,860,65),userName);
		userEmail=GUI.TextField(new Rect(220,300,860,65),userEmail);
	}
}
