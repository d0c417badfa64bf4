/*
 * Tests run the game in process to check its save records, star and score sums, page and arena
 * rules, the sound setting, ad timing, the premium purchase and achievement reports. They share
 * the engine's statics, so they belong to the "engine" collection. The constructor puts those
 * statics back to a fresh state, and Events captures the lines printed while an action runs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

// The rules of the game's own classes LoadSave, AdsTools, IAPManager and Achievements.
[Collection("engine")]
public class MissingClassesTests
{
	/// <summary>
	/// xUnit builds a new instance for each test, so this reset runs before every test. Without it,
	/// records and the premium flag from one test would carry into the next.
	/// </summary>
	public MissingClassesTests()
	{
		Host.Reset(null);
		Play.ResetStatics();
		HomeMenu.isPremium = false;
		SoundManager.globSoundVol = 1f;
	}

	/// <summary>
	/// Swaps Host.Output for a list while the action runs. The finally block restores the old
	/// writer even when the action throws, so later output is not caught by a stale list.
	/// </summary>
	static List<string> Events(Action action)
	{
		List<string> lines = new List<string>();
		Action<string> output = Host.Output;
		Host.Output = lines.Add;
		try { action(); }
		finally { Host.Output = output; }
		return lines;
	}

	static void Save(int level, string finished, string picked, string total, string score)
	{
		// Record layout is finished, a fixed "30", stars picked, stars available, score.
		// updatePrefs then persists every record, not only this one.
		LoadSave.levelsData[level] = new[] { finished, "30", picked, total, score };
		LoadSave.updatePrefs();
	}

	// Progress

	[Fact]
	public void ARecordSavedByUpdatePrefsComesBackFromLoadLevels()
	{
		LoadSave.loadLevels(1);
		Assert.Equal(new[] { "0", "0", "0", "0", "0" }, LoadSave.levelsData[6]);
		Assert.Equal(new[] { "0", "0", "0", "0", "0" }, LoadSave.arenaData[5]);
		LoadSave.levelsData[7] = new[] { "1", "42", "3", "4", "9000" };
		LoadSave.arenaData[2][LoadSave.LVL_SCORE] = "777";
		LoadSave.updatePrefs();
		// Both arrays are replaced with empty ones, so the asserts below can only pass if
		// loadLevels reads the values back from prefs.
		LoadSave.levelsData = new string[48][];
		LoadSave.arenaData = new string[6][];
		LoadSave.loadLevels(1);
		Assert.Equal(new[] { "1", "42", "3", "4", "9000" }, LoadSave.levelsData[7]);
		Assert.Equal("777", LoadSave.arenaData[2][LoadSave.LVL_SCORE]);
		// Loading from 1 leaves slot 0 as the empty array left it.
		Assert.Null(LoadSave.levelsData[0]);
		// Level 7 is the only record marked finished, so it is the highest completed index.
		Assert.Equal(7, LoadSave.getMaxLevelCompletedIndex());
	}


	[Fact]
	public void StarSumsCountFiveForAnUnplayedLevel()
	{
		Save(0, "1", "3", "4", "100");
		Save(1, "1", "2", "5", "50");
		// Collected sums the picked stars of the two saved levels: 3 + 2 = 5.
		Assert.Equal(5, LoadSave.loadCollectedStars());
		// Level 0 gives 4 and level 1 gives 5; each of the other 46 records counts 5.
		Assert.Equal(4 + 5 + 46 * 5, LoadSave.loadTotalStars());
		Assert.Equal(150, LoadSave.loadTotalScore());
	}

	[Fact]
	public void APageHoldsSixLevelsUpToTheLastPage()
	{
		Assert.Equal(0, LoadSave.getPageByLevelNumber(5));
		Assert.Equal(1, LoadSave.getPageByLevelNumber(6));
		// 60 / 6 would be page 10, but the result stops at the last page, 7.
		Assert.Equal(7, LoadSave.getPageByLevelNumber(60));
	}

	[Fact]
	public void TheEighthLevelOfEachBlockUnlocksAnArena()
	{
		// Index 15 yields arena 1, while index 8 yields -1, meaning no arena.
		Assert.Equal(1, LoadSave.isUnblockArena(15));
		Assert.Equal(-1, LoadSave.isUnblockArena(8));
	}

	// Settings, ads, store, achievements

	[Fact]
	public void SoundOffMakesASoundSilent()
	{
		LoadSave.saveSound("off");
		Assert.Equal(0f, SoundManager.getFinalSoundVol(SoundManager.vsButtonClick));
		SoundManager.globSoundVol = 1f;
		// The volume is set back to 1 first, so a zero here can only come from the saved "off"
		// setting.
		LoadSave.loadSound();
		Assert.Equal(0f, SoundManager.getFinalSoundVol(SoundManager.vsButtonClick));
		LoadSave.saveSound("on");
		// With sound on and a global volume of 1, the final volume equals the sound's own base
		// volume.
		Assert.Equal(SoundManager.vsButtonClick, SoundManager.getFinalSoundVol(SoundManager.vsButtonClick));
	}

	[Fact]
	public void AnAdIsDueWithoutOneYetOrTwoMinutesAfterTheLast()
	{
		Assert.True(AdsTools.checkIfTimeForAds());
		LoadSave.saveLastAdTimeNow();
		// At 30 frames a second this is 119 seconds, just short of two minutes.
		Host.Frames(119 * 30);
		Assert.False(AdsTools.checkIfTimeForAds());
		// Two more seconds make 121, past the two-minute gap.
		Host.Frames(2 * 30);
		Assert.True(AdsTools.checkIfTimeForAds());
	}


	// Bought in the menu, once the skins have loaded an interstitial: selecting a ball shows none.
	[Fact]
	public void AProductReportedBoughtMakesTheGamePremiumWithoutAds()
	{
		// Output from reaching the skins screen is discarded; only the later click is checked.
		Events(() => { Session.Start(null); Session.Run("frames 45", "click ball_select_btn", "frames 15"); });
		Product premium = new Product { definition = new ProductDefinition { id = "premium" } };
		HomeMenu.iap.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = premium });
		Assert.True(HomeMenu.isPremium);
		Assert.True(LoadSave.loadPremium());
		// After the purchase, the next skin click must print no "[ad]" line.
		Assert.DoesNotContain(Events(() => Session.Run("click SkinSelectBtn")), l => l.StartsWith("[ad]"));
	}

	[Fact]
	public void AnAchievementIsReportedOnceItsCountIsReached()
	{
		Assert.DoesNotContain(Events(() => Achievements.tryAchieve(2, 1)), l => l.Contains("ACHIEVEMENT_ID_COMBO_2"));
		Assert.Contains(Events(() => Achievements.tryAchieve(2, 2)), l => l.Contains("ACHIEVEMENT_ID_COMBO_2"));
		// A third argument of 4 does not report the all-stars achievement; 5 does.
		Assert.DoesNotContain(Events(() => Achievements.tryAchieve(15, 30, 4)), l => l.Contains("ALL_STARS_LEVEL"));
		Assert.Contains(Events(() => Achievements.tryAchieve(15, 1, 5)), l => l.Contains("ALL_STARS_LEVEL"));
	}
}
