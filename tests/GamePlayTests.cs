/*
 * Checks the level scenes' gameplay script: the loading screen and objective, fuel drain, pause,
 * restart and home, cameras and horn, the fail and complete dialogs, and the PlayerPrefs they keep
 * (unlockLevel, already_level_unlocked, rate_dialoug, Ads). Play is the shared prelude: it waits
 * out the loading screen and dismisses the objective. Tests then send the script's messages
 * directly or click buttons, and read objects, console output and prefs. Pref gives -1 for a key
 * that was never written, and Frozen means Time.timeScale is near zero.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static G;

public class GamePlayTests
{
	/// <summary>
	/// Fuel is the fuel bar's x scale, 100 when full.
	/// </summary>
	static float Fuel { get { return O("FuelBar").transform.localScale.x; } }

	/// <summary>Level scene past its loading screen with the objective dismissed.</summary>
	static void Play(string level, params (string, int)[] prefs)
	{
		Start(level, prefs);
		// The 0.3 s wait matters because the gameplay buttons come back between 0.1 and 0.25 s
		// after OK is clicked.
		Run("wait 1", "click ObjectiveOKButton", "wait 0.3");
	}

	[Fact]
	public void StartLoadsWithButtonsHiddenTagsTrafficAndShowsTheObjective()
	{
		Start("Level2");
		Run("wait 0.05");
		Assert.True(On("LoadingScreen") && On("LoadingScreen1"));
		Assert.False(On("GameplayButtons1") || On("ObjectiveDialog"));
		// One second in, the loading screen is gone. Traffic car 2 is tagged "Player" and the
		// objective dialog shows, while the buttons stay hidden until it is dismissed.
		Run("wait 1");
		Assert.False(On("LoadingScreen") || On("GameplayButtons1"));
		Assert.Equal("Player", C<TrafficSystemVehicle>("TrafficCar2").my_car_name);
		Assert.True(On("ObjectiveDialog"));
		Assert.Equal("You are short of fuel, Make a hurry to find fuel pump", C<Text>("ObjectiveText").text);
	}

	[Fact]
	public void ObjectiveOkBringsButtonsBackAndFuelDrainsAtOneRateThroughPauses()
	{
		Start("Level1");
		Run("wait 1", "click ObjectiveOKButton", "wait 0.1");
		Assert.False(On("ObjectiveDialog") || On("GameplayButtons1"));
		Run("wait 0.15");
		Assert.True(On("GameplayButtons1") && On("GameplayButtons3"));
		// Fuel drops 5 every 3 s, so it is 95 here. The paused second adds nothing: 3.05 s after
		// resuming it is 90, and 3 s later it is 85.
		Run("wait 3");
		Assert.Equal(95, Fuel);
		Run("click PauseButton", "wait 1", "click ResumeButton", "wait 3.05");
		Assert.Equal(90, Fuel);
		Run("wait 3");
		Assert.Equal(85, Fuel);
	}

	[Fact]
	public void EmptyFuelShowsTheFuelDialogAndFailsTheLevel3sLater()
	{
		Play("Level1");
		// A scale of 1 leaves one unit, which runs out within 3.1 s. The fuel dialog then gives
		// way to the fail dialog 3 s later.
		Run("set FuelBar localScale 1,1,1", "wait 3.1");
		Assert.True(On("FuelDialog"));
		Assert.False(On("LevelFailDialog"));
		Run("wait 3");
		Assert.False(On("FuelDialog"));
		Assert.True(On("LevelFailDialog"));
	}

	[Fact]
	public void Level4HasNoFuelDrain()
	{
		Play("Level4");
		Run("wait 6");
		Assert.Equal(100, Fuel);
	}

	[Fact]
	public void PauseFreezesAndSilencesAndResumeUndoesIt()
	{
		Start("Level1");
		// Escape pauses and mutes the camera's listener even while the loading screen is up.
		Run("wait 0.05", "key Escape");
		Assert.True(Frozen && On("PauseDialog") && !C<AudioListener>("MainCamera").enabled);
		Play("Level1");
		Run("key Escape");
		Assert.True(Frozen && On("PauseDialog") && Playing("Button"));
		Assert.False(On("GP") || On("GameplayButtons2") || C<AudioListener>("MainCamera").enabled);
		Run("click ResumeButton");
		Assert.True(!Frozen && On("GP") && On("GameplayButtons2") && C<AudioListener>("MainCamera").enabled);
		Assert.False(On("PauseDialog"));
	}

	[Fact]
	public void RestartReloadsTheLevelAndHomeOpensTheMenu()
	{
		Play("Level1");
		var old = O("GamePlay");
		// Restart loads a new copy of the scene, so GamePlay is a different object, and time runs
		// again.
		Run("click PauseButton", "click RestartButton", "wait 0.1");
		Assert.Equal("Level1", Application.loadedLevelName);
		Assert.NotSame(old, O("GamePlay"));
		Assert.False(Frozen);
		Run("wait 1", "click ObjectiveOKButton", "wait 0.3", "click PauseButton", "click HomeButton", "wait 0.1");
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void CameraCyclesHornCoolsDownAndControlSpritesLoad()
	{
		Play("Level1");
		// The camera button cycles main, second, third and back to main, with only one camera
		// active at a time.
		Run("click CameraButton");
		Assert.True(On("SecondCamera") && !On("MainCamera"));
		Run("click CameraButton");
		Assert.True(On("ThirdCamera") && !On("SecondCamera"));
		Run("click CameraButton");
		Assert.True(On("MainCamera") && !On("ThirdCamera"));
		// The second click comes while the horn button is not interactable, so it does nothing.
		// The button is interactable again within 0.85 s.
		Run("click Horn_button", "click Horn_button");
		Assert.True(Playing("Horn"));
		Assert.False(C<Button>("Horn_button").interactable);
		Run("wait 0.85");
		Assert.True(C<Button>("Horn_button").interactable);
		Run("click ControlButtons1");
		// Resources.Load names what it loads after the path, so the sprite's name shows which file
		// was loaded.
		Assert.Equal("1", C<Image>("SelectControls").sprite.name);
		Run("click ControlButtons2");
		Assert.Equal("2", C<Image>("SelectControls").sprite.name);
	}

	[Fact]
	public void LevelFailHappensOnceAndAdvancesOneAdSlot()
	{
		Play("Level1");
		// Only the first fail counts. The repeat and the later complete are ignored, leaving one
		// vibration, Ads at 1 and unlockLevel never written.
		Run("send GamePlay level_fail_dailoug", "send GamePlay level_fail_dailoug", "send GamePlay level_complete_dailoug");
		Assert.True(On("LevelFailDialog") && Playing("Level_fail") && Frozen);
		Assert.False(On("GP") || On("GameplayButtons1") || On("LevelCompleteDialog"));
		Assert.Equal(1, Pref("Ads"));
		// Counts the vibrations by splitting the console output at each one.
		Assert.Equal(1, Out.ToString().Split("[the phone vibrates]").Length - 1);
		Assert.Equal(-1, Pref("unlockLevel"));
		// After a fail, Escape opens no pause dialog.
		Run("key Escape");
		Assert.False(On("PauseDialog") || On("GameplayButtons1"));
	}

	/// <summary>
	/// The slot follows Ads modulo 5. Ads 9 lands on the fifth slot because 9 % 5 = 4, and each
	/// fail adds one to Ads.
	/// </summary>
	[Theory]
	[InlineData(0, "Applovin Interstitial")]
	[InlineData(1, "Admob Interstitial")]
	[InlineData(2, "chartboost Interstitial")]
	[InlineData(3, "Admob Interstitial")]
	[InlineData(9, "Heyzap Interstitial")]
	public void AdSlotsRotateThroughFive(int ads, string slot)
	{
		Play("Level1", ("Ads", ads));
		Run("send GamePlay level_fail_dailoug");
		Assert.Contains(slot, Out.ToString());
		Assert.Equal(ads + 1, Pref("Ads"));
	}

	[Fact]
	public void Level3CompleteUnlocksLevel4ShowsRateOnceAndNextOpensLevel4()
	{
		Play("Level3", ("already_level_unlocked", 3));
		Run("send GamePlay level_complete_dailoug", "send GamePlay level_complete_dailoug");
		// Completing Level3 as the furthest level unlocks Level4, shows the rate dialog once and
		// takes one ad slot, even though completion is sent twice.
		Assert.Equal((4, 4, 1, 1), (Pref("unlockLevel"), Pref("already_level_unlocked"), Pref("rate_dialoug"), Pref("Ads")));
		Assert.True(On("RateDialog") && On("LevelCompleteDialog") && Playing("Level_complete") && Frozen);
		Assert.Contains("[the phone vibrates]", Out.ToString());
		Run("click NextButton", "wait 0.1");
		Assert.Equal("Level4", Application.loadedLevelName);
		Assert.False(Frozen);
	}

	/// <summary>
	/// With no already_level_unlocked key, Level1 still unlocks 2 but Level2 unlocks nothing. A
	/// level below the furthest, or Level10, also unlocks nothing.
	/// </summary>
	[Theory]
	[InlineData("Level1", -1, 2)]
	[InlineData("Level2", -1, -1)]
	[InlineData("Level2", 5, -1)]
	[InlineData("Level6", 6, 7)]
	[InlineData("Level7", 7, 8)]
	[InlineData("Level8", 8, 9)]
	[InlineData("Level9", 9, 10)]
	[InlineData("Level10", 10, -1)]
	public void CompletingTheFurthestLevelUnlocksTheNextOne(string level, int unlocked, int next)
	{
		// Both scripts must follow the same unlock rules. Each pass starts with fresh PlayerPrefs.
		foreach (var script in new[] { "GamePlay", "RickshawGame" })
		{
			Play(level);
			// Set after Play, because Play's Start replaces the PlayerPrefs file.
			if (unlocked > 0) PlayerPrefs.SetInt("already_level_unlocked", unlocked);
			Run("send " + script + " level_complete_dailoug");
			Assert.Equal(next, Pref("unlockLevel"));
		}
	}

	[Fact]
	public void RateDialogShowsOnlyTheFirstTime()
	{
		// Once rate_dialoug is 1, the rate dialog stays hidden.
		Play("Level3", ("already_level_unlocked", 3), ("rate_dialoug", 1));
		Run("send GamePlay level_complete_dailoug");
		Assert.False(On("RateDialog"));
	}

	[Fact]
	public void Level7NextOpensTheLevelSelection()
	{
		Play("Level7");
		// After Level7, Next opens the level selection instead of Level8.
		Run("send GamePlay level_complete_dailoug", "click NextButton", "wait 0.1");
		Assert.Equal("LevelSelection", Application.loadedLevelName);
	}

	[Fact]
	public void InspectorSwitchesFireTheirDialogOnce()
	{
		Play("Level1");
		Run("set GamePlay test_fail true", "wait 0.05");
		Assert.True(On("LevelFailDialog"));
		// The switch turns itself off after firing, so the dialog comes only once.
		Assert.Equal("False", Get("GamePlay test_fail"));
		Play("Level1", ("already_level_unlocked", 1));
		Run("set GamePlay test_complete true", "wait 0.05");
		Assert.True(On("LevelCompleteDialog"));
		Assert.Equal(2, Pref("unlockLevel"));
	}

	/// <summary>
	/// Returns only what the get command prints, by noting the output's length before running it.
	/// </summary>
	static string Get(string what)
	{
		var mark = Out.ToString().Length;
		Run("get " + what);
		return Out.ToString().Substring(mark).Trim();
	}
}
