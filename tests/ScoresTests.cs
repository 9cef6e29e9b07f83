/*
 * Checks online scores through ScoreloopService: the ranked board text, the 24-hour country list,
 * score reporting at the end of a run, achievements, client configuration, the scores screen and
 * the account form. The constructor makes an OnlineScoresController and runs a frame, so each test
 * starts with it in place. Tests that need a differently set up controller call Host.Reset and
 * make their own. Loaded returns the scores found by the search list with the given index.
 */
using System;
using Scoreloop.CoreSocial.API;
using Scoreloop.CoreSocial.API.Model;
using UnityEngine;
using Xunit;

public class ScoresTests : GameTest
{
	public ScoresTests()
	{
		Make<OnlineScoresController>("OnlineScoresController");
		Host.Frame();
	}

	[Fact]
	public void TheBoardListsRanksBestFirstFromItsOffsetWithLongLoginsCut()
	{
		ScoreloopService.AddScore("ann", "PL", 95, 0, DateTime.UtcNow);
		ScoreloopService.AddScore("bob", "PL", 30, 0, DateTime.UtcNow);
		ScoreloopService.AddScore("averyveryverylongloginname", "PL", 90, 0, DateTime.UtcNow);
		PlayerPrefs.SetInt("LocalScore", 64);
		ScoreDisplayBehaviour board = Make<ScoreDisplayBehaviour>("Board");
		board.gameObject.AddComponent<TextMesh>();
		board.loadingScoresText = Make("Loading scores");
		board.yourScore = Make<TextMesh>("Your score");
		// An offset of 1 starts at rank 2 and leaves out ann's 95. The 26-letter login is shown as
		// its first 18 letters plus "...".
		board.offset = 1;
		board.title = "Best";
		Host.Frames(3);
		Assert.Equal("Best\n2. averyveryverylongl... scored 90\n3. bob scored 30\n", board.GetComponent<TextMesh>().text);
		// Three frames give the board time to load, fill its text and hide the loading object.
		Assert.Equal("your score:\n64\n", board.yourScore.text);
		Assert.False(board.loadingScoresText.active);
	}

	[Fact]
	public void The24HourListKeepsTodaysScoresOfTheCountryAndOtherSearchesLoadNothing()
	{
		ScoreloopService.AddScore("ann", "PL", 95, 0, DateTime.UtcNow.AddHours(-25));
		ScoreloopService.AddScore("bob", "US", 80, 0, DateTime.UtcNow);
		ScoreloopService.AddScore("cid", "PL", 10, 0, DateTime.UtcNow.AddHours(-1));
		// List 0 holds all three scores. List 1 keeps only cid, the one from PL within 24 hours:
		// ann's is 25 hours old and bob is from US. List 2 returns null.
		Assert.Equal(3, Loaded(0).Length);
		Assert.Equal("cid", Assert.Single(Loaded(1)).User.Login);
		Assert.Null(Loaded(2));
	}

	[Fact]
	public void AFailedRunReportsOnceAndKeepsTheBestLocalScore()
	{
		Make<GameController>("GameController");
		PlayerPrefs.SetInt("LocalScore", 50);
		Host.Frame();
		// A gameState of 1 ends the run. Its 40 is below the stored 50, so the local score stays
		// 50 but the run is still reported.
		GameController.gameState = 1;
		DistanceCounter.distance = 40;
		Host.Frames(3);
		Assert.Equal(50, PlayerPrefs.GetInt("LocalScore"));
		Assert.Single(Loaded(0));

		// The second run adds survival points to distance: 30 plus 30 gives a new best of 60.
		// Setting values after the run ended does not send a third report.
		Host.Load("city1");
		Make<GameController>("GameController");
		Host.Frame();
		GameController.gameState = 1;
		DistanceCounter.distance = 1;
		Host.Frames(3);
		GameController.survivalPoints = 30;
		DistanceCounter.distance = 30;
		Host.Frames(3);
		Assert.Equal(60, PlayerPrefs.GetInt("LocalScore"));
		Assert.Equal(2, Loaded(0).Length);
	}

	[Fact]
	public void AnAchievementIsSubmittedToTheServiceThatItsAwardsAreSetUpWith()
	{
		// Clears the constructor's controller so the new one, holding the award asset, builds the
		// client.
		Host.Reset();
		OnlineScoresController scores = Make<OnlineScoresController>("OnlineScoresController");
		scores.awardAsset = new TextAsset("awards");
		Host.Frame();
		Assert.Equal("awards", scores.client.Configuration.AwardsContent);
		OnlineScoresController.instance.ReportAchievement("first run");
		Host.Frame();
		Assert.Contains("first run", ScoreloopService.Achievements);
	}

	[Fact]
	public void TheTemplateBuildsAClientFromItsInspectorValues()
	{
		CoresocialTemplateBehaviourScript plain = Make<CoresocialTemplateBehaviourScript>("Plain");
		CoresocialTemplateBehaviourScript awarded = Make<CoresocialTemplateBehaviourScript>("Awarded");
		awarded.gameName = "Runner";
		awarded.gameMinorVersion = 2;
		awarded.awardAsset = new TextAsset("awards");
		Host.Frame();
		// Without an award asset the content stays null, and the client's options hold the
		// component's own game object.
		Assert.Null(plain.client.Configuration.AwardsContent);
		Assert.Same(plain.gameObject, plain.client.Configuration.Options["UnityGameObject"]);
		ConfigurationBuilder built = awarded.client.Configuration;
		Assert.Equal("awards", built.AwardsContent);
		Assert.Equal("Runner", built.GameName);
		// Minor version 2 becomes version 1.2.
		Assert.Equal(new Version(1, 2), built.GameVersion);
		Assert.Equal(awarded.slGameSecret, built.GameSecret);
	}

	/// <summary>
	/// The scores scene: the board with its back button top left and its settings button top right.
	/// </summary>
	static ScoresScreen Board()
	{
		// Buttons are placed in screen-fraction coordinates. The later presses at 102,691 and
		// 922,691 land on back and settings.
		Loading();
		ScoresScreen screen = Make<ScoresScreen>("Scores screen");
		screen.backButtonImage = Make<GUIText>("Back", 0.1f, 0.9f);
		screen.settings = Make<GUIText>("Settings", 0.9f, 0.9f);
		screen.scoresText = Make<GUIText>("Scores");
		Host.Frame();
		return screen;
	}

	[Fact]
	public void TheScoresScreenScrollsByDraggingWithinItsBoundsAndItsButtonsLeave()
	{
		ScoresScreen screen = Board();
		PressAt(500, 100);
		Input.mousePosition = new Vector3(500, 484, 0);
		Host.Frames(30);
		// Dragging 384 px up lifts the text 0.5. Dragging far past either end clamps it between
		// 0.9 and 5.9.
		Assert.Equal(1.4f, screen.scoresText.transform.position.y, 2);
		Input.mousePosition = new Vector3(500, -900, 0);
		Host.Frames(30);
		Assert.Equal(0.9f, screen.scoresText.transform.position.y, 2);
		Input.mousePosition = new Vector3(500, 9000, 0);
		Host.Frames(30);
		Assert.Equal(5.9f, screen.scoresText.transform.position.y, 2);
		Input.ReleaseMouse(0);
		PressAt(922, 691);
		AssertLoads("settings");
		Input.ReleaseMouse(0);
		Board();
		PressAt(102, 691);
		AssertLoads("levels");
	}

	/// <summary>
	/// The account form, as the settings scene holds it, after the user has loaded.
	/// </summary>
	static ScoreloopSettings Form()
	{
		// The two frames let the current user load into the form, giving login player and an empty
		// email.
		ScoreloopSettings form = Make<ScoreloopSettings>("Settings");
		form.backButtonImage = Make<GUIText>("Back", 0.1f, 0.9f);
		form.saveText = Make<GUIText>("Save", 0.5f, 0.2f);
		form.saveText.text = "Save";
		form.messageText = Make<GUIText>("Message");
		form.gameObject.AddComponent<UserSettingsBehaviour>();
		Host.Frames(2);
		return form;
	}

	/// <summary>
	/// Sets the fields and presses Save at its screen spot. While the request runs the message
	/// reads "update in progress" and Save is hidden. One frame later the answer arrives, Save
	/// comes back, and the message is returned.
	/// </summary>
	static string Saved(ScoreloopSettings form, string login, string email)
	{
		form.userName = login;
		form.userEmail = email;
		PressAt(512, 154);
		Input.ReleaseMouse(0);
		Assert.Equal("update in progress", form.messageText.text);
		Assert.False(form.saveText.enabled);
		Host.Frame();
		Assert.True(form.saveText.enabled);
		return form.messageText.text;
	}

	[Fact]
	public void TheLoadedUserFillsTheFormAndSaveUpdatesIt()
	{
		ScoreloopSettings form = Form();
		Assert.Equal("player", form.userName);
		Assert.Equal(string.Empty, form.userEmail);
		Assert.True(form.saveText.enabled);
		Assert.Equal("User updated", Saved(form, "neo", "neo@localhost"));
		// After a reset and a fresh controller the form reloads neo, so the update was kept by the
		// service.
		Host.Reset();
		Make<OnlineScoresController>("OnlineScoresController");
		Host.Frame();
		form = Form();
		Assert.Equal("neo", form.userName);
		Assert.Equal("neo@localhost", form.userEmail);
	}

	[Fact]
	public void EachRefusedUpdateSaysWhy()
	{
		// The score makes ann an existing user, so saving that login is refused as taken.
		ScoreloopService.AddScore("ann", "PL", 1, 0, DateTime.UtcNow);
		ScoreloopSettings form = Form();
		Assert.Equal("Login is invalid", Saved(form, string.Empty, string.Empty));
		Assert.Equal("Email is invalid", Saved(form, "neo", "neo"));
		Assert.Equal("Email and Login is invalid", Saved(form, string.Empty, "neo"));
		Assert.Equal("Login is already taken", Saved(form, "ann", string.Empty));
		Loading();
		PressAt(102, 691);
		AssertLoads("scores");
	}
}
