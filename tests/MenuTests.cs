/*
 * Each test starts the "Menu" scene from a save given as prefs and clicks through its canvases,
 * waiting frames for buttons to grow in before clicking. It then checks the printed lines, the
 * object states and the saved prefs. States filters state lines by object name, and Finished
 * builds a save of finished levels. SphereWearsTheChosenSkin runs in process through Session and
 * Host, swapping Host.Output to collect its lines and restoring it afterwards.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The main menu's jobs through the "Menu" scene as the example builds it, and the rules
// they rest on: the skin price rule, the language reload. A player waits until the buttons have
// grown in: the home menu's (Menu), the level pages' (Page), the options' and the skins' (Panel).
[Collection("engine")]
public class MenuTests
{
	/// <summary>
	/// Scale strings as they appear in state lines, for a panel closed at scale 0 and one fully
	/// open.
	/// </summary>
	const string Hidden = "scale=(0.00, 0.00, 0.00)", Shown = "scale=(1.00, 1.00, 1.00)";
	/// <summary>
	/// 45, 30 and 15 frames are 1.5 s, 1 s and 0.5 s.
	/// </summary>
	const string Menu = "frames 45", Page = "frames 30", Panel = "frames 15";

	// A save where levels 1..n are finished with all 5 stars and score 1000 per level number.
	static string[] Finished(int n, params string[] more)
	{
		// Finished(2) gives lvl0=1;40;5;5;1000 and lvl1=1;40;5;5;2000.
		return Enumerable.Range(0, n).Select(i => "lvl" + i + "=1;40;5;5;" + (i + 1) * 1000).Concat(more).ToArray();
	}

	static List<string> States(Play p, string name)
	{
		// The trailing space keeps "lock1" from matching "lock10".
		return p.Lines.Where(l => l.StartsWith("[state] " + name + " ")).ToList();
	}

	[Fact]
	public void MainMenuStartsOnANewSave()
	{
		Play p = new Play().Run("text PlayButton", "text main_score_text", "state SkinCanvas", "state main_menu_help_panel",
			"state panel_video_ad_req", "state menu_enemy1", "frames 900", "state menu_enemy1", "key Escape");
		Assert.Equal("[music] play menu_theme 1", p.Lines[1]);
		Assert.True(p.Has("[text] PlayButton: Play") && p.Has("[text] main_score_text: 0/240"));
		Assert.True(p.Has("[social] not signed in") && p.Has("[log] isPremium: False"));
		Assert.StartsWith("[state] SkinCanvas active=False", States(p, "SkinCanvas")[0]);
		Assert.Contains(Hidden, States(p, "main_menu_help_panel")[0]);
		Assert.Contains(Hidden, States(p, "panel_video_ad_req")[0]);
		List<string> enemy = States(p, "menu_enemy1");
		// The menu ball moves within 900 frames (30 s).
		Assert.NotEqual(enemy[0], enemy[1]);
		Assert.Equal("[quit]", p.After("key Escape")[0]);
		// Music saved off: the theme that plays on awake is paused at once.
		p = new Play("music=off").Run();
		// Two music lines, and no others.
		Assert.Equal(new[] { "[music] play menu_theme 1", "[music] pause menu_theme 1" }, p.Lines.Where(l => l.StartsWith("[music]")));
	}

	// In process, to read the menu ball's material: the saved skin at start, the browsed one, and
	// the saved one again after SkinBackBtn.
	[Fact]
	public void SphereWearsTheChosenSkin()
	{
		string file = Path.GetTempFileName();
		// The save file holds one tab-separated pref per line.
		File.WriteAllText(file, "skin\t3\n");
		List<string> lines = new List<string>();
		// Host.Output is static, so it is saved here and restored in finally.
		Action<string> output = Host.Output;
		Host.Output = lines.Add;
		Func<string> skin = () => GameObject.Find("Sphere").GetComponent<Renderer>().material.name;
		// Clears static state that another run may have left behind.
		Play.ResetStatics();
		try
		{
			Session.Start(file);
			Assert.Equal("skin_3", skin());
			Session.Run(Menu, "click ball_select_btn", Panel, "click skin_btn_right");
			Assert.Equal("skin_4", skin());
			Session.Run("click SkinBackBtn");
			Assert.Equal("skin_3", skin());
			// After their pushes, the menu's balls still push every 20 to 30 seconds.
			Session.Run("frames 1000");
			// Every EnemyMenu's limit lies between 20 and 30 after 1000 frames.
			Assert.All(Host.Objects.Select(o => o.GetComponent<EnemyMenu>()).Where(e => e != null), e => Assert.InRange(e.actionCounterLimit, 20, 30));
		}
		finally
		{
			Host.Output = output;
			// Clears the host's objects so that later tests start fresh.
			Host.Reset(null);
		}
		// Checked after the host is restored, so a failed assertion cannot leave Output
		// redirected.
		Assert.DoesNotContain(lines, l => l.StartsWith("[error]"));
	}

	[Fact]
	public void OptionsToggleAndSaveSettings()
	{
		// Music is switched off and back on, help off, sound off; then the store is restored and a
		// level is tried.
		Play p = new Play().Run(Menu, "click OptionsButton", Panel, "click MusicBtnOff", "text MusicBtnOff", "click MusicBtnOff", "click HelpBtnOff",
			"text HelpBtnOff", "click SoundBtnOff", "text SoundBtnOff", "click RestoreButton", "click BackButton", "click PlayButton", Page, "click lsb2");
		Assert.True(p.Has("[music] pause menu_theme 0.5") && p.Has("[text] MusicBtnOff: OFF") && p.Has("[music] play menu_theme 0.5"));
		Assert.True(p.Has("[text] HelpBtnOff: OFF") && p.Has("[text] SoundBtnOff: OFF"));
		Assert.Equal(new[] { "on", "off", "off" }, new[] { p.Pref("music"), p.Pref("help"), p.Pref("sound") });
		// Sound is off, so the click sound plays at volume 0.
		Assert.Equal("[sound] button_click 0", p.After("click PlayButton")[0]);
		Assert.Equal("[store] restore: nothing to restore", p.After("click RestoreButton")[0]);
		Assert.Null(p.Pref("premium"));
		// A new save has only level 1 open.
		Assert.Contains("[host] lsb2 does not respond", p.After("click lsb2"));
	}

	// Back reloads "Menu" only after the language changed, and the new scene speaks it.
	[Fact]
	public void LanguageChangeReloadsTheMenu()
	{
		// The first Back comes with no language change, the next two with one. The texts are read
		// right after each Back.
		Play p = new Play().Run(Menu, "click OptionsButton", Panel, "click BackButton", "click OptionsButton", Panel, "click LanguageEn", "text LanguageEn",
			"click BackButton", "text PlayButton", Menu, "click OptionsButton", Panel, "text MusicBtnOff", "click LanguageEn", "click BackButton", "text PlayButton");
		// One load at start plus a reload after each of the two changes.
		Assert.Equal(3, p.Lines.Count(l => l == "[scene] Menu"));
		Assert.True(p.Has("[text] LanguageEn: RU") && p.Has("[text] PlayButton: Играть") && p.Has("[text] MusicBtnOff: ВКЛ"));
		Assert.Equal("[text] PlayButton: Play", p.Lines.Last());
		Assert.Equal("en", p.Pref("language"));
	}

	[Fact]
	public void HelpPagesWrapBothWays()
	{
		Play p = new Play().Run(Menu, "click HelpButton", "state main_menu_help_panel", "text main_menu_help_text", "click main_menu_help_left",
			"text main_menu_help_text", "click main_menu_help_right", "click main_menu_help_right", "text main_menu_help_text",
			"click main_menu_help_back", "state main_menu_help_panel");
		Assert.Contains(Shown, States(p, "main_menu_help_panel")[0]);
		// The prefix "[text] main_menu_help_text: " is 28 characters, so this takes the page
		// number, padded to 5.
		List<string> pages = p.Lines.Where(l => l.StartsWith("[text] main_menu_help_text: ")).Select(l => l.Substring(28, 5)).ToList();
		// Left from page 1 wraps to 10, and two rights from 10 wrap to 1 and then 2.
		Assert.Equal(new[] { "1/10 ", "10/10", "2/10 " }, pages);
		Assert.Contains(Hidden, States(p, "main_menu_help_panel")[1]);
	}

	// Levels 1-7 finished: the page of level 8 opens; level 9 is locked, level 7 is not.
	[Fact]
	public void LevelPagesShowScoresStarsAndLocks()
	{
		string[] rights = Enumerable.Repeat("click btn_right", 8).ToArray();
		// Page of level 8, then left to the first page, left again, eight rights to the last page,
		// the levels-soon panel, and back home.
		Play p = new Play(Finished(7, "latest_level=7")).Run(new[] { Menu, "click PlayButton", Page, "text lsb1", "text lsb2", "click lsb3", "state lock1",
			"state lock3", "click btn_left", "text lsb1", "click btn_left" }.Concat(rights).Concat(new[] { "text lsb6", "state levels_soon_panel",
			"click levels_soon_back", "state levels_soon_panel", "click btn_back", "state PlayCanvas", "state HomeCanvas" }).ToArray());
		// lsb1 is level 7, with 7000 and 5/5 on the line after its title.
		Assert.Equal(new[] { "[text] lsb1: #7", "<color=#ffd800ff>7000</color> | 5/5" }, p.Lines.SkipWhile(l => l != "[text] lsb1: #7").Take(2));
		Assert.Equal(new[] { "[text] lsb2: #8", " - | <color=#ffffffff>0/5</color>" }, p.After("text lsb2").Take(2));
		Assert.Contains("[host] lsb3 does not respond", p.After("click lsb3"));
		Assert.Contains(Hidden, States(p, "lock1")[0]);
		// The lock of level 9 shows with a z scale of 0.
		Assert.Contains("scale=(1.00, 1.00, 0.00)", States(p, "lock3")[0]);
		// The first page starts at level 1, and the last ends at level 48.
		Assert.True(p.Has("[text] lsb1: #1") && p.Has("[text] lsb6: #48"));
		Assert.Equal(new[] { Shown, Hidden }, States(p, "levels_soon_panel").Select(l => l.Contains(Shown) ? Shown : Hidden));
		Assert.StartsWith("[state] PlayCanvas active=False", States(p, "PlayCanvas")[0]);
		Assert.StartsWith("[state] HomeCanvas active=True", States(p, "HomeCanvas")[0]);
	}

	[Fact]
	public void ArenasOpenUpToTheLastOpened()
	{
		// A new save: no arena is open, and the title goes back to levels on Back.
		Play p = new Play().Run(Menu, "click PlayButton", Page, "click btn_arena", "text chooseLevel", "frames 5", "click lsb1", "click btn_back", "text chooseLevel");
		Assert.True(p.HasStart("[text] chooseLevel: Complete levels") && p.Has("[text] chooseLevel: Select level"));
		Assert.Contains("[host] lsb1 does not respond", p.After("click lsb1"));
		// last_opened_arena=1 opens the second arena button but not the third.
		p = new Play("last_opened_arena=1").Run(Menu, "click PlayButton", Page, "click btn_arena", "text chooseLevel", "frames 5", "click lsb3", "click lsb2");
		Assert.True(p.Has("[text] chooseLevel: Select arena") && p.Has("[scene] lev_arena_2"));
		Assert.Contains("[host] lsb3 does not respond", p.After("click lsb3"));
	}

	[Fact]
	public void LevelButtonLoadsItsLevelOfThePage()
	{
		// lvl7 finishes level 8, so lsb3 (level 9) opens and lsb4 (level 10) does not.
		Play p = new Play(Finished(8, "latest_level=8")).Run(Menu, "click PlayButton", Page, "click lsb4", "click lsb3");
		Assert.Contains("[host] lsb4 does not respond", p.After("click lsb4"));
		Assert.Contains("[scene] lev9", p.After("click lsb3"));
	}

	// 8 stars: skin 1 (10 stars, 6 with an ad) asks for the ad, which unlocks and selects it.
	[Fact]
	public void SkinsBrowseAndUnlockWithAnAd()
	{
		// 5 + 3 = 8 stars, under 10 but over 6. Left from the first skin shows the "More balls?"
		// page, and two rights reach skin 1.
		Play p = new Play("lvl0=1;0;5;5;0", "lvl1=1;0;3;5;0").Run(Menu, "click ball_select_btn", Panel, "text skin_title", "click skin_btn_left",
			"text skin_title", "click skin_btn_right", "click skin_btn_right", "text skin_title", "text SkinSelectBtn", Panel, "click SkinSelectBtn",
			"state panel_video_ad_req", "click skin_ad_no", "state panel_video_ad_req", "click SkinSelectBtn", "click skin_ad_yes",
			"text SkinSelectBtn", "click SkinBackBtn", "state SkinCanvas");
		Assert.True(p.Has("[text] skin_title: 1/10") && p.Has("[text] skin_title: <color=#ff8400ff>More balls?</color>"));
		Assert.True(p.Has("[text] skin_title: Collect <color=#ffd800ff>10</color> stars") && p.Has("[text] SkinSelectBtn: <color=#ffd800ff>Unlock"));
		Assert.Equal(new[] { Shown, Hidden }, States(p, "panel_video_ad_req").Select(l => l.Contains(Shown) ? Shown : Hidden));
		Assert.Contains("[ad] rewardedVideo shown", p.After("click skin_ad_yes"));
		// Watching the ad both unlocks and selects skin 1.
		Assert.Equal(new[] { "1", "1" }, new[] { p.Pref("skin"), p.Pref("skin_unlocked_1") });
		Assert.Contains("[text] SkinSelectBtn: Select", p.Lines);
		Assert.StartsWith("[state] SkinCanvas active=False", States(p, "SkinCanvas")[0]);
	}

	// Select takes skin 1 at its full price or when unlocked before; below the ad price it does not
	// respond.
	[Theory]
	[InlineData("lvl0=1;0;5;5;0|lvl1=1;0;5;5;0", "1")]
	[InlineData("skin_unlocked_1=1", "1")]
	[InlineData("lvl0=1;0;5;5;0", null)]
	public void SkinPriceRule(string save, string skin)
	{
		// 10, 5 or no stars, or an unlock. Select is clicked after the panel has grown in.
		Play p = new Play(save.Split('|')).Run(Menu, "click ball_select_btn", Panel, "click skin_btn_right", Panel, "click SkinSelectBtn", "state SkinCanvas");
		Assert.Equal(skin, p.Pref("skin"));
		// A taken skin closes the skin canvas; a refused one leaves it open.
		Assert.Equal(skin != null, p.HasStart("[state] SkinCanvas active=False"));
		Assert.Equal(skin == null, p.Has("[host] SkinSelectBtn does not respond"));
	}

	[Fact]
	public void PremiumPurchaseAnsweredUnpaid()
	{
		Play p = new Play().Run(Menu, "click PlayButton", Page, "click LevelUnlockAllBtn", "state PremiumCanvas", "text premium_ok", "text premium_levels_desc",
			"click premium_ok", "state PremiumCanvas", "click lsb2", "click btn_back", "click ball_select_btn", Panel, "click SkinUnlockAllBtn",
			"state PremiumCanvas", "text premium_skins_desc", "click premium_back", "state PremiumCanvas");
		// Split on '=' and ' ', "[state] PremiumCanvas active=True …" gives "True" at index 3.
		Assert.Equal(new[] { "True", "False", "True", "False" }, States(p, "PremiumCanvas").Select(l => l.Split('=', ' ')[3]));
		Assert.True(p.Has("[text] premium_ok: Purchase") && p.Has("[text] premium_levels_desc: Unlock all levels") && p.Has("[text] premium_skins_desc: Unlock all balls"));
		Assert.Contains("[store] purchase premium: not paid", p.After("click premium_ok"));
		// An unpaid purchase leaves level 2 locked.
		Assert.Contains("[host] lsb2 does not respond", p.After("click lsb2"));
		Assert.Null(p.Pref("premium"));
	}

	[Fact]
	public void ShareAchievementsLeaderboard()
	{
		Play p = new Play().Run(Menu, "click social_sh", "click trophy_image", "click leaderboard_image", "click social_fb", "click social_tw",
			"click social_vk", "click social_in");
		Assert.Equal("[share] Real-time billiard adventure with live balls https://play.google.com/store/apps/details?id=net.mivodor.billiardadventures - Play free!", p.After("click social_sh")[0]);
		Assert.Equal(new[] { "https://facebook.com/sample.game.page", "https://twitter.com/SampleGamePage", "https://vk.com/sample_game_page",
			"https://www.instagram.com/samplegamepage" }, p.Lines.Where(l => l.StartsWith("[url] ")).Select(l => l.Substring(6)));
		Assert.Contains("[social] achievements UI", p.After("click trophy_image"));
		Assert.Contains("[social] leaderboard UI", p.After("click leaderboard_image"));
	}

	[Fact]
	public void ExitQuits()
	{
		// Exit prints the quit line.
		Assert.Contains("[quit]", new Play().Run(Menu, "click ExitButton").After("click ExitButton"));
	}
}
