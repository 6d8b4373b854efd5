/*
 * Drives the level selection scene through scripted runs and checks which level buttons are open,
 * how the unlock-all button behaves before and after a paid answer, and where the back, escape and
 * level buttons lead. Each test starts a scene with saved preferences, advances it with timed or
 * input steps, and then asserts on object state, stored preferences and the loaded scene name.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static G;

public class LevelSelectionTests
{
	/// <summary>
	/// A level counts as open only when its button is both interactable and drawn at alpha exactly
	/// 1, so a clickable but faded button, or an opaque but disabled one, reads as locked.
	/// </summary>
	static bool Open(int level) { return C<Button>("Level" + level + "Button").interactable && C<Image>("Level" + level + "Button").color.a == 1; }

	[Fact]
	public void StartOpensTheUnlockedLevelsOnly()
	{
		Start("LevelSelection", ("unlockLevel", 3));
		Run("wait 0.5");
		// With unlockLevel 3, levels 1 to 3 should be open and 4 locked; the check samples both
		// ends of the open range and the first locked level.
		Assert.True(Open(1) && Open(3));
		Assert.False(Open(4));
		Assert.False(On("SelectLoading"));
		Assert.True(On("UnlockAllButton"));
		// Visiting this scene sets ChartBoastPart to 1, the value the menu tests need before a
		// menu ad is logged.
		Assert.Equal(1, Pref("ChartBoastPart"));
	}

	[Fact]
	public void WithNoSavedProgressOnlyLevel1IsOpenAndWithAllOpenUnlockAllHides()
	{
		Start("LevelSelection");
		Run("wait 0.1");
		Assert.True(Open(1));
		Assert.False(Open(2));
		// Unlock-all stores 10 in the last test, so an unlockLevel of 10 means every level is open
		// and the unlock-all button is hidden.
		Start("LevelSelection", ("unlockLevel", 10));
		Run("wait 0.1");
		Assert.True(Open(10));
		Assert.False(On("UnlockAllButton"));
	}

	[Fact]
	public void LevelButtonDestroysTheMenuMusicAndOpensItsLevel()
	{
		Start("MainMenu", ("unlockLevel", 10));
		Run("wait 0.1", "click PlayButton", "wait 0.1", "click Level10Button", "wait 0.1");
		Assert.Equal("Level10", Application.loadedLevelName);
		// Opening a level must leave no object named MM, whereas the menu tests expect it still
		// playing in the level selection.
		Assert.Null(O("MM"));
	}

	[Fact]
	public void LockedButtonDoesNothingAndBackAndEscapeReturnToTheMenu()
	{
		Start("LevelSelection");
		Run("wait 0.1", "click Level2Button", "wait 0.1");
		Assert.Equal("LevelSelection", Application.loadedLevelName);
		Run("click BackButton", "wait 0.1");
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Restart("LevelSelection");
		Run("wait 0.1", "key Escape");
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void UnlockAllIsUnpaidUnlessATestSetsItPaid()
	{
		Start("LevelSelection");
		Run("wait 0.1", "click UnlockAllButton");
		Assert.False(On("InAppSheet"));
		Assert.False(Open(2));
		// Before this call the click neither shows the purchase sheet nor unlocks anything; after
		// it the same click opens levels 2 to 10 and stores 10.
		InAppBilling.AnswerPaidInTests();
		Run("click UnlockAllButton");
		Assert.True(Open(2) && Open(10));
		Assert.False(On("UnlockAllButton"));
		Assert.Equal(10, Pref("unlockLevel"));
	}
}
