/*
 * Tests the main-menu buttons by clicking them through a MainCamera. It checks the level loaded,
 * the URL opened, the saved sound and music settings, PlaySound's one-shot, and the aluminium gate
 * on survival mode.
 */
using System;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
	Camera camera;

	public MenuTests() { camera = MakeCamera("Camera", "MainCamera"); }

	/// <summary>
	/// A new menu with the button, clicked; gives the level loaded.
	/// </summary>
	static string ClickedTo(Func<Camera, Component> make)
	{
		// Resets the host so each button gets a new scene. One frame lets the button start before
		// the two-frame click, and one more lets a load that waits a frame finish.
		Host.Reset();
		Camera camera = MakeCamera("Camera", "MainCamera");
		Loading();
		Component button = make(camera);
		Host.Frame();
		Click(camera, button);
		Host.Frame();
		return Application.loadedLevelName;
	}

	[Fact]
	public void MenuButtonsLoadTheirScenesAndOpenTheUrl()
	{
		Assert.Equal("levels", ClickedTo(c => Button<LoadLevelButton>("Play", 0, 0)));
		Assert.Equal("city2", ClickedTo(c => {
			SwitchSceneButton b = Button<SwitchSceneButton>("Switch", 1, 1);
			b.orthoCamera = c;
			b.levelname = "city2";
			return b;
		}));
		Assert.Equal("scores", ClickedTo(c => {
			ScoresButton b = Button<ScoresButton>("Scores", -1, 0);
			b.orthoCamera = c;
			return b;
		}));
		// Only the opened URL is checked; the level name is ignored.
		ClickedTo(c => {
			UrlButton b = Button<UrlButton>("Url", 0, -1);
			b.orthoCamera = c;
			b.urlToOpen = "http://localhost/more";
			return b;
		});
		Assert.Equal("http://localhost/more", Host.openedURL);
	}

	[Fact]
	public void SurvivalOpensOnlyWithEnoughAluminium()
	{
		Loading();
		SurvivalModeButton survival = Button<SurvivalModeButton>("Survival", 0, 0);
		survival.orthoCamera = camera;
		survival.needMoreAlu = Make<TextMesh>("Need more");
		// 12 of the 20 needed gives "need 8 more". No level loads, so the name stays empty.
		LevelsController.sumOfAluminium = 12;
		Host.Frame();
		Click(camera, survival);
		Assert.Equal("need 8 more aluminium", survival.needMoreAlu.text);
		Assert.Equal(string.Empty, Application.loadedLevelName);

		LevelsController.sumOfAluminium = 20;
		Click(camera, survival);
		Assert.False(survival.needMoreAlu.gameObject.active);
		Assert.Equal("survival1", Application.loadedLevelName);
	}

	[Fact]
	public void SoundButtonsToggleTheSettingAndSaveIt()
	{
		SoundButton sound = Button<SoundButton>("Sound", 0, 0);
		sound.orthoCamera = camera;
		sound.gameObject.AddComponent<TextMesh>();
		MusicToggleButton toggle = Button<MusicToggleButton>("Toggle", 2, 0);
		Host.Frame();
		Assert.Equal("Sound ON", sound.GetComponent<TextMesh>().text);

		// soundOnOff 0 shows "Sound ON", so a click sets and saves 1, meaning off, and a second
		// click saves 0.
		Click(camera, sound);
		Assert.Equal(1, GameController.soundOnOff);
		Assert.Equal(1, PlayerPrefs.GetInt("soundOnOff"));
		Assert.Equal("Sound OFF", sound.GetComponent<TextMesh>().text);
		Click(camera, sound);
		Assert.Equal(0, PlayerPrefs.GetInt("soundOnOff"));
		// The toggle changes only the music setting, setting musicOnOff to 1 and saving it.
		Click(camera, toggle);
		Assert.Equal(0, GameController.soundOnOff);
		Assert.Equal(1, GameController.musicOnOff);
		Assert.Equal(1, PlayerPrefs.GetInt("musicOnOff"));
	}

	[Fact]
	public void PlaySoundIsSilentWhileSoundIsOff()
	{
		AudioClip clip = new AudioClip("bang", 1);
		Host.Frame();
		GameController.PlaySound(clip);
		GameObject shot = GameObject.Find("One shot audio");
		Assert.Equal(clip, shot.GetComponent<AudioSource>().clip);
		// The clip lasts 1 second, and 51 frames at 0.02 s is 1.02 s, so the one-shot should be
		// gone.
		Host.Frames(51);
		Assert.Null(GameObject.Find("One shot audio"));

		// With sound off, PlaySound should create no one-shot at all.
		GameController.soundOnOff = 1;
		GameController.PlaySound(clip);
		Assert.Null(GameObject.Find("One shot audio"));
	}

	[Fact]
	public void MusicButtonTurnsTheChainedMusicOffAndSavesIt()
	{
		// A single 60-second track and room as the only menu scene. The button must stop every
		// source under ChainMusic and save musicOn as 0.
		ChainMusic music = Make<ChainMusic>("Music");
		music.tracks = new AudioClip[] { new AudioClip("track", 60) };
		music.menuTrack = new AudioClip("menu", 60);
		music.menuSceneNames = new string[] { "room" };
		MusicButton button = Button<MusicButton>("Music button", 0, 0);
		button.orthoCamera = camera;
		button.gameObject.AddComponent<TextMesh>();
		Host.Frame();
		Assert.Equal("Music ON", button.GetComponent<TextMesh>().text);

		Click(camera, button);
		Assert.False(ChainMusic.instance.musicOn);
		Assert.Equal(0, PlayerPrefs.GetInt("musicOn"));
		Assert.Equal("Music OFF", button.GetComponent<TextMesh>().text);
		Assert.DoesNotContain(music.GetComponentsInChildren<AudioSource>(), s => s.isPlaying);
	}
}
