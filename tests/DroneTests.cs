/*
 * Checks Level1's drone by starting a fresh engine with chosen PlayerPrefs, feeding host commands
 * (click, wait, tilt, send, set) and then reading the drone's accelerometer script, its Rigidbody,
 * sounds and UI. Flying is the shared prelude: it picks a control scheme, waits until the start
 * button has appeared (it is still hidden at 2.05 s), starts the engine and takes off, so later
 * tests begin airborne. A float assert with a third argument rounds both sides to that many
 * decimals.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static G;

public class DroneTests
{
	/// <summary>
	/// Looked up on every use, because each Start builds the scene anew and earlier objects no
	/// longer belong to it.
	/// </summary>
	static accelerometer Drone { get { return C<accelerometer>("Drone"); } }

	/// <summary>Level1 with the drone started by the given controls and taken off.</summary>
	static void Flying(string controls)
	{
		// isPlayed 0 silences the first-flight hint sounds, which are checked on their own below.
		Start("Level1", ("isPlayed", 0));
		Run("click " + controls, "wait 3.05", "click StartEngineButton", "click TakeOffButton", "wait 1");
	}

	[Theory]
	[InlineData(0, 250)]
	[InlineData(2, 350)]
	[InlineData(3, 450)]
	[InlineData(7, 500)]
	public void TopSpeedFollowsTheChosenDrone(int drone, float top)
	{
		// Drone 0 writes no CurrentDrone key at all, so the first case checks the speed used when
		// the key is absent.
		Start("Level1", drone == 0 ? new (string, int)[0] : new[] { ("CurrentDrone", drone) });
		Run("wait 0.05");
		Assert.Equal(top, Drone.maxSpeed);
	}

	[Fact]
	public void TiltHintPlaysOnLevel1OnlyWhileNotYetPlayed()
	{
		// A fresh PlayerPrefs has no isPlayed key, and then the tilt hint plays. Once the key is
		// set to 0 it stays silent.
		Start("Level1");
		Run("wait 1.05");
		Assert.True(Playing("UseTilt"));
		Start("Level1", ("isPlayed", 0));
		Run("wait 1.05");
		Assert.False(Playing("UseTilt"));
	}

	[Fact]
	public void ControlsChoiceStartsTheEngineAndTakeOffClimbsRampsAndPlaysTheHints()
	{
		Start("Level1");
		Run("click TiltControlsButton");
		// Choosing controls shows the start camera and hides the objective.
		Assert.True(On("StartCam") && !On("DroneObjective"));
		Run("wait 2.05");
		Assert.True(Playing("PressStartButton"));
		Assert.False(On("StartEngineButton"));
		Run("wait 1");
		Run("click StartEngineButton");
		Assert.True(C<Animation>("DroneModel").isPlaying && On("TakeOffButton") && Playing("TakeOffSound"));
		// The take-off sound starts at volume 0.1 and has reached 0.5 within 1.65 s.
		Assert.Equal(0.1f, C<AudioSource>("TakeOffSound").volume);
		Run("wait 1.65");
		Assert.Equal(0.5f, C<AudioSource>("TakeOffSound").volume);
		Run("click TakeOffButton", "wait 1");
		Assert.True(O("Drone").transform.position.y > 20);
		Assert.Equal(100, Drone.movingSpeed);
		Assert.True(On("RaceButton") && On("BrakeButton") && On("SpeedBar") && Playing("FlyingSound"));
		Assert.False(On("TakeOffButton") || On("Throttle"));
		// After 18 s of flight the last hints play and isPlayed is written as 0. That is the value
		// Flying presets to skip them.
		Run("wait 18");
		Assert.True(Playing("UseUpDownButton") && Playing("ThatsIt"));
		Assert.Equal(0, Pref("isPlayed"));
	}

	[Fact]
	public void LiftFallsOffWithHeight()
	{
		Flying("TiltControlsButton");
		Run("set Drone position 50,150,0", "set Drone velocity 0,0,0", "wait 0.5");
		// Rounded to one decimal, the vertical speed after 0.5 s is -4.9 at height 150 and +2.6 at
		// height 50, so the lift is weaker higher up.
		Assert.Equal(-4.9f, C<Rigidbody>("Drone").velocity.y, 1);
		Run("set Drone position 50,50,0", "set Drone velocity 0,0,0", "wait 0.5");
		Assert.Equal(2.6f, C<Rigidbody>("Drone").velocity.y, 1);
		// Thrust 0.01 × speed 100 on mass 1 for 0.5 s, whatever the frame rate.
		Assert.Equal(0.5f, C<Rigidbody>("Drone").velocity.z, 2);
	}

	[Fact]
	public void TiltBanksAndTurnsByBands()
	{
		Flying("TiltControlsButton");
		// Tilt works in bands. At -0.3 the drone banks left between 30 and 40 degrees with TurnVal
		// -1. At -0.8 it banks 60 degrees. At 0.1 it banks right between -10 and -20 degrees.
		Run("tilt -0.3 0 0", "wait 1");
		Assert.True(Drone.isLeftPressed && Drone.RotationZ > 30 && Drone.RotationZ <= 40);
		Assert.Equal(-1, Drone.TurnVal, 3);
		Run("tilt -0.8 0 0", "wait 1");
		Assert.Equal(60, Drone.RotationZ);
		Run("tilt 0.1 0 0", "wait 1");
		Assert.True(Drone.isRightPressed && Drone.RotationZ <= -10 && Drone.RotationZ >= -20);
	}

	[Fact]
	public void ThrottleSliderPitchesClimbsAndSpringsBack()
	{
		Flying("ThrottleControlsButton");
		Assert.True(On("Throttle"));
		var force = Drone.EngineForce;
		// A negative slider value pitches the nose up. eulerAngles reads back in 0..360, so a
		// pitch of -10 degrees shows as 350, which is above 300.
		Run("set UpDownSlider value -0.5", "send Drone SliderValChange", "wait 0.5");
		Assert.True(Drone.isUpPressed && Drone.isSpeedUp && Drone.EngineForce > force);
		Assert.True(O("Drone").transform.eulerAngles.x > 300);
		Run("set UpDownSlider value 0.5", "send Drone SliderValChange");
		Assert.True(Drone.isDownPressed && Drone.isSpeedDown);
		// Releasing the slider springs it back: it is at 0.3 after 0.02 s, and at 0 after a
		// further 0.05 s and one more SliderValChange, which also clears ResetSlider.
		Run("send Drone OnSliderUp", "wait 0.02");
		Assert.Equal(0.3f, C<Slider>("UpDownSlider").value, 3);
		Run("wait 0.05", "send Drone SliderValChange");
		Assert.Equal(0, C<Slider>("UpDownSlider").value);
		Assert.False(Drone.ResetSlider || Drone.isSpeedDown);
		Run("click SwitchControlsButton");
		Assert.False(On("Throttle"));
	}

	[Fact]
	public void BrakeRaceTurnSpeedBarAndOk()
	{
		Flying("TiltControlsButton");
		Run("send Drone BrakeButtonPressed", "wait 0.5", "send Drone BrakeButtonReleased");
		// Half a second of braking halves the speed from 100 to 50. With the default drone's top
		// speed of 250 this fills the speed bar to 50 / 250 = 0.2.
		Assert.Equal(50, Drone.movingSpeed);
		Assert.Equal(0.2f, C<Image>("SpeedBar").fillAmount, 3);
		Assert.Equal(0.25f, C<AudioSource>("FlyingSound").volume);
		Run("send Drone RaceButtonPressed", "wait 0.5", "send Drone RaceButtonReleased");
		// Half a second of racing stops at the default drone's top speed of 250.
		Assert.Equal(250, Drone.movingSpeed);
		Run("set Drone isTurnRight true", "wait 0.1");
		Assert.True(C<Rigidbody>("Drone").angularVelocity.y > 0);
		// OK logs x and z of the acceleration and drops y. Vector3.ToString prints one decimal,
		// giving (0.1, -0.9, 0.0).
		Run("tilt 0.1 0.2 -0.9", "click DroneOKButton");
		Assert.Contains("StartV3(0.1, -0.9, 0.0)", Out.ToString());
	}
}
