/*
 * Drives the bus levels through the test host with scripted touches, tilt, axes, keys and trigger
 * entries, then checks wheel torque and steering, engine audio, the dashboard and the complete,
 * failed and quit dialogs. Each test starts a level and runs host commands in order, with "frames"
 * commands letting the updates and GUI passes happen. It then asserts on live objects, recorded
 * GUI draw calls, time scale and the output log.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class BusTests : GameTest
{
	/// <summary>
	/// Looked up again on each use, in the order front-left, front-right, rear-left, rear-right;
	/// the brake check below depends on this order, with the rear pair last.
	/// </summary>
	static WheelCollider[] Wheels => new[] { "wheelFL", "wheelFR", "wheelRL", "wheelRR" }.Select(Get<WheelCollider>).ToArray();

	[Fact]
	public void EngineSoundPlaysUnlessSoundIsOff()
	{
		Start("1stlevel");
		Assert.True(Get<AudioSource>("bus").isPlaying);
		// The sound setting is only checked when the level loads, so the level is reloaded before
		// asserting that the engine audio is silent.
		PlayerPrefs.SetString("SOUND", "false");
		Run("load 1stlevel", "frames");
		Assert.False(Get<AudioSource>("bus").isPlaying);
	}

	[Fact]
	public void PedalsAndGearDriveAndBrakeTheWheels()
	{
		Start("1stlevel");
		// Holding the accelerator in the default forward gear gives every wheel a motor torque of
		// 100.
		Run("frames", "touch Began 930 63", "frames");
		Assert.All(Wheels, w => Assert.Equal(100, w.motorTorque));
		// A tap on the gear held for several frames flips it once.
		Run("touch Ended 930 63", "frames", "touch Began 940 200", "frames 3", "touch Ended 940 200", "frames");
		Assert.True(Shows("reverse"));
		// The same accelerator touch in reverse gives every wheel -100.
		Run("touch Began 930 63", "frames");
		Assert.All(Wheels, w => Assert.Equal(-100, w.motorTorque));
		Run("touch Moved 80 63", "frames");
		// The brake puts 100 on the rear pair (indices 2 and 3) and nothing on the front pair.
		Assert.Equal(new float[] { 0, 0, 100, 100 }, Wheels.Select(w => w.brakeTorque));
		// A finger moved from the accelerator to the brake leaves no wheel driving.
		Assert.All(Wheels, w => Assert.Equal(0, w.motorTorque));
		Assert.True(Engine.Live.First(g => g.name == "brakeLights").activeSelf);
		// After the finger is lifted, no wheel has any torque left and the brake lights go off
		// again.
		Run("touch Ended 80 63", "frames");
		Assert.All(Wheels, w => Assert.Equal(0, w.motorTorque + w.brakeTorque));
		Assert.False(Engine.Live.First(g => g.name == "brakeLights").activeSelf);
	}

	[Fact]
	public void SpaceBrakesAndTheEditorDrivesByAxes()
	{
		Start("1stlevel");
		// On the editor platform, input comes from axes instead of touches: Vertical 0.5 gives
		// half of the full 100 torque, that is 50, and Horizontal 1 steers the front-left wheel to
		// 15.
		Run("platform WindowsEditor", "axis Vertical 0.5", "axis Horizontal 1", "frames");
		Assert.All(Wheels, w => Assert.Equal(50, w.motorTorque));
		Assert.Equal(15, Get<WheelCollider>("wheelFL").steerAngle);
		// Space cuts drive on every wheel and brakes the rear-right wheel with 100.
		Run("key Space", "frames");
		Assert.All(Wheels, w => Assert.Equal(0, w.motorTorque));
		Assert.Equal(100, Get<WheelCollider>("wheelRR").brakeTorque);
	}

	[Fact]
	public void TiltOrAxisSteersTheFrontWheels()
	{
		Start("1stlevel");
		// A 0.2 tilt with no axis input steers the front wheels.
		Run("tilt 0.2", "frames");
		// The low-pass average has taken 1/300 of the tilt, so the change is the rest of it.
		Assert.Equal(25 * 0.2 * (1 - 1 / 300.0) * 5, Get<WheelCollider>("wheelFR").steerAngle, 3);
		Run("tilt 0", "axis Horizontal -0.5", "frames");
		// -62.5 is 25 × -0.5 × 5, the same factors as the tilt check, with nothing held back by
		// averaging.
		Assert.Equal(-62.5, Get<WheelCollider>("wheelFL").steerAngle, 3);
		Run("axis Horizontal 0", "frames");
		Assert.Equal(0, Get<WheelCollider>("wheelFL").steerAngle);
	}

	[Fact]
	public void DashboardShowsSpeedNeedleAndEnginePitch()
	{
		Start("1stlevel");
		// 10 m/s along x reads as 36, which is 10 × 3.6; the needle rotation is then 36 × 3 − 50 ×
		// 2.8 = 108 − 140 = −32.
		Run("velocity 10 0 0", "rpm 175", "frames");
		Assert.Equal(36, Get<buscontrol>("bus").speedValue, 3);
		Assert.Equal(36 * 3 - 50 * 2.8, GUI.Calls.Single(c => c.texture?.name == "speedOMeterPointer").rotation, 3);
		Assert.Equal(1.5, Get<AudioSource>("bus").pitch, 3);
		// At rpm 1000 the test expects the pitch to be exactly 2.
		Run("rpm 1000", "frames");
		Assert.Equal(2, Get<AudioSource>("bus").pitch);
	}

	[Fact]
	public void FinishOpensLevelCompleteAndNextGoesToTheFollowingLevel()
	{
		Start("1stlevel");
		// Each pass reaches the next finish trigger in the level the previous pass loaded, so the
		// pairs must stay in this order.
		foreach (var (finish, next) in new[] { ("finish", "2ndlevel"), ("finish1", "3rdlevel"), ("finish2", "4thlevel"), ("finish3", "5thlevel") })
		{
			Run("frames", "enter bus " + finish, "frames");
			Assert.True(Shows("complete"));
			// The game is frozen while the complete dialog is up.
			Assert.Equal(0, Time.timeScale);
			Assert.Contains(Engine.Live, g => g.name == "interstitial(Clone)");
			Run("click 650 300", "frames");
			Assert.Equal(next, Application.loadedLevelName);
		}
	}

	[Fact]
	public void GameOverAndLevelFailedDialogsRestartOrGoToTheMenu()
	{
		Start("3rdlevel");
		// In the third level this finish trigger opens game over rather than level complete.
		Run("frames", "enter bus finish4", "frames");
		Assert.True(Shows("game_over"));
		Run("click 350 300", "frames");
		// The button reloads the same level instead of moving on, so its load line appears a
		// second time.
		Assert.Equal(2, Count("load 3rdlevel"));
		// Falling below ground opens the level-failed dialog, whose other button returns to the
		// menu scene.
		Run("frames", "enter bus belowGround", "frames");
		Assert.True(Shows("level_failed"));
		Run("click 500 300", "frames");
		Assert.Equal("GUI", Application.loadedLevelName);
	}

	[Fact]
	public void EscapeOpensTheQuitDialogUntilARestartAndYesQuits()
	{
		Start("1stlevel");
		Run("frames", "key Escape", "frames");
		Assert.True(Shows("quit"));
		Assert.Equal(0, Time.timeScale);
		// Reloading the level closes the quit dialog, which stays closed after two more frames.
		Run("load 1stlevel", "frames", "frames");
		Assert.False(Shows("quit"));
		// Yes on the reopened dialog quits the application and writes "quit" to the output.
		Run("key Escape", "frames", "click 350 300", "frames");
		Assert.True(Application.quit);
		Assert.Contains("quit", output);
	}

	[Fact]
	public void QuitDialogNoResumesTheGameAndTheInterstitialGoes()
	{
		Start("1stlevel");
		Run("frames", "key Escape", "frames", "frames 2");
		// One interstitial however many GUI passes the dialog stays open.
		Assert.Single(Engine.Live, g => g.name == "interstitial(Clone)");
		// No restarts time, but the interstitial stays until enough frames have passed.
		Run("click 500 300", "frames");
		Assert.Equal(1, Time.timeScale);
		Assert.False(GameManager.GAME_QUIT);
		Assert.Contains(Engine.Live, g => g.name == "interstitial(Clone)");
		Run("frames 120");
		Assert.DoesNotContain(Engine.Live, g => g.name == "interstitial(Clone)");
		// Escape closes the dialog as No does.
		Run("key Escape", "frames", "key Escape", "frames");
		Assert.False(Shows("quit"));
		Assert.Equal(1, Time.timeScale);
	}
}
