/*
 * Each test builds a save from "key=value" prefs, runs the game through Play with text commands,
 * then checks what those commands printed and which prefs were left behind. Level and Saved open a
 * level through the menu from a save where the level before it is finished. Outs and Out split the
 * printed lines into the block after each "> command" echo. Nums, Pos and Scale parse the vectors
 * in a state line, and Moved measures the horizontal distance between the last two state prints of
 * an object. So a tap is always wrapped in two "state" commands, before and after.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// The level jobs played from the example's menu on the generic table, and the rules they
// rest on: shot strength, combos, the time bonus, the best score kept, a rewarded skip.
public class LevelTests
{
	// A saved game whose menu page starts with the level (1, 7, 13 ... 43), the level before it
	// finished, tips off unless the prefs say otherwise (a later pref wins).
	static Play Saved(int level, params string[] prefs)
	{
		// Levels are stored zero-based, so for level 7 this gives latest_level=6 and the record
		// lvl5 marks level 6 as finished.
		List<string> p = new List<string> { "latest_level=" + (level - 1), "help=off" };
		// Level 1 has no level before it, so no record is written; the fields are finished, time,
		// stars, a fourth field and score.
		if (level > 1) p.Add("lvl" + (level - 2) + "=1;30;5;5;3000");
		// Extra prefs come after the defaults, so a test's "help=on" overrides the "help=off"
		// above.
		return new Play(p.Concat(prefs).ToArray());
	}

	// Into the saved game's level through the menu, once its buttons have grown in, then the
	// commands.
	static Play Level(int level, string[] prefs, params string[] commands)
	{
		// Level 7 sits at the top of its menu page, so the first button of the page opens it.
		return Saved(level, prefs).Run(C(ToPage, "click level0", commands));
	}

	// The menu's page of levels, once the buttons of the menu and of the page have grown in.
	static readonly string[] ToPage = { "frames 45", "click PlayButton", "frames 30" };

	/// <summary>
	/// Shorthand for a level run on the default save with no extra prefs.
	/// </summary>
	static Play Level(int level, params string[] commands) { return Level(level, new string[0], commands); }

	// What each run of the command printed, in order.
	static List<string> Outs(Play p, string command)
	{
		// Each echo line "> command" starts a block that ends at the next echo. A run that printed
		// nothing still adds an empty string, so the indexes of the result follow the order in
		// which the command ran.
		List<string> r = new List<string>();
		for (int i = 0; i < p.Lines.Count; i++)
			if (p.Lines[i] == "> " + command) r.Add(string.Join("\n", p.Lines.Skip(i + 1).TakeWhile(l => !l.StartsWith("> "))));
		return r;
	}

	/// <summary>
	/// Last throws if the command never ran, which makes the test fail.
	/// </summary>
	static string Out(Play p, string command) { return Outs(p, command).Last(); }

	/// <summary>
	/// Returns the three signed decimals printed after "key=(" as floats. The parse uses the
	/// invariant culture, so a decimal comma in the machine's locale does not change it. If the key
	/// is missing, the groups are empty and float.Parse throws.
	/// </summary>
	static float[] Nums(string s, string key)
	{
		Match m = Regex.Match(s, key + @"=\(([-\d.]+), ([-\d.]+), ([-\d.]+)\)");
		return Enumerable.Range(1, 3).Select(i => float.Parse(m.Groups[i].Value, CultureInfo.InvariantCulture)).ToArray();
	}

	static Vector3 Pos(string state) { float[] n = Nums(state, "position"); return new Vector3(n[0], n[1], n[2]); }
	/// <summary>
	/// Uses only the x component, since the asserted scales are uniform.
	/// </summary>
	static float Scale(string state) { return Nums(state, "scale")[0]; }
	/// <summary>
	/// Drops y so that a bounce or sink does not count as travel across the table.
	/// </summary>
	static float Flat(Vector3 v) { return Mathf.Sqrt(v.x * v.x + v.z * v.z); }

	// Positions are printed to two decimals.
	static void Near(float expected, float actual) { Assert.InRange(actual, expected - 0.012f, expected + 0.012f); }

	// How far the object moved between the last two times its state was printed.
	static float Moved(Play p, string name)
	{
		// Needs at least two prints of the object's state; the last two are compared.
		List<string> s = Outs(p, "state " + name);
		return Flat(Pos(s[s.Count - 1]) - Pos(s[s.Count - 2]));
	}

	/// <summary>
	/// Repeats the whole sequence in order: Repeat(2, "a", "b") gives a, b, a, b.
	/// </summary>
	static string[] Repeat(int n, params string[] commands) { return Enumerable.Repeat(commands, n).SelectMany(c => c).ToArray(); }

	// Commands and lists of commands, in order.
	static string[] C(params object[] parts) { return parts.SelectMany(o => o as string[] ?? new[] { (string)o }).ToArray(); }

	/// <summary>
	/// The four enemies dropped back to back count as one combo chain.
	/// </summary>
	static readonly string[] AllEnemiesDropped = { "hit Enemy1 Hole1 2", "hit Enemy2 Hole1 2", "hit Enemy3 Hole2 2", "hit Enemy4 Hole3 2" };
	// The game over buttons grow in within a second; the result's Next within 4.4 s of the window.
	static readonly string[] Skip = { "hit Player Hole1 2", "frames 35", "click SkipLevelBtn", "click skip_level_yes" };
	/// <summary>
	/// 180 frames is 6 s at 30 frames a second, which leaves time for the result's Next button to
	/// appear.
	/// </summary>
	const string Result = "frames 180";

	[Fact]
	public void ALevelStartsWithItsDescriptionOnLevel1OrWithTipsElsePlayStartsAtOnce()
	{
		// Level 1 shows its description even though Saved turns tips off.
		Play first = Level(1, "frames 5", "text LevelStartHelpWindowPanelDesc");
		Assert.StartsWith("[text] LevelStartHelpWindowPanelDesc: Tap on the arrow", Out(first, "text LevelStartHelpWindowPanelDesc"));

		// The timer is read while the tips window is open, the pause button is tried, the window
		// is closed and the test waits 1.5 s.
		Play tips = Level(7, new[] { "help=on", "camera_zoom=1.5" }, "frames 30", "text TimeCounter", "click PauseButton",
			"text LevelStartHelpWindowPanelDesc", "click OkBtn", "frames 45", "text TimeCounter", "text ScorePickInfo(Clone)",
			"key P", "text PauseTitle", "state MainCamera");
		// The clock stands still while the tips window is open.
		Assert.Equal("[text] TimeCounter: 00:00", Outs(tips, "text TimeCounter")[0]);
		Assert.Equal("[host] PauseButton does not respond", Out(tips, "click PauseButton"));
		Assert.Equal("[text] LevelStartHelpWindowPanelDesc: New ball - brown. It's heavier than others.", Out(tips, "text LevelStartHelpWindowPanelDesc"));
		// 45 frames are 1.5 s, shown rounded down as 00:01.
		Assert.Equal("[text] TimeCounter: 00:01", Out(tips, "text TimeCounter"));
		Assert.Equal("[text] ScorePickInfo(Clone): Level 7", Out(tips, "text ScorePickInfo(Clone)"));
		Assert.Equal("[text] PauseTitle: Level 7 - Pause", Out(tips, "text PauseTitle"));
		Assert.True(tips.Has("[music] play music1 0.5"));
		// Opening level 7 raises latest_level from the 6 that Saved wrote.
		Assert.Equal("7", tips.Pref("latest_level"));
		// 5.5 + 0.5 × 7 = 9.0 on the z axis, to two decimals.
		Assert.Equal(5.5f + 0.5f * 7, Pos(Out(tips, "state MainCamera")).z, 2);

		// With tips off, the window is inactive and the clock is already running.
		Play noTips = Level(7, "state LevelStartHelpWindow", "frames 45", "text TimeCounter");
		Assert.Contains("active=False", Out(noTips, "state LevelStartHelpWindow"));
		Assert.Equal("[text] TimeCounter: 00:01", Out(noTips, "text TimeCounter"));
	}

	[Fact]
	public void ATapPushesThePlayerTowardTheTappedPointUnlessTheBallIsTooFast()
	{
		// The second tap comes 7 frames after the first, while the ball is still fast.
		Play p = Level(7, "state Player", "tap 1100 360", "frames 1", "state Player", "state tapposition", "frames 5", "state tapposition",
			"tap 1100 360", "frames 1", "state turn_wait");
		// Exactly one tap sound means the second tap was ignored.
		Assert.Single(p.Lines, "[sound] tapSound 0.5");
		// The player starts at (0, 0.5, 2), so the offset from there is the direction of the shot.
		Vector3 shot = Pos(Out(p, "state Player")) - new Vector3(0, 0.5f, 2);
		Vector3 aim = Pos(Outs(p, "state tapposition")[0]) - new Vector3(0, 0.5f, 2);
		// A dot product above 0.95 keeps the shot within about 18° of the tapped point on the
		// table.
		Assert.True(Vector3.Dot(shot.normalized, new Vector3(aim.x, 0, aim.z).normalized) > 0.95f);
		// The tap marker shrinks between its two prints.
		Assert.True(Scale(Out(p, "state tapposition")) < Scale(Outs(p, "state tapposition")[0]));
		Assert.Equal(0.7f, Scale(Out(p, "state turn_wait")), 2);
	}

	// Base impulse 55 plus the skin's hit power bonus over the ball's mass (5 plus its mass bonus),
	// times the tap's strength (its distance from the screen centre over half the diagonal, times
	// two, at most 1, moved 1% toward 1) and the camera factor; one frame is 1/30 s.
	[Fact]
	public void ShotStrengthFollowsTheTapDistanceTheSkinAndTheCameraDistance()
	{
		// (55 + 5) / 6 per frame of 1/30 s ≈ 0.333 units. A tap at x 824 gives a strength of about
		// 0.5, moved 1% toward 1, which is 0.505.
		float full = 60f / 6 / 30;
		Near(full, Moved(Level(7, "state Player", "tap 1100 360", "frames 1", "state Player"), "Player"));
		Near(full * 0.505f, Moved(Level(7, "state Player", "tap 824 360", "frames 1", "state Player"), "Player"));
		// Skin 3 raises the numerator from 60 to 65: 65 / 6 / 30 ≈ 0.361.
		Near(65f / 6 / 30, Moved(Level(7, new[] { "skin=3" }, "state Player", "tap 1100 360", "frames 1", "state Player"), "Player"));
		// Zoom 1.5 pulls the camera back and scales the shot by 0.8; zoom 0.5 scales it by 1.2.
		Near(full * 0.8f, Moved(Level(7, new[] { "camera_zoom=1.5" }, "state Player", "tap 1100 360", "frames 1", "state Player"), "Player"));
		Near(full * 1.2f, Moved(Level(7, new[] { "camera_zoom=0.5" }, "state Player", "tap 1100 360", "frames 1", "state Player"), "Player"));
	}

	[Fact]
	public void ScrollAndPinchMoveTheCameraWithinItsRangeAndTheNextTapSavesIt()
	{
		// Seven scrolls, then a pinch of 30 and one of 300. The prefs are printed before the tap
		// that saves the camera.
		Play p = Level(7, C(Repeat(7, "scroll 1"), "state MainCamera", "pinch 30", "state MainCamera", "pinch 300", "state MainCamera",
			"prefs", "tap 1100 360"));
		List<string> cam = Outs(p, "state MainCamera");
		Assert.Equal(9f, Pos(cam[0]).z, 2);
		// A pinch of 30 moves the camera by 0.3 × 7 = 2.1, from 9.0 to 6.9.
		Assert.Equal(9f - 0.3f * 7, Pos(cam[1]).z, 2);
		// The large pinch is clamped at z = 2.
		Assert.Equal(2f, Pos(cam[2]).z, 2);
		// Moving the camera does not save it yet; only the next tap writes the zoom.
		Assert.DoesNotContain("camera_zoom", Out(p, "prefs"));
		Assert.Equal("0.5", p.Pref("camera_zoom"));
	}

	// Each enemy shows its warning, then pushes toward the player when it sees it; the sly one
	// aims beside it, the red one evades a fast player.
	[Fact]
	public void EnemiesWarnThenPushTowardThePlayerWithTheirAbilities()
	{
		string[] names = { "Enemy1", "Enemy2", "Enemy3", "Enemy4" };
		// 130 rounds of 2 frames give 260 frames of samples of the shield and of each enemy.
		Play p = Level(7, Repeat(130, C("frames 2", "state shield(Clone)", names.Select(n => "state " + n).ToArray())));
		List<string> warn = Outs(p, "state shield(Clone)");
		// This is the first sample where Enemy1 has left its start at (-3, 0.5, -1).
		int moves = Outs(p, "state Enemy1").FindIndex(s => Pos(s) != new Vector3(-3, 0.5f, -1));
		// The warning (the shield at scale 0.22) appears in some sample before that first move.
		Assert.Contains(warn.Take(moves), s => Scale(s) == 0.22f);
		Vector3 player = new Vector3(0, 0.5f, 2);
		foreach (string n in names)
		{
			// Distinct keeps only the positions where the enemy moved, so the first and third
			// points lie along its push.
			List<Vector3> path = Outs(p, "state " + n).Select(Pos).Distinct().ToList();
			Vector3 dir = (path[2] - path[0]).normalized, to = player - path[0];
			// Measures the horizontal distance of the player from the line of the push. A result
			// under 0.5 means the enemy aims at the player.
			float miss = Flat(to - dir * Vector3.Dot(to, dir));
			Assert.True(n == "Enemy2" ? miss > 0.5f : miss < 0.5f, n + " misses by " + miss);
		}
		// Three taps, each followed by 80 frames that set the player to (4, 0.5, -1.5) on every
		// frame.
		Play red = Level(7, Repeat(3, C("tap 1100 360", Repeat(80, "move Player 4 0.5 -1.5", "frames 1"))));
		Assert.Contains("[sound] redBallSound 0.5", red.Lines);
	}

	// Skin abilities 1, 2 and 3: the enemies push less often, less hard, and are lighter.
	[Fact]
	public void SkinAbilitiesMakeEnemiesRarerWeakerLighter()
	{
		// 600 frames are 20 s, with Enemy1's position printed after every frame.
		Func<string, Play> run = skin => Level(7, new[] { "skin=" + skin }, Repeat(600, "frames 1", "state Enemy1"));
		Func<Play, List<float>> steps = p => { List<Vector3> s = Outs(p, "state Enemy1").Select(Pos).ToList(); return s.Skip(1).Select((v, i) => Flat(v - s[i])).ToList(); };
		// A push is a step over 0.1 that comes right after the enemy stood still (a step under
		// 0.05), so the frames of one push count once.
		Func<List<float>, int> pushes = s => s.Where((d, i) => d > 0.1f && (i == 0 || s[i - 1] < 0.05f)).Count();
		List<float> plain = steps(run("0"));
		Assert.Equal(2, pushes(plain));
		Assert.Equal(1, pushes(steps(run("1"))));
		// Push force 40 over enemy mass 5, per 1/30 s ≈ 0.267.
		float push = 40f / 5 / 30;
		Near(push, plain.First(d => d > 0));
		Near(push * 0.85f, steps(run("2")).First(d => d > 0));
		// Skin 3 makes the enemy lighter, so the same push moves it further: 0.267 / 0.85 ≈ 0.314.
		Near(push / 0.85f, steps(run("3")).First(d => d > 0));
	}

	// Skin abilities 4 to 7: a bonus lasts 7.5 s instead of 5, a combo waits 4 s instead of 3, a
	// combo adds 275 a step instead of 250, and the first fall into a hole puts the ball back.
	[Fact]
	public void SkinAbilitiesLengthenBonusesAndCombosAndReviveTheBall()
	{
		// 200 frames (6.7 s) stay inside a bonus of 7.5 s; by 230 frames (7.7 s) it has ended.
		Play bonus = Level(7, new[] { "skin=4" }, "hit Player ItemShield 1", "frames 200", "frames 30");
		Assert.DoesNotContain("[sound] bonusEndSound 0.5", Out(bonus, "frames 200"));
		Assert.Contains("[sound] bonusEndSound 0.5", Out(bonus, "frames 30"));
		// The stars are 105 frames (3.5 s) apart, still a combo under skin 5: 1000 + 1000 + 250 ×
		// 2 = 2500.
		Assert.Equal("[text] ScoreCounter: • 2500", Out(Level(7, new[] { "skin=5" }, "hit Player Star1 1", "frames 105", "hit Player Star2 1", "text ScoreCounter"), "text ScoreCounter"));
		// With skin 6: 1000 + 1000 + 275 × 2 = 2550.
		Assert.Equal("[text] ScoreCounter: • 2550", Out(Level(7, new[] { "skin=6" }, "hit Player Star1 1", "hit Player Star2 1", "text ScoreCounter"), "text ScoreCounter"));
		// The player is moved away from its start before the first fall, so the position printed
		// after the fall shows where the ball was put back.
		Play revive = Level(7, new[] { "skin=7" }, "move Player 3 0.5 3", "hit Player Hole1 2", "frames 2", "state Player", "hit Player Hole1 2", "frames 2");
		Assert.Contains("[sound] resurrectBallSound 0.5", Outs(revive, "hit Player Hole1 2")[0]);
		// The ball comes back to its start at (0, 0.5, 2), and the second fall ends the game.
		Assert.StartsWith("[state] Player active=True position=(0.00, 0.50, 2.00)", Out(revive, "state Player"));
		Assert.Contains("[sound] gameOverSound 0.7", Out(revive, "frames 2"));
	}

	[Fact]
	public void AnEnemyInAHoleScoresWithCombosAndLeavesTheTable()
	{
		// The second drop comes 30 frames (1 s) after the first, inside the combo time.
		Play p = Level(7, "hit Enemy1 Hole1 2", "text ScoreCounter", "state Enemy1", "state EnemyDropEffect(Clone)", "frames 30",
			"hit Enemy2 Hole1 2", "text ScoreCounter", "text ComboCounterText");
		Assert.Equal("[sound] itemPickUpSound 0.5", Out(p, "hit Enemy1 Hole1 2"));
		Assert.Equal("[text] ScoreCounter: • 250", Outs(p, "text ScoreCounter")[0]);
		Assert.Contains("active=False", Out(p, "state Enemy1"));
		Assert.Equal(new Vector3(-3, 0.5f, -1), Pos(Out(p, "state EnemyDropEffect(Clone)")));
		// 250 + 250 + 250 × 2 = 1000.
		Assert.Equal("[text] ScoreCounter: • 1000", Out(p, "text ScoreCounter"));
		Assert.Equal("[text] ComboCounterText: x2", Out(p, "text ComboCounterText"));
	}

	// Drops and stars within 3 s of the last one are a combo: the Nth adds 250 x N (skin 8: drops
	// +10%, stars 1100). Back in the menu, ball 1 chosen, the next level's star scores 1000.
	[Fact]
	public void CombosAddTheirExtraOnlyWithinTheComboTime()
	{
		// The third drop comes 100 frames (3.3 s) after the second, past the 3 s combo time. The
		// star then follows at once, and the eight left clicks browse back from skin 8 to the
		// first ball.
		Play p = Level(7, new[] { "skin=8" }, C("hit Enemy1 Hole1 2", "text ScoreCounter", "frames 60", "hit Enemy2 Hole1 2", "text ScoreCounter",
			"frames 100", "hit Enemy3 Hole1 2", "text ScoreCounter", "hit Player Star1 1", "text ScoreCounter", "click PauseButton", "click PauseExitBtn",
			"frames 45", "click ball_select_btn", "frames 15", Repeat(8, "click skin_btn_left"), "frames 15", "click SkinSelectBtn", "click PlayButton",
			"frames 30", "click level0", "hit Player Star1 1", "text ScoreCounter"));
		// With the 10% drop bonus: 275; 275 + 275 + 500; a broken combo adds 275; the star adds
		// 1100 + 500. In the new level the first ball's star gives a plain 1000.
		Assert.Equal(new[] { 275, 275 + 775, 1050 + 275, 1325 + 1100 + 500, 1000 }.Select(s => "[text] ScoreCounter: • " + s), Outs(p, "text ScoreCounter"));
	}

	[Fact]
	public void StarsScoreAndBonusItemsRunTheirSeconds()
	{
		// A 120-frame wait, two stars, then a shield bonus watched for 140 frames plus 20 more,
		// 161 frames (5.4 s) in all.
		Play p = Level(7, C("frames 120", "hit Player Star1 1", "hit Player Star2 1", "text ScoreCounter", "hit Player ItemShield 1",
			"state itemBtn1", "frames 1", "state PlayerShieldWay1(Clone)", Repeat(140, "frames 1", "state Enemy1"), "frames 20", "state itemBtn1"));
		// 1000 + 1000 + 250 × 2 = 2500.
		Assert.Equal("[text] ScoreCounter: • 2500", Out(p, "text ScoreCounter"));
		Assert.Equal("[sound] bonusStartSound 0.5", Out(p, "hit Player ItemShield 1"));
		Assert.Contains("active=True", Outs(p, "state itemBtn1")[0]);
		Assert.Equal(new Vector3(0, 0.5f, 2), Pos(Out(p, "state PlayerShieldWay1(Clone)")));
		// While the shield is on, Enemy1 never leaves its start.
		Assert.All(Outs(p, "state Enemy1"), s => Assert.Equal(new Vector3(-3, 0.5f, -1), Pos(s)));
		Assert.Contains("[sound] bonusEndSound 0.5", p.Lines);
		Assert.Contains("active=False", Out(p, "state itemBtn1"));

		Play mass = Level(7, "hit Player ItemMass 1", "frames 1", "state Player", "tap 1100 360", "frames 1", "state Player");
		// 60 × 3 / 16 / 30 = 0.375 units per frame.
		Near(60f * 3 / 16 / 30, Moved(mass, "Player"));
		Play power = Level(7, "hit Player ItemPower 1", "frames 1", "state Player", "tap 1100 360", "frames 1", "state Player", "frames 60", "tap 640 600");
		// 60 × 1.3 / 6 / 30 ≈ 0.433 units per frame.
		Near(60f * 1.3f / 6 / 30, Moved(power, "Player"));
		// A tap 60 frames (2 s) after the shot is taken, unlike the one 7 frames after it.
		Assert.Equal(2, power.Lines.Count(l => l == "[sound] tapSound 0.5"));
	}

	[Fact]
	public void FinishingALevelShowsTheResultSavesItAndGoesOn()
	{
		// Five stars and four drops in one chain, then the result, rating, Next, level 8 finished,
		// restart and exit.
		Play p = Level(7, C("frames 60", Enumerable.Range(1, 5).Select(i => "hit Player Star" + i + " 1").ToArray(), AllEnemiesDropped,
			"text ScoreCounter", "frames 40", "text LevelCmpText", "text LevelCmpScoresText", "click rate_game_button", "click LevelCmpNextBtn", Result,
			"click LevelCmpNextBtn", AllEnemiesDropped, Result, "text level_cmp_info_text", "click LevelCmpRestartBtn", "click PauseButton", "click PauseExitBtn"));
		// Stars 1000 each, plus 250 × N from the second hit on (N = 2…9): 9 × 1000 … 5000 + 2 ×
		// 250 + 4 × 250 + 250 × (2+…+9) = 17000.
		Assert.Equal("[text] ScoreCounter: • 17000", Out(p, "text ScoreCounter"));
		Assert.Equal("[text] LevelCmpText: Level <color=#ffd800ff>7</color> completed!", Outs(p, "text LevelCmpText")[0]);
		string[] record = p.Lines.First(l => l.StartsWith("[social] score ")).Split(' ');
		Assert.Equal("LEADERBOARD_ID_OVERALL", record[4]);
		// The time bonus is read from the printed result, since the seconds played vary by a few.
		int bonus = int.Parse(Regex.Match(Out(p, "text LevelCmpScoresText"), @"Time bonus<color=#ffd800ff> \+(\d+)").Groups[1].Value);
		// All five stars add 30%, and the product is cut to an integer, as in the printed total.
		int total = (int)((17000 + bonus) * 1.3f);
		// Ten a second under 180, with the level finished after 2 to 5 s of play.
		Assert.InRange(bonus, 1750, 1780);
		Assert.Contains("All stars! <color=#ffd800ff>+30%</color>", Out(p, "text LevelCmpScoresText"));
		Assert.Contains("Total score: <color=#ffd800ff>" + total + "</color>", Out(p, "text LevelCmpScoresText"));
		Assert.Contains("[sound] star5 1", p.Lines);
		Assert.Equal(new[] { "[url] https://play.google.com/store/apps/details?id=com.example.game" }, Outs(p, "click rate_game_button"));
		Assert.Equal("1", p.Pref("rated_before"));
		// Next is clicked before the result's buttons have appeared, so it does not respond.
		Assert.Equal("[host] LevelCmpNextBtn does not respond", Outs(p, "click LevelCmpNextBtn")[0]);
		Assert.Equal("[ad] video shown\n[scene] lev8\n[music] play music2 0.5", Out(p, "click LevelCmpNextBtn"));
		Assert.Contains("[social] progress ACHIEVEMENT_ID_FIRST_LEVEL 100", p.Lines);
		Assert.Equal("[text] level_cmp_info_text: You have unlocked Arena 1!", Out(p, "text level_cmp_info_text"));
		// Finishing level 8 unlocks the first arena, and index 0 is saved.
		Assert.Equal("0", p.Pref("last_opened_arena"));
		Assert.StartsWith("[scene] lev8", Out(p, "click LevelCmpRestartBtn"));
		Assert.StartsWith("[scene] Menu", Out(p, "click PauseExitBtn"));
		// lvl6 is level 7. The time field (index 1) varies, so it is skipped; the other fields are
		// finished, 5 stars, 5 and the total.
		Assert.Equal(new[] { "1", "5", "5", total.ToString() }, p.Pref("lvl6").Split(';').Where((f, i) => i != 1));
		Assert.StartsWith("1;", p.Pref("lvl7"));
	}

	[Fact]
	public void TheTimeBonusIsTenASecondUnder180()
	{
		// 5500 frames are 183 s, past 180, so the bonus is 0. The star breaks the combo, so the
		// score is 1000 + 250 + 750 + 1000 + 1250 = 4250, with no all-stars bonus.
		Play p = Level(7, C("hit Player Star1 1", "frames 5500", AllEnemiesDropped, "frames 40", "text LevelCmpScoresText"));
		Assert.StartsWith("[text] LevelCmpScoresText: Time bonus<color=#ffd800ff> +0</color>\n\rTotal score: <color=#ffd800ff>4250</color>", Out(p, "text LevelCmpScoresText"));
	}

	[Fact]
	public void FallingInAHoleEndsTheGameWithRestartMenuAndSkip()
	{
		Play p = Level(7, new[] { "help=on" }, "click OkBtn", "hit Player Hole1 2", "frames 2", "text LevelEndHelp", "frames 33", "click SkipLevelBtn",
			"state skip_level_ad_panel", "click skip_level_no", "state skip_level_ad_panel", "click RestartButton", "click OkBtn", "hit Player Hole1 2",
			"frames 2", "frames 33", "click MenuButton");
		// Two frames after the fall, the first game over plays its sound and stops the level
		// music.
		Assert.Equal(new[] { "[sound] gameOverSound 0.7", "[music] stop music1 0.5" }, Outs(p, "frames 2")[0].Split('\n'));
		// The end tip must be one of the second column of Local.help.
		Assert.Contains(Out(p, "text LevelEndHelp").Substring("[text] LevelEndHelp: ".Length), Enumerable.Range(0, Local.help.GetLength(0)).Select(i => Local.help[i, 1]));
		// The skip panel opens at full scale, and No closes it to scale 0.
		Assert.Equal(new[] { 1f, 0f }, Outs(p, "state skip_level_ad_panel").Select(Scale));
		Assert.StartsWith("[scene] lev7", Out(p, "click RestartButton"));
		Assert.StartsWith("[scene] Menu", Out(p, "click MenuButton"));
	}

	// A rewarded video watched to the end marks the level finished and loads the next one; the
	// last level has no skip, and its Next shows that more levels are coming.
	[Fact]
	public void ARewardedSkipFinishesTheLevelAndTheLastLevelHasNone()
	{
		// Level 43 is the first of its page. Its skip loads level 44.
		Play p = Level(43, Skip);
		Assert.Equal(new[] { "[ad] rewardedVideo shown", "[scene] lev44" }, Out(p, "click skip_level_yes").Split('\n').Take(2));
		// A skipped level is saved as finished with time 0, 0 stars, 5 and score 0.
		Assert.Equal("1;0;0;5;0", p.Pref("lvl42"));
		// lvl46 marks level 47 finished, so the sixth button of the page from 43 opens level 48,
		// the last one.
		p = Saved(43, "lvl46=1;30;5;5;3000").Run(C(ToPage, "click lsb6", "hit Player Hole1 2", "frames 35",
			"click SkipLevelBtn", "click RestartButton", AllEnemiesDropped, Result, "click LevelCmpNextBtn", "state levels_soon_panel"));
		// The last level's game over has no skip button.
		Assert.Equal("[host] no active object SkipLevelBtn", Out(p, "click SkipLevelBtn"));
		Assert.Equal(1f, Scale(Out(p, "state levels_soon_panel")));
	}

	// Premium: every level opens, a skip needs no video and no ad comes before the next level.
	[Fact]
	public void APremiumGameOpensEveryLevelAndShowsNoAds()
	{
		// Premium opens level 3 from a new save. The skip goes straight to level 4, and finishing
		// it goes to level 5.
		Play p = new Play("premium=1", "help=off").Run(C(ToPage, "click lsb3", "hit Player Hole1 2", "frames 35",
			"click SkipLevelBtn", AllEnemiesDropped, Result, "click LevelCmpNextBtn"));
		Assert.Equal(new[] { "[scene] lev3", "[scene] lev4", "[scene] lev5" }, p.Lines.Where(l => l.StartsWith("[scene] lev")));
		Assert.DoesNotContain(p.Lines, l => l.StartsWith("[ad]"));
	}

	[Fact]
	public void PauseStopsTimeAndItsButtonsResumeRestartLeaveAndSwitchSound()
	{
		// The game is paused after 15 frames (0.5 s). The test then switches sound and music,
		// opens and closes the pause with P and Escape, and tries the camera button, restart and
		// exit.
		Play p = Level(7, "frames 15", "click PauseButton", "frames 60", "text TimeCounter", "click PauseSoundBtn", "text PauseSoundBtn",
			"click PauseMusicBtn", "text PauseMusicBtn", "click PauseMusicBtn", "click PauseContinueButton", "state PauseCanvas", "key P", "state PauseCanvas",
			"key P", "key Escape", "state PauseCanvas", "key Escape", "state PauseCanvas", "click PauseButton", "click PauseCameraButton", "click PauseRestartBtn",
			"click PauseButton", "click PauseExitBtn");
		// Half a second played and 60 frames paused still show 00:00.
		Assert.Equal("[text] TimeCounter: 00:00", Out(p, "text TimeCounter"));
		Assert.Equal("[text] PauseSoundBtn: [-] Sound", Out(p, "text PauseSoundBtn"));
		Assert.Equal("off", p.Pref("sound"));
		// With sound off, the button sound plays at volume 0.
		Assert.Equal("[music] pause music1 0.5\n[sound] buttonSound 0", Outs(p, "click PauseMusicBtn")[0]);
		Assert.Equal("[text] PauseMusicBtn: [-] Music", Out(p, "text PauseMusicBtn"));
		Assert.Equal("[music] play music1 0.5\n[sound] buttonSound 0", Out(p, "click PauseMusicBtn"));
		// After Continue the canvas is closed. P opens it; P closes it, and Escape opens it again;
		// Escape closes it.
		Assert.Equal(new[] { false, true, true, false }, Outs(p, "state PauseCanvas").Select(s => s.Contains("active=True")));
		Assert.Equal("[host] PauseCameraButton does not respond", Out(p, "click PauseCameraButton"));
		Assert.StartsWith("[scene] lev7", Out(p, "click PauseRestartBtn"));
		Assert.StartsWith("[scene] Menu", Out(p, "click PauseExitBtn"));
	}

	[Fact]
	public void TheHudShowsPlayTimeScoreAndCombo()
	{
		Play p = Level(7, "frames 1960", "text TimeCounter", "hit Player Star1 1", "hit Enemy1 Hole1 2", "text ScoreCounter", "text ComboCounterText");
		// 1960 frames are 65.3 s, shown as 01:05.
		Assert.Equal("[text] TimeCounter: 01:05", Out(p, "text TimeCounter"));
		// 1000 + 250 + 250 × 2 = 1750.
		Assert.Equal("[text] ScoreCounter: • 1750", Out(p, "text ScoreCounter"));
		Assert.Equal("[text] ComboCounterText: x2", Out(p, "text ComboCounterText"));
	}

	// A finished level reached by Next from the page before it, so that the menu did not load its
	// record, keeps its record when it is finished again with less, or skipped.
	[Fact]
	public void AFinishedLevelKeepsItsBestScoreAndStarsWhenItsRecordWasNotLoaded()
	{
		// The page from level 7 opens level 12 (lsb6). Its Next leads to level 13 without the menu
		// loading level 13's record.
		string[] toLevel13 = C(ToPage, "click lsb6", AllEnemiesDropped, Result, "click LevelCmpNextBtn", "scene");
		// Levels 11 and 13 are finished; level 13 holds 4 stars and 5000.
		string[] prefs = { "lvl10=1;30;5;5;3000", "lvl12=1;40;4;5;5000" };
		// Each drop waits 100 frames (3.3 s), so no combo forms: 1000 + 4 × 250 = 2000.
		Play p = Saved(7, prefs).Run(C(toLevel13, "hit Player Star1 1", AllEnemiesDropped.SelectMany(h => new[] { "frames 100", h }).ToArray(),
			"text ScoreCounter", "frames 40"));
		Assert.Equal("[scene] lev13", Out(p, "scene"));
		Assert.Equal("[text] ScoreCounter: • 2000", Out(p, "text ScoreCounter"));
		// The lower score and the single star do not replace the 4 stars and 5000.
		Assert.Equal(new[] { "1", "4", "5", "5000" }, p.Pref("lvl12").Split(';').Where((f, i) => i != 1));
		p = Saved(7, prefs).Run(C(toLevel13, Skip));
		// The skip leaves level 13's record as it was and loads level 14.
		Assert.Equal("[scene] lev14", Out(p, "click skip_level_yes").Split('\n')[1]);
		Assert.Equal("1;40;4;5;5000", p.Pref("lvl12"));
	}
}
