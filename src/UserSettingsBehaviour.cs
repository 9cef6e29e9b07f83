/*
 * Fills the ScoreloopSettings on the same GameObject with the user data posted by
 * OnlineScoresController. Start subscribes DisplayUserData first, then requests the user.
 */
using UnityEngine;
using Scoreloop.CoreSocial.API;
using Scoreloop.CoreSocial.API.Model;

/// <summary>
/// Fills the settings form with the user's login and email.
/// </summary>
public class UserSettingsBehaviour : MonoBehaviour
{
	public string title;
	public int offset;
	
	public int count = 5;
	
	private ScoreloopSettings scoreloopSettings;
	
	void Start()
	{
		scoreloopSettings=(ScoreloopSettings)GetComponent(typeof(ScoreloopSettings));
		NotificationDispatcher<User>.AddReceiver (new NotificationListener<User>(DisplayUserData));
		OnlineScoresController.instance.GetUserLoginAndEmail();
	}
	
	void OnDisable ()
	{
		NotificationDispatcher<User>.RemoveReceiver (new NotificationListener<User>(DisplayUserData));
	}
	
	void DisplayUserData(User user, string ctx)
	{
		// A missing email becomes an empty string, so the email text field never gets null; the
		// login is copied unchanged.
		if(user.Email==null)
		{
			scoreloopSettings.userEmail=string.Empty;
		}
		else
		{
			scoreloopSettings.userEmail=user.Email;
		}
		
		scoreloopSettings.userName=user.Login;
	}
}
