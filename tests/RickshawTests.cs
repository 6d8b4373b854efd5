/*
 * Plays through the rickshaw levels: start-up timing, the objective dialog, the pause and
 * level-complete dialogs, swapping between the ground and flying rickshaw, flight controls, nitro,
 * and contact handling. Driving and Flying are shared set-ups that reach a known state through
 * fixed waits, so later steps rely on the 3 s loading delay and the take-off timing. Flyer looks
 * up the flying controller again on every access, because a wall hit in flight replaces the flying
 * rickshaw object.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static G;

public class RickshawTests
{
	static flyingController Flyer { get { return C<flyingController>("FlyingRickshaw"); } }

	/// <summary>Level1 with the rickshaw's objective dismissed and the ground rickshaw out.</summary>
	static void Driving()
	{
		Start("Level1");
		Run("wait 3.05", "click ObjOKButton");
	}

	static void Flying()
	{
		// Waiting 3 s after the fly press goes past the 2.6 s point where start and boost turn on,
		// so flight forces are live for the tests that use this.
		Driving();
		Run("click FlyButton", "wait 3");
	}

	[Fact]
	public void StartHidesControlsAndAt3sDropsTheLoadingScreenAndShowsTheObjective()
	{
		Start("Level1");
		Run("wait 0.1");
		Assert.False(On("EdyControls") || On("Joystick") || On("OtherControls") || On("Mesh2"));
		Assert.True(On("Mesh1") && On("RickshawLoading") && On("ChepiiiLoading"));
		// 0.1 + 2.95 reaches the 3 s mark, when the game script is enabled, the second mesh is
		// shown and the objective dialog appears.
		Run("wait 2.95");
		Assert.True(C<chepiii>("RickshawGame").enabled && On("Mesh2") && On("ObjDialogue"));
		Assert.False(On("RickshawLoading") || On("ChepiiiLoading"));
	}

	[Fact]
	public void ObjectiveOkShowsTheActiveRickshawsControls()
	{
		Driving();
		Assert.True(C<AudioSource>("RickshawGame").isPlaying && On("EdyControls") && On("OtherControls"));
		Assert.False(On("ObjDialogue") || On("MovingControls"));
		// Resume restores the controls of whichever rickshaw is active, here the flying one's
		// moving controls rather than the ground controls.
		Run("click FlyButton", "click RickshawPauseButton", "click RickshawResumeButton");
		Assert.True(On("MovingControls"));
		Assert.False(On("EdyControls"));
	}

	[Fact]
	public void PauseStopsTheSoundsAndFreezesAndResumeRestoresThem()
	{
		Driving();
		Run("click RickshawPauseButton");
		// Each pause adds to the pause ad count: 1 after the first pause, 2 after the pause before
		// restart.
		Assert.Equal(("Pause", 1), (myGameConstants.status, myGameConstants.adCountLevelPause));
		Assert.True(On("RickshawPauseDialog") && Frozen);
		Assert.False(Playing("GP") || Playing("DrivingSound") || On("OtherControls"));
		Run("click RickshawResumeButton");
		Assert.Equal("GamePlay", myGameConstants.status);
		Assert.True(Playing("GP") && Playing("DrivingSound") && On("OtherControls") && !Frozen);
		Run("click RickshawPauseButton", "click RickshawRestartButton", "wait 0.1");
		Assert.Equal(2, myGameConstants.adCountLevelPause);
		Assert.False(Frozen || On("RickshawPauseDialog"));
		// Restart reloads the level, so the objective has to be dismissed again after the 3 s
		// delay before the pause and home presses.
		Run("wait 3", "click ObjOKButton", "click RickshawPauseButton", "click RickshawHomeButton", "wait 0.1");
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void RickshawLevelCompleteUnlocksFreezesAndNextOpensTheFollowingLevel()
	{
		Start("Level5", ("already_level_unlocked", 5));
		// The complete message is sent twice, yet unlockLevel ends at 6 and only one vibration is
		// printed.
		Run("send RickshawGame level_complete_dailoug", "send RickshawGame level_complete_dailoug");
		Assert.Equal(6, Pref("unlockLevel"));
		Assert.True(On("RickshawCompleteDialog") && Playing("Level_complete") && Frozen);
		// Splitting on the marker gives one more piece than there are matches, so Length - 1
		// counts the vibrations: two pieces means one.
		Assert.Equal(1, Out.ToString().Split("[the phone vibrates]").Length - 1);
		Run("click RickshawNextButton", "wait 0.1");
		Assert.Equal("Level6", Application.loadedLevelName);
		Run("send RickshawGame level_complete_dailoug");
		// Two more rounds of complete and next, starting from Level6, end in the level selection
		// and not in another level.
		Run("send RickshawGame next_button_pressed", "wait 0.1", "send RickshawGame level_complete_dailoug", "send RickshawGame next_button_pressed", "wait 0.1");
		Assert.Equal("LevelSelection", Application.loadedLevelName);
	}

	[Fact]
	public void GroundRickshawAppearsAfterHalfASecondAndItsTyresTurnWhileItMoves()
	{
		Start("Level1");
		// At 0.45 s the ground rickshaw is still hidden and by 0.65 s it is shown; its tyre angle
		// stays 0 until the body is given a velocity.
		Run("wait 0.45");
		Assert.False(On("GroundRickshaw"));
		Run("wait 0.1", "wait 0.1");
		Assert.Equal(0, O("GroundTyre1").transform.localEulerAngles.z);
		Run("set GroundRickshaw velocity 0,0,5", "wait 0.1");
		Assert.NotEqual(0, O("GroundTyre1").transform.localEulerAngles.z);
	}

	[Fact]
	public void FlyOpensTheWingsLiftsAndBoostsAndFlyAgainLandsTheGroundRickshaw()
	{
		Driving();
		// The flying rickshaw takes the ground rickshaw's local position, here 3,0,7.
		Run("set GroundRickshaw localPosition 3,0,7", "click FlyButton");
		Assert.True(On("FlyingRickshaw") && On("Joystick") && On("MovingControls"));
		Assert.False(On("GroundRickshaw") || On("CarControls"));
		Assert.Equal(new Vector3(3, 0, 7), O("FlyingRickshaw").transform.localPosition);
		// The wings open at half speed. Timeline from the press: wing sound by 0.65 s, camera swap
		// and hidden tyres by 1.05 s, fly clip by 1.55 s, start and boost by 2.6 s, boost off by
		// 4.6 s.
		Assert.Equal(("open", 0.5f), (Flyer.animationGameObject.clip, Flyer.animationGameObject["open"].speed));
		Run("wait 0.65");
		Assert.True(Playing("WingsOpenSound"));
		Run("wait 0.4");
		Assert.True(C<Camera>("FlyingCam").enabled && !C<Camera>("GroundCam").enabled);
		Assert.Equal("hideTyres", C<Animation>("FlyingTyre1").clip);
		Assert.NotNull(O("Spark(Clone)"));
		Run("wait 0.5");
		Assert.Equal("fly", Flyer.animationGameObject.clip);
		Run("wait 1.05");
		Assert.True(Flyer.start && Flyer.boost && O("FlyingRickshaw").transform.position.y > 0);
		Run("wait 2");
		Assert.False(Flyer.boost);
		// Pressing fly again closes the wings and brings back the car controls, and 1.05 s later
		// the ground rickshaw and its camera are active again.
		Run("click FlyButton");
		Assert.Equal("close", Flyer.animationGameObject.clip);
		Assert.True(Playing("WingsCloseSound") && On("CarControls"));
		Run("wait 1.05");
		Assert.True(On("GroundRickshaw") && C<Camera>("GroundCam").enabled && !On("FlyingRickshaw"));
		Assert.Equal("visibleTyres", C<Animation>("FlyingTyre1").clip);
		// A press 0.5 s into landing, before the 1.05 s swap back, still ends with the flying
		// rickshaw and flying camera active.
		Run("click FlyButton", "wait 3", "click FlyButton", "wait 0.5", "click FlyButton", "wait 1");
		Assert.True(On("FlyingRickshaw") && C<Camera>("FlyingCam").enabled && !On("GroundRickshaw"));
	}

	[Fact]
	public void FlightButtonsSetTheForceBankAndLevelOut()
	{
		Flying();
		// Forward sets force 5000; reverse sets 2000 and flips the direction flags; releasing
		// reverse falls back to a forward cruise force of 500.
		Run("send FlyingRickshaw isForward_Down AccelerateButton");
		Assert.Equal(5000, Flyer.newforwardForce);
		Run("send FlyingRickshaw isBackward_Down ReverseButton");
		Assert.True(Flyer.newforwardForce == 2000 && Flyer.isBackwards && !Flyer.isForward);
		// Holding left for 0.6 s banks to 31 degrees, in both the stored angle and the transform;
		// releasing returns to 0, and right gives -31.
		Run("send FlyingRickshaw isBackward_Up ReverseButton", "send FlyingRickshaw LeftDown", "wait 0.6");
		Assert.True(Flyer.newforwardForce == 500 && Flyer.isForward);
		Assert.Equal(31, Flyer.RotationZ);
		Assert.Equal(31, O("FlyingRickshaw").transform.eulerAngles.z, 1);
		Run("send FlyingRickshaw LeftUp", "wait 0.6");
		Assert.Equal(0, Flyer.RotationZ);
		Run("send FlyingRickshaw RightDown", "wait 0.6");
		Assert.Equal(-31, Flyer.RotationZ);
		// Starting from an EngineForce of 0, smoothFlying brings it to 50 within 8.1 s.
		Run("set FlyingRickshaw EngineForce 0", "send FlyingRickshaw smoothFlying", "wait 8.1");
		Assert.Equal(50, Flyer.EngineForce);
		// Force 500 on mass 100 for 0.5 s, whatever the frame rate.
		Run("set FlyingRickshaw velocity 0,0,0", "wait 0.5");
		Assert.Equal(2.5f, C<Rigidbody>("FlyingRickshaw").velocity.z, 2);
	}

	[Fact]
	public void NitroOnTheGroundDrainsWithSparksAndRefillsWhenReleased()
	{
		Driving();
		// Holding ground nitro for 0.5 s lowers the gauge to between 0.9 and 0.95 and spawns
		// sparks; releasing it for 0.5 s raises it back to between 0.95 and 0.99.
		Run("send Switcher nosButtonDown", "wait 0.5");
		Assert.True(C<VehiclePhysics>("GroundRickshaw").nitro);
		Assert.InRange(C<Image>("NosGauge").fillAmount, 0.9f, 0.95f);
		Assert.NotNull(O("Spark(Clone)"));
		Run("send Switcher nosButtonUp", "wait 0.5");
		Assert.False(C<VehiclePhysics>("GroundRickshaw").nitro);
		Assert.InRange(C<Image>("NosGauge").fillAmount, 0.95f, 0.99f);
	}

	[Fact]
	public void NitroInFlightRaisesTheForceWithSoundAndAnEmptyGaugeIgnoresThePress()
	{
		Flying();
		// Nitro in flight sets force 6000 and plays its sound; releasing returns to 500 and stops
		// the sound.
		Run("send Switcher nosButtonDown");
		Assert.True(Flyer.newforwardForce == 6000 && Playing("NosSound"));
		Run("send Switcher nosButtonUp");
		Assert.False(Flyer.newforwardForce != 500 || Playing("NosSound"));
		// With the gauge empty the press changes nothing: no sound, and force stays at 500.
		Run("set NosGauge fillAmount 0", "send Switcher nosButtonDown");
		Assert.False(Playing("NosSound"));
		Assert.Equal(500, Flyer.newforwardForce);
		// Clicking the on-screen nitro button sets 5000 and isNos, unlike the 6000 from the
		// switcher press.
		Run("click NosButton");
		Assert.True(Flyer.newforwardForce == 5000 && Flyer.isNos);
		Run("click NosButton");
		int sparks = Engine.Roots().Count(g => g.name == "Spark(Clone)");
		// The expected 140 is 2 × 60 + 20, which assumes 60 frames pass in the 1 s wait.
		Run("wait 1");
		// One tap loop (2 a frame) beside the flight's own sparks (20 a second).
		Assert.Equal(sparks + 140, Engine.Roots().Count(g => g.name == "Spark(Clone)"));
	}

	[Fact]
	public void ContactsWarnResetRingAndSetTheRickshawUpright()
	{
		Driving();
		// Entering a wall trigger shows the warning, which is gone again by 1.55 s.
		Run("touch GroundRickshaw OnTriggerEnter Wall");
		Assert.True(On("WarningImage"));
		Run("wait 1.55");
		Assert.False(On("WarningImage"));
		// Colliding with a wall is silent; colliding with a rock plays the collision sound.
		Run("touch GroundRickshaw OnCollisionEnter Wall");
		Assert.False(Playing("CollisionSound"));
		Run("touch GroundRickshaw OnCollisionEnter Rock");
		Assert.True(Playing("CollisionSound"));
		// Upside down on the floor, the rickshaw is still at 180 degrees after 1.9 s and righted
		// to 0 by 2.05 s.
		Run("set GroundRickshaw localEulerAngles 0,90,180", "touch GroundRickshaw OnTriggerStay Floor", "wait 1.9");
		Assert.Equal(180, O("GroundRickshaw").transform.eulerAngles.z, 1);
		Run("wait 0.15");
		Assert.Equal(0, O("GroundRickshaw").transform.eulerAngles.z, 1);
		// Touching restartGameCheck while flying puts the ground rickshaw back at the fixed point
		// -197,0,29 with the ground camera active.
		Run("click FlyButton", "touch FlyingRickshaw OnTriggerEnter restartGameCheck");
		Assert.True(On("GroundRickshaw") && !On("FlyingRickshaw") && C<Camera>("GroundCam").enabled);
		Assert.Equal(new Vector3(-197, 0, 29), O("GroundRickshaw").transform.localPosition);
	}

	[Fact]
	public void FlyingRickshawTriggersSetTheGroundFlagAndAWallRestartsTheLevel()
	{
		Flying();
		// A rock trigger sets IsOnGround on entry and clears it on exit.
		Run("touch FlyingRickshaw OnTriggerEnter Rock");
		Assert.True(Flyer.IsOnGround);
		Run("touch FlyingRickshaw OnTriggerExit Rock");
		Assert.False(Flyer.IsOnGround);
		var old = O("FlyingRickshaw");
		Run("touch FlyingRickshaw OnTriggerEnter Wall");
		Assert.True(On("WarningImage"));
		// A wall hit in flight shows the warning, and within 0.05 s the level restarts, so the
		// flying rickshaw is a new object.
		Run("wait 0.05");
		Assert.NotSame(old, O("FlyingRickshaw"));
	}
}
