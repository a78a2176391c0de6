/*
 * Plays the race game's menu, loading screen and tracks through the test host. Tests click menu
 * buttons, enter cars and colliders into named triggers, and check lap and position text, the win
 * or loss boxes, stored prefs, ad log lines and the next loaded scene. Laps are driven by
 * Car_Body_LOD11 crossing the finish line, while the other cars' crossings and the "coll" entry
 * end the race.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RaceTests : GameTest
{
	/// <summary>
	/// Counts the tagged cars still present; the lap tests expect this count to drop as other cars
	/// finish.
	/// </summary>
	static int Cars => GameObject.FindGameObjectsWithTag("Cars").Length;

	[Fact]
	public void LevelSelectOpensLevelOneAndUnlockedLevels()
	{
		PlayerPrefs.SetInt("level5", 1);
		Start("GUI");
		Run("frames", "click 150 100", "frames");
		// After the first six GUI calls come the five level buttons: level 1 is always open,
		// levels 2 to 4 are locked, and level 5 is open because of the pref set above.
		Assert.Equal(new[] { "1", "lock", "lock", "lock", "5" }, GUI.Calls.Skip(6).Take(5).Select(c => c.texture.name));
		Run("click 700 400", "frames");
		// Choosing level 5 loads "Scene 1" and stores 5 as the track for the loading screen.
		Assert.Equal("Scene 1", Application.loadedLevelName);
		Assert.Equal(5, PlayerPrefs.GetInt("startLevel"));
	}

	[Fact]
	public void LockedLevelOnlyLogsAndBackReloadsTheMenu()
	{
		Start("GUI");
		Run("frames", "click 150 100", "frames", "click 600 250", "frames");
		// A locked level only writes a log line and stores no track.
		Assert.Contains("level2Lock", output);
		Assert.Equal(0, PlayerPrefs.GetInt("startLevel"));
		Run("click 50 520", "frames");
		Assert.Equal(2, Count("load GUI"));
	}

	[Fact]
	public void SoundButtonFlipsAndStoresTheSound()
	{
		Start("GUI");
		// Muting stores sound 1 and pauses the audio listener; after a reload the pause stays and
		// the button shows sound_off.
		Run("frames", "click 750 280", "frames");
		Assert.Equal(1, PlayerPrefs.GetInt("sound"));
		Assert.True(AudioListener.pause);
		Run("load GUI", "frames", "frames");
		Assert.True(AudioListener.pause);
		Assert.True(Shows("sound_off"));
		Run("click 750 280", "frames");
		Assert.Equal(0, PlayerPrefs.GetInt("sound"));
		Assert.False(AudioListener.pause);
	}

	[Fact]
	public void HelpMoreAndQuitPrompt()
	{
		Start("GUI");
		// The help screen is drawn last, over the menu; Escape closes it.
		Run("frames", "click 750 450", "frames");
		Assert.Equal("helpScreen", GUI.Calls.Last().texture.name);
		Run("key Escape", "frames", "click 750 350", "frames");
		Assert.False(Shows("helpScreen"));
		Assert.Contains(output, l => l.StartsWith("url "));
		// The quit screen's other button dismisses it and brings back the menu; only 500 300
		// quits.
		Run("key Escape", "frames", "click 800 300", "frames", "frames");
		Assert.False(Shows("quitScreen"));
		Assert.True(Shows("play"));
		Run("key Escape", "frames", "click 500 300", "frames");
		Assert.True(Application.quit);
	}

	[Fact]
	public void LoadingScreenLoadsTheStoredTrack()
	{
		// A stored track of 4 loads Scene3 on the first frame, with the loading texture drawn.
		PlayerPrefs.SetInt("startLevel", 4);
		Start("Loading");
		Run("frames");
		Assert.True(Shows("loading"));
		Assert.Equal("Scene3", Application.loadedLevelName);
	}

	[Fact]
	public void LoadingScreenWithNoStoredTrackWaits()
	{
		Start("Loading");
		// With no stored track the loading screen stays in place.
		Run("frames 3");
		Assert.Equal("Loading", Application.loadedLevelName);
	}

	[Fact]
	public void ThreeLapRaceWonInFirstPlaceUnlocksAndGoesToTheNextTrack()
	{
		Start("Scene22");
		Run("frames");
		Assert.Contains("1/ 3 ", Texts);
		// The player passes the markers and crosses the line, moving the lap counter from "1/ 3 "
		// to "2/ 3 " and showing "lap 2", which is gone after 601 more frames.
		Run("enter PlayerCar 1car1", "enter PlayerCar 2car1", "enter PlayerCar 3car1", "enter FinishLine Car_Body_LOD11", "frames");
		Assert.Contains("2/ 3 ", Texts);
		Assert.Contains("lap 2", Texts);
		Run("frames 601");
		Assert.DoesNotContain("lap 2", Texts);
		// Other cars crossing the line three times still leaves all three tagged cars present.
		Run("enter FinishLine Car_Body_LOD0", "enter FinishLine Car_Body_LOD0", "enter FinishLine Car_Body_LOD0", "frames");
		Assert.Equal(3, Cars);
		Run("enter FinishLine Car_Body_LOD11", "enter FinishLine Car_Body_LOD0", "frames");
		Assert.Contains("Final lap", Texts);
		Assert.Equal(2, Cars);
		// The final crossing, followed by "coll", wins first place: the win box shows, level2 is
		// unlocked and exactly one ad line is logged.
		Run("enter FinishLine Car_Body_LOD11", "enter FinishLine coll", "frames 3");
		Assert.True(Shows("levelCompBox"));
		Assert.Equal(1, PlayerPrefs.GetInt("level2"));
		Assert.Equal(1, Count("ad: Advertisement.Show"));
		// Next loads Scene5, stores track 2 and starts the lap counter over.
		Run("click 500 350", "frames", "frames");
		Assert.Equal("Scene5", Application.loadedLevelName);
		Assert.Equal(2, PlayerPrefs.GetInt("startLevel"));
		Assert.Contains("1/ 3 ", Texts);
	}

	[Fact]
	public void ThreeLapRaceLostWhenNotFirstRestartsTheTrack()
	{
		Start("Scene5");
		// Entering "coll" after three player laps without being first shows the loss box, leaves
		// level3 locked and logs a different ad line.
		Run("frames", "enter FinishLine Car_Body_LOD11", "enter FinishLine Car_Body_LOD11", "enter FinishLine Car_Body_LOD11", "enter FinishLine coll", "frames 3");
		Assert.True(Shows("levelEndBox"));
		Assert.Equal(0, PlayerPrefs.GetInt("level3"));
		Assert.Equal(1, Count("ad: HZInterstitialAd.show"));
		// The button restarts the same track, adding a second load line for it.
		Run("click 500 350", "frames");
		Assert.Equal(2, Count("load Scene5"));
	}

	[Fact]
	public void SingleLapRaceWonGoesOnAndPausePausesTheGame()
	{
		// The second end script ends the race on a single "coll" entry and shows the win box.
		Start("Scene3", "LevelEndScript2");
		Run("frames", "enter FinishLine coll", "frames 2");
		Assert.True(Shows("levelCompBox"));
		Assert.Equal(1, Count("ad: Advertisement.Show"));
		// Next goes to "Scene 1"; there the pause button freezes time and logs one ad line, and
		// 300 350 resumes.
		Run("click 450 350", "frames", "frames", "click 960 30", "frames 2");
		Assert.Equal("Scene 1", Application.loadedLevelName);
		Assert.True(Shows("paused"));
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(1, Count("ad: AdBuddizBinding.ShowAd"));
		Run("click 300 350", "frames", "frames");
		Assert.Equal(1, Time.timeScale);
		Assert.False(Shows("paused"));
	}

	[Fact]
	public void SingleLapRaceLostByAnotherCarRestartsTheLastTrack()
	{
		Start("Scene 1", "LevelEndScript2");
		// Another car crossing first loses the race; the restart reloads "Scene 1" with 5 stored
		// as the track.
		Run("frames", "enter FinishLine Car_Body_LOD0", "frames");
		Assert.True(Shows("levelEndBox"));
		Run("click 450 350", "frames");
		Assert.Equal(2, Count("load Scene 1"));
		Assert.Equal(5, PlayerPrefs.GetInt("startLevel"));
	}

	[Fact]
	public void ThreeLapRaceWithPauseWinsWithoutUnlocking()
	{
		// The third end script also pauses and resumes, and wins after three laps, but leaves
		// level4 locked and goes to Scene3.
		Start("Scene4", "LevelEndScript3");
		Run("frames", "click 960 30", "frames");
		Assert.True(Shows("paused"));
		Assert.Equal(0, Time.timeScale);
		Run("click 300 350", "frames");
		Assert.Equal(1, Time.timeScale);
		Run("enter PlayerCar 1car1", "enter PlayerCar 2car1", "enter PlayerCar 3car1", "enter FinishLine Car_Body_LOD11", "enter FinishLine Car_Body_LOD0", "enter FinishLine Car_Body_LOD0", "frames");
		Run("enter FinishLine Car_Body_LOD11", "enter FinishLine Car_Body_LOD0", "enter FinishLine Car_Body_LOD0", "frames");
		Assert.Equal(2, Cars);
		Run("enter FinishLine Car_Body_LOD11", "enter FinishLine coll", "frames");
		Assert.True(Shows("levelCompBox"));
		Assert.Equal(0, PlayerPrefs.GetInt("level4"));
		Run("click 500 350", "frames");
		Assert.Equal("Scene3", Application.loadedLevelName);
	}

	[Fact]
	public void PositionFollowsTheMarkersAndTheCubeCountsLaps()
	{
		Start("Scene22");
		// Re-entering a marker, then the later markers, gives the position text "3/ 4"; the Cube
		// trigger logs the lap count 2.
		Run("frames", "enter PlayerCar 1car1", "enter PlayerCar 1car1", "enter PlayerCar 2car1", "enter PlayerCar 1car2", "enter PlayerCar Cube", "frames");
		Assert.Contains("3/ 4", Texts);
		Assert.Contains("countlaps 2", output);
	}

	[Fact]
	public void ReverseTriggerTurnsTheBlockerIntoATrigger()
	{
		Start("Scene22");
		// The pref is set as soon as the trigger is entered, but the blocking collider only
		// becomes a trigger on the next frame.
		Run("frames", "enter ReverseTrigger Car_Body_LOD0");
		Assert.Equal(1, PlayerPrefs.GetInt("trig"));
		Assert.False(Get<Collider>("BackCollider").isTrigger);
		Run("frames");
		Assert.True(Get<Collider>("BackCollider").isTrigger);
	}
}
