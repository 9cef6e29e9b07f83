/*
 * Builds the social client when the object starts. The game name, a version made from the two
 * integer fields, the ids and the currency go into a configuration builder, the game object is
 * registered for listener messages, and awards content is added if an asset is set. The client
 * then creates its session controller.
 */
using UnityEngine;
using Scoreloop.CoreSocial.API;
using Scoreloop.CoreSocial.API.Model;

public class CoresocialTemplateBehaviourScript : MonoBehaviour {
	public ScoreloopClient client = null;
	
	public string slGameID = "GameID from http://developer.scoreloop.com";
	public string slGameSecret = "GameSecret from http://developer.scoreloop.com";
	public string slGameCurrency = "GameCurrency from http://developer.scoreloop.com";
	public string gameName = "Your Game Name Here";
	public int gameMaiorVersion = 1;
	public int gameMinorVersion = 0;

	public TextAsset awardAsset = null;


	void Start () {	
		//Set the basic configuration
		var builder = new Scoreloop.CoreSocial.API.ConfigurationBuilder();
		// The version is major.minor, so 1 and 0 give 1.0.
		builder.SetGame(gameName, new System.Version(gameMaiorVersion, gameMinorVersion), slGameID, slGameSecret, slGameCurrency);//Set the ids and secrets.

		builder.SetOption("UnityGameObject", gameObject);//Set the game object name for the listener messages.

		if(awardAsset != null)
			builder.SetAwardsContent(awardAsset.text);

		client = new ScoreloopClient(builder);
		client.CreateSessionController();
	}

	/// <summary>
	/// Logs the controller's error text when a request fails.
	/// </summary>
	private void RequestController_RequestFailed(object sender, Scoreloop.CoreSocial.API.Model.RequestControllerEventArgs<Scoreloop.CoreSocial.API.IRequestController> e)
	{
		Debug.Log("Request failed" + e.Controller.Error, null);
	}

	private void UserController_UserLoaded(object sender, Scoreloop.CoreSocial.API.Model.RequestControllerEventArgs<Scoreloop.CoreSocial.API.IUserController> e)
	{
	}
}
