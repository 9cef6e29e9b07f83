/*
 * Wraps the Scoreloop client in a singleton that survives scene loads and is reached through the
 * static instance. Start builds the client once and sets scoreloopWorks, and every public request
 * does nothing unless that flag is true. Each request creates a new controller, wires its events
 * and starts it. Results arrive later through the private handlers, which post scores or user data
 * to NotificationDispatcher for ScoreDisplayBehaviour and UserSettingsBehaviour.
 * GetUserLoginAndEmail captures the settings screen so the user-update handlers can show progress
 * and errors on it.
 */
using UnityEngine;
using System;
using System.Collections;
using Scoreloop.CoreSocial.API;
using Scoreloop.CoreSocial.API.Model;

// Scoreloop
public class OnlineScoresController : MonoBehaviour {

	/// <summary>
	/// Set by the first Start to run; later copies destroy themselves, so this points at the one
	/// surviving object.
	/// </summary>
	public static OnlineScoresController instance;
	public ScoreloopClient client;
	public int gameMinorVersion = 0;
	public TextAsset awardAsset;
	
	/// <summary>
	/// Checked by every request and handler; false means the client could not be created, so all
	/// Scoreloop calls are skipped.
	/// </summary>
	public bool scoreloopWorks = false;
	
	public string slGameID = "YOUR_SCORELOOP_GAME_ID";
	public string slGameSecret = "YOUR_SCORELOOP_GAME_SECRET";
	public string slGameCurrency = "GWS";
	
	public string gameName = "Synergy Blade";
	public int gameMajorVersion = 1;
	
	/// <summary>
	/// Filled only by GetUserLoginAndEmail; until then, and after that screen's object is
	/// destroyed, the Unity null check in the handlers skips the form updates.
	/// </summary>
	private ScoreloopSettings settings;
	
	public static Scoreloop.CoreSocial.API.Model.Score[] scoresList;
	
	void OnApplicationPause()
	{
	}
	
	// Use this for initialization
	void Start ()
	{
		// A second controller that arrives with a newly loaded scene removes its whole GameObject
		// and returns before touching the client, so only one client exists.
		if (instance != null && instance != this) {
			Destroy (gameObject);
			return;
		}
		
		instance = this;
		DontDestroyOnLoad (gameObject);
		

		ConfigurationBuilder builder = new ConfigurationBuilder();
		
		builder.SetGame(string.Empty,
			 1,
			 5,
			 slGameID,
			 slGameSecret,
			 slGameCurrency);
		
		if(awardAsset!=null)
		{
			builder.SetAwardsContent(awardAsset.text, null);
		}
		
		// Set before the try so that only an exception from creating the client or session below
		// turns Scoreloop off.
		scoreloopWorks=true;
		
		try
		{
			client = new ScoreloopClient (builder);
			client.CreateSessionController();
			
			// If a GameObject with this exact name exists, it is also kept across scene loads; if
			// not, nothing happens.
			GameObject leaderboardController = GameObject.Find("New Game Object");
			
			if(leaderboardController)
			{
				DontDestroyOnLoad(leaderboardController);
			}
			
			client.Timeout = 999999;
		}
		catch
		{
			scoreloopWorks=false;
		}
	}
	
    static void testfun()
    {
        Debug.Log("works");
    }
	
    /// <summary>
    /// Logs the exception's type name, then its message and stack trace when the object is an
    /// Exception, or the object itself otherwise.
    /// </summary>
    static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
    {
        Debug.Log("Stopped at unhandled exception: " + e.ExceptionObject.GetType().Name);

        Exception exc = e.ExceptionObject as Exception;
        if (exc != null) {
            Debug.Log("Message: " + exc.Message);
            Debug.Log("Stack: " + exc.StackTrace);
        } else {
            Debug.Log("Exception: " + e.ExceptionObject);
        }
    }
	
	private void RequestController_RequestCancelled(object sender, RequestControllerEventArgs<IRequestController> e)
	{
		Debug.Log("Request cancelled" + e.Controller.Error);
	}
	
	private void RequestController_RequestFailed(object sender, RequestControllerEventArgs<IRequestController> e)
	{
		Debug.Log("Request failed:" + e.Controller.Error);
	}
	
	private void UserController_RequestFailed(object sender,RequestControllerEventArgs<IRequestController> e)
	{
		if(scoreloopWorks)
		{
			// The error detail is read as a UserUpdateDetailsMask and matched by its text form. A
			// lone NameTaken, NameInvalid or EmailInvalid, or the exact combined text for both
			// email and name invalid, picks a specific message. Any other value, such as NameTaken
			// together with EmailInvalid, keeps the generic message.
			UserUpdateDetailsMask errorMask = (UserUpdateDetailsMask)(e.Error.ErrorDetail);
			string message="Login/email update failed";
			
			if(errorMask.ToString()=="NameTaken")
			{
				message="Login is already taken";
			}
			if(errorMask.ToString()=="NameInvalid")
			{
				message="Login is invalid";
			}
			if(errorMask.ToString()=="EmailInvalid")
			{
				message="Email is invalid";
			}
			if(errorMask.ToString()=="EmailInvalid, NameInvalid")
			{
				message="Email and Login is invalid";
			}
			if(settings)
			{
				settings.messageText.text=message;
				settings.saveText.enabled=true;
			}
		}
	}
	
	/// <summary>
	/// Clears the form message, re-enables saving and posts the loaded user so
	/// UserSettingsBehaviour.DisplayUserData can fill the fields.
	/// </summary>
	private void UserController_UserLoaded(object sender, RequestControllerEventArgs<IUserController> e)
	{
		if(scoreloopWorks)
		{
			if(settings)
			{
				settings.messageText.text=string.Empty;
				settings.saveText.enabled=true;
			}
			NotificationDispatcher<User>.Post(e.Controller.User, string.Empty);
		}
	}

	private void ScoresController_ScoresLoaded(object sender, RequestControllerEventArgs<IScoresController> e)
	{
		if(scoreloopWorks)
		{
			// Sends the loaded page to every Score[] receiver, such as
			// ScoreDisplayBehaviour.DisplayScores, with an empty context string.
			NotificationDispatcher<Score[]>.Post(e.Controller.Scores, string.Empty);
		}
	}
	
	private void ChallengesController_ChallengesLoaded(object sender, RequestControllerEventArgs<IChallengesController> e) 
	{
		if(scoreloopWorks)
		{
			NotificationDispatcher<Challenge[]>.Post(e.Controller.Challenges, string.Empty);
		}
	}
	
	private void GamesController_GamesLoaded(object sender, RequestControllerEventArgs<IGamesController> e) 
	{
		if(scoreloopWorks)
		{
			NotificationDispatcher<Game[]>.Post(e.Controller.Games, string.Empty);
		}
	}
		
	/// <summary>
	/// Marks the named achievement as achieved and submits it on a new controller. Any exception
	/// thrown during these two calls is caught and dropped, and failures reported by the server are
	/// only logged.
	/// </summary>
	public void ReportAchievement(string achievementName)
	{
		if(scoreloopWorks)
		{
			client.Timeout = 999999;
		
			var achievementController = client.CreateAchievementController();
			achievementController.RequestFailed += (sender,e)=>
			{
				Debug.Log("Achievement submission failed with error: " + e.Error);
			};
			
			achievementController.AchievementSubmitted += (sender,e)=>
			{
				Debug.Log("Achievement uploaded to server!");
			};
			try
			{
				achievementController.SetAchieved(achievementName);
				achievementController.Submit(achievementController.Achievement);
			}
			catch (System.Exception)
			{
			}
		}
	}
	
	public void UpdateLoginAndEmail(string login,string email)
	{
		if(scoreloopWorks)
		{
			IUserController userController = client.CreateUserController();
		
			// The form shows progress and disables saving until UserUpdated or
			// UserController_RequestFailed enables it again; this only happens if
			// GetUserLoginAndEmail has already captured settings.
			if(settings)
			{
				settings.messageText.text="update in progress";
				settings.saveText.enabled=false;
			}
			
			((IRequestController)userController).RequestFailed += new EventHandler<RequestControllerEventArgs<IRequestController>>(this.UserController_RequestFailed);
			userController.UserUpdated += (sender,e)=>
			{
				if(settings)
				{
					settings.messageText.text="User updated";
					settings.saveText.enabled=true;
				}
			};
	
			userController.Update(login,email);
		}
	}
	
	public void GetScores(int mode,int searchType)
	{
		if(scoreloopWorks)
		{
			var scoresController = client.CreateScoresController();	
			scoresController.ScoresLoaded += new EventHandler<RequestControllerEventArgs<IScoresController>>(this.ScoresController_ScoresLoaded);
			scoresController.RequestFailed += (sender,e)=>
			{
				Debug.Log("Scores loading failed with error: " + e.Error);
			};
			
			scoresController.RequestCancelled += (sender,e)=>
			{
				Debug.Log("Scores loading cancelled with error: " + e.Error);
			};
			
			// searchType 0 loads the global list and 1 loads the last 24 hours for the player's
			// country, both with Range(0,50) and the given mode. Any other value sends no request,
			// so ScoresLoaded never fires.
			if(searchType==0) // show global highscore
			{
				scoresController.LoadScores(scoresController.GlobalSearchList, new Scoreloop.CoreSocial.API.Model.Range(0,50),mode);
			}
			
			// show national highscore (e.g. best scores of the last 24 hours from the player's country)
			if(searchType==1)
			{
				scoresController.LoadScores(scoresController.CreateScoreSearchList(ScoreSearchListTimeScope._24Hours, ScoreSearchListCountryScope.My, ScoreSearchListSocialScope.None), 
					new Scoreloop.CoreSocial.API.Model.Range(0,50), mode);
			}
		}
	}
	
	public void GetUserLoginAndEmail()
	{
		if(scoreloopWorks)
		{
			// Requires a ScoreloopSettings in the loaded scene, because saveText is used at once;
			// saving stays disabled until UserController_UserLoaded enables it again.
			settings=(ScoreloopSettings)FindObjectOfType(typeof(ScoreloopSettings));
			settings.saveText.enabled=false;
			IUserController userController = client.CreateUserController();
			
			userController.UserLoaded += new EventHandler<RequestControllerEventArgs<IUserController>>(this.UserController_UserLoaded);
			((IRequestController)userController).RequestCancelled += new EventHandler<RequestControllerEventArgs<IRequestController>>(this.RequestController_RequestCancelled);
			((IRequestController)userController).RequestFailed += new EventHandler<RequestControllerEventArgs<IRequestController>>(this.RequestController_RequestFailed);
			userController.Load(Scoreloop.CoreSocial.API.Model.UserLoadScope.Full);
		}
	}
	
	public void ReportScore(int score, string leaderboard, int levelNum)
	{
		if(scoreloopWorks)
		{
			client.Timeout = 999999;
			var scoreController = client.CreateScoreController();		

			scoreController.RequestFailed += (sender,e)=>
			{
				Debug.Log("Score submission failed with error: " + e.Error);
			};
			
			scoreController.ScoreSubmitted += (sender,e)=>
			{
				Debug.Log("Brawo! Score submitted!");
			};
		
			// The score is created from the value and levelNum, then submitted; success and
			// failure are only logged.
			Score newScore = scoreController.CreateScore(score, levelNum);
			scoreController.Submit(newScore);
		}
	}
	
	public static void ViewDashboard()
	{
	}
	
	public static void ViewLeaderboard(string id)
	{
	}
}
