/*
 * Exercises the main menu scene: its staged loading screen and ad, the two play buttons, the
 * sliding More panel, the privacy dialog and the reachability check. Restart keeps saved
 * preferences, so the order of steps inside a test matters. For example, the privacy dialog and
 * the ad appear on the first start but not after a restart.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static G;

public class MenuTests
{
	[Fact]
	public void MenuStartLightsTheLoadingScreenKeepsTheMusicAndLogsOneAd()
	{
		Start("MainMenu", ("ChartBoastPart", 1));
		Run("wait 0.1");
		Assert.True(On("MenuLoading1") && !On("MenuLoading2"));
		// The stages follow fixed times: stage 1 at 0.1 s, stage 2 by 0.73 s (0.1 + 0.63), and the
		// whole loading screen gone by 2.23 s.
		Run("wait 0.63");
		Assert.True(On("MenuLoading2"));
		Run("wait 1.5");
		Assert.False(On("MenuLoading"));
		Assert.Contains("MM AD HZ", Out.ToString());
		// Showing the ad clears ChartBoastPart and flips MM_Ad_Call from 0 to 1; the next test
		// starts at 1, sees the other provider logged and expects a flip back to 0.
		Assert.Equal((0, 1), (Pref("ChartBoastPart"), Pref("MM_Ad_Call")));
		Run("click PlayButton", "wait 0.1");
		Assert.Equal("LevelSelection", Application.loadedLevelName);
		Assert.True(Playing("MM"));
	}

	[Fact]
	public void MenuAdAlternatesAndRunsOnlyAfterAVisit()
	{
		Start("MainMenu", ("ChartBoastPart", 1), ("MM_Ad_Call", 1));
		Run("wait 0.1");
		Assert.Contains("MM AD Unity", Out.ToString());
		Assert.Equal(0, Pref("MM_Ad_Call"));
		// After the first start ChartBoastPart is 0, so no ad is logged; only a visit to the level
		// selection sets it back to 1.
		Restart("MainMenu");
		Run("wait 0.1");
		Assert.DoesNotContain("MM AD", Out.ToString());
	}

	[Theory]
	[InlineData("PlayButton")]
	[InlineData("OldPlayButton")]
	public void BothPlayButtonsOpenTheLevelSelection(string button)
	{
		Start("MainMenu");
		Run("wait 0.1", "click " + button, "wait 0.1");
		Assert.Equal("LevelSelection", Application.loadedLevelName);
	}

	[Fact]
	public void OldPlayButtonClicksAndShowsTheLoadingScreen()
	{
		Start("MainMenu");
		Run("click OldPlayButton");
		// There is no wait here, so the click sound and the loading screen must already be on in
		// the same step as the click.
		Assert.True(C<AudioSource>("Menu").isPlaying && On("PlayLoading"));
	}

	[Fact]
	public void MoreButtonRaisesThePanelAndTheNextPressLowersAndHidesIt()
	{
		Start("MainMenu");
		Run("wait 0.1", "click MoreButton");
		Assert.True(On("Panel") && C<Animator>("Panel").GetBool("move_up"));
		Assert.Equal("arrow_down", C<Image>("Arrows").sprite.name);
		// The second press sets move_down and clears move_up, but the panel stays active through
		// the first 0.3 s while it lowers; it is hidden by 0.6 s, and a third press shows it
		// again.
		Run("click MoreButton", "wait 0.3");
		Assert.True(On("Panel") && C<Animator>("Panel").GetBool("move_down") && !C<Animator>("Panel").GetBool("move_up"));
		Assert.Equal("arrow_up", C<Image>("Arrows").sprite.name);
		Run("wait 0.3");
		Assert.False(On("Panel"));
		Run("click MoreButton");
		Assert.True(On("Panel"));
	}

	[Fact]
	public void PrivacyDialogShowsOnTheFirstLaunchOnly()
	{
		Start("MainMenu");
		Run("wait 0.1");
		Assert.True(On("PrivacyDialog"));
		Run("click PrivacyLink", "click PrivacyClose");
		// Following the link only prints that the policy page opens; the close button then hides
		// the dialog.
		Assert.Contains("[opens http://www.studio.example/privacypolicy.html]", Out.ToString());
		Assert.False(On("PrivacyDialog"));
		Restart("MainMenu");
		Run("wait 0.1");
		Assert.False(On("PrivacyDialog"));
		Run("click PrivacyButton");
		Assert.True(On("PrivacyDialog"));
	}

	[Fact]
	public void NetworkCheckReportsWhetherARouteExists()
	{
		Start("MainMenu");
		var menu = C<mainMenuScript>("Menu");
		// NotReachable gives false and carrier data gives true, so a mobile data route counts as
		// connected.
		Application.internetReachability = NetworkReachability.NotReachable;
		Assert.False(menu.isInternetConnected());
		Application.internetReachability = NetworkReachability.ReachableViaCarrierDataNetwork;
		Assert.True(menu.isInternetConnected());
	}
}
