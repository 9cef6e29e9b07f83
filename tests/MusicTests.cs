/*
 * Tests the two music players across scene loads and pause and focus events. ChainMusic plays a
 * menu track in menu scenes and cross-fades looped tracks elsewhere. BackgroundMusic keeps its
 * first instance, which fades to the clip each later scene brings. Playing lists the sources under
 * a player that are currently playing.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MusicTests : GameTest
{
	AudioClip menu = new AudioClip("menu", 1), first = new AudioClip("first", 1), second = new AudioClip("second", 1);

	/// <summary>
	/// Clips last 1 second and transitions 0.5 seconds, short enough for the frame counts below;
	/// each track is set to run 1 to 2 iterations.
	/// </summary>
	ChainMusic Chain()
	{
		ChainMusic music = Make<ChainMusic>("Music");
		music.menuTrack = menu;
		music.tracks = new AudioClip[] { first, second };
		music.menuSceneNames = new string[] { "room", "levels" };
		music.transitionTime = 0.5f;
		music.transitionCurve = AnimationCurve.Linear(0, 0, 1, 1);
		music.minimumIterations = 1;
		music.maximumIterations = 2;
		return music;
	}

	static AudioSource[] Playing(Component music) { return music.GetComponentsInChildren<AudioSource>().Where(s => s.isPlaying).ToArray(); }

	[Fact]
	public void ChainMusicPlaysTheMenuTrackThenCrossFadesLoopedTracks()
	{
		Host.Level("room", () => Chain());
		ChainMusic later = null;
		Host.Level("city1", () => { later = Chain(); Loading(); });
		Host.Load("room");
		Host.Frame();
		ChainMusic music = ChainMusic.instance;
		Assert.Equal(menu, Playing(music).Single().clip);

		Application.LoadLevel("city1");
		// Three frames into city1, two sources play while the menu track fades into a game track.
		Host.Frames(3);
		// The copy built by city1 should be destroyed, leaving the first ChainMusic as the only
		// player.
		Assert.True(later == null);
		Assert.Equal(2, Playing(music).Length);
		Host.Frames(30);
		AudioClip track = Playing(music).Single().clip;
		Assert.NotEqual(menu, track);
		Assert.InRange(Playing(music).Single().volume, 0.9f, 1);

		// After the first game track ends, a new cross-fade should move to a different clip.
		Host.Frames(40);
		Assert.Equal(2, Playing(music).Length);
		Host.Frames(30);
		Assert.NotEqual(track, Playing(music).Single().clip);
	}

	[Fact]
	public void PauseAndFocusLossSuppressTheMusicAndResumeOrTheNextLevelsLoadingLiftsIt()
	{
		Host.Level("city1", () => Loading());
		Host.Load("room");
		ChainMusic music = Chain();
		Loading();
		Host.Frame();
		Host.Send("OnApplicationPause", true);
		Assert.True(music.suppress);
		Assert.Empty(Playing(music));
		// Pause and focus loss each silence every source, and their return restarts one. The final
		// focus loss is lifted by loading city1.
		Host.Send("OnApplicationPause", false);
		Assert.Single(Playing(music));
		Host.Send("OnApplicationFocus", false);
		Assert.Empty(Playing(music));
		Host.Send("OnApplicationFocus", true);
		Assert.Single(Playing(music));
		Host.Send("OnApplicationFocus", false);

		Application.LoadLevel("city1");
		Host.Frames(2);
		Assert.False(music.suppress);
		Assert.Single(Playing(music));
	}

	[Fact]
	public void BackgroundMusicHandsItsClipToTheFirstInstanceWhichFadesOver()
	{
		// city1's BackgroundMusic brings the second clip, which the first instance should take
		// over.
		Host.Level("city1", () => Make<BackgroundMusic>("Background").musicForThisScene = second);
		Make<BackgroundMusic>("Background").musicForThisScene = first;
		Host.Frames(2);
		BackgroundMusic kept = (BackgroundMusic)Object.FindObjectOfType(typeof(BackgroundMusic));
		// The first instance plays its own clip at volume 0.7.
		Assert.Equal(0.7f, Playing(kept).Single().volume);

		Application.LoadLevel("city1");
		Host.Frames(3);
		Assert.Same(kept, Object.FindObjectOfType(typeof(BackgroundMusic)));
		Assert.Equal(2, Playing(kept).Length);
		// After 80 frames the fade should leave only the second clip playing, back at 0.7.
		Host.Frames(80);
		AudioSource source = Playing(kept).Single();
		Assert.Equal(second, source.clip);
		Assert.Equal(0.7f, source.volume, 2);

		// musicOnOff 1 mutes the source, and so does a pause; resuming and regaining focus bring
		// it back to 0.7.
		GameController.musicOnOff = 1;
		Host.Frame();
		Assert.Equal(0, source.volume);
		GameController.musicOnOff = 0;
		Host.Send("OnApplicationPause", true);
		Host.Frame();
		Assert.Equal(0, source.volume);
		Host.Send("OnApplicationPause", false);
		Host.Send("OnApplicationFocus", true);
		Host.Frame();
		Assert.Equal(0.7f, source.volume, 2);
	}
}
