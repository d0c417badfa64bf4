/*
 * Checks the arena and the special levels in two ways. Play runs the example as its own process
 * and reads its printed lines and prefs file. Start and Run drive it in process, so a test can
 * also inspect scene objects such as the camera, lights and rigidbodies. In-process runs add every
 * printed line to one list and fail on any "[error]" line. Start resets the shared statics first,
 * so each in-process test begins like a new run.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The arena and the special levels reached from the example's menu, and the rules
// they rest on: the arena's spawn limit, the distance at which an item comes back, the threshold
// of a hit that breaks the ice, the bounds of a moving obstacle. Values the example does not print
// (counts, field of view, lights, turns) are read in process from the scene the example built.
[Collection("engine")]
public class SpecialTests
{
	/// <summary>
	/// Saves given as key=value prefs; Play and Start turn each "=" into a tab before writing the
	/// prefs file.
	/// </summary>
	static readonly string[] Arena = { "last_opened_arena=0" }, Lev30 = { "latest_level=29", "lvl28=1" }, Lev40 = { "latest_level=39", "lvl40=1" };
	// The menu's buttons grow in before a player can press them.
	static readonly string[] ToArena = { "frames 45", "click PlayButton", "frames 30", "click btn_arena", "frames 5", "click lsb1", "frames 30" };
	/// <summary>
	/// Waits the same 45 frames for the menu to grow in, then opens the level select; each test
	/// clicks its own level button.
	/// </summary>
	static readonly string[] ToLevel = { "frames 45", "click PlayButton", "frames 30" };

	/// <summary>
	/// Appends the extra commands to a copy of the prefix, so the shared arrays are never changed.
	/// </summary>
	static string[] Cmds(string[] first, params string[] more) { return first.Concat(more).ToArray(); }
	/// <summary>
	/// Repeats the whole sequence n times: Repeat(2, "a", "b") gives a, b, a, b.
	/// </summary>
	static string[] Repeat(int n, params string[] c) { return Enumerable.Repeat(c, n).SelectMany(x => x).ToArray(); }
	/// <summary>
	/// The trailing space keeps "Enemy1" from also matching "Enemy10" lines; clone names such as
	/// "Enemy2(Clone)" must be given in full.
	/// </summary>
	static List<string> States(Play p, string name) { return p.Lines.Where(l => l.StartsWith("[state] " + name + " ")).ToList(); }

	static Vector3 Pos(string state)
	{
		// For "position=(1.0, 2.0, 3.0)", this takes the text between "position=(" and the next
		// ")" and splits it on commas. The leading spaces left on the parts are accepted by
		// float.Parse.
		string[] v = state.Split(new[] { "position=(" }, StringSplitOptions.None)[1].Split(')')[0].Split(',');
		return new Vector3(F(v[0]), F(v[1]), F(v[2]));
	}

	/// <summary>
	/// Invariant culture makes "." the decimal point on any machine locale.
	/// </summary>
	static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	// In process: the example started on a save, then commands; lines gathers what it prints.
	List<string> lines = new List<string>();

	void Start(string[] prefs, params string[] commands)
	{
		// Writes the same tab-separated prefs format that Play writes.
		string file = Path.GetTempFileName();
		File.WriteAllLines(file, prefs.Select(p => p.Replace('=', '\t')));
		// The reset comes before Session.Start, so the session reads fresh statics rather than
		// leftovers from an earlier test.
		Play.ResetStatics();
		Run(() => Session.Start(file));
		Run(commands);
	}

	void Run(params string[] commands) { Run(() => Session.Run(commands)); }

	void Run(Action action)
	{
		Action<string> output = Host.Output;
		Host.Output = lines.Add;
		try { action(); }
		finally { Host.Output = output; }
		// The check runs over everything gathered so far, so an error printed by an earlier Run
		// still fails a later one.
		Assert.DoesNotContain(lines, l => l.StartsWith("[error]"));
	}

	/// <summary>
	/// First throws when no object has that name, which fails the test.
	/// </summary>
	static GameObject Obj(string name) { return Host.Objects.First(o => o.name == name); }
	static float Fov { get { return Obj("MainCamera").GetComponent<Camera>().fieldOfView; } }

	// Degrees turned about the vertical from one facing to another.
	static float Turn(Vector3 from, Vector3 to) { return (float)(Math.Atan2(Vector3.Cross(from, to).y, Vector3.Dot(from, to)) * 180 / Math.PI); }

	[Fact]
	public void ArenaRunScoresReturnsItemsAndEndsWithItsResult()
	{
		Play p = new Play(Arena).Run(Cmds(ToArena, "hit Enemy1 Hole1 2", "state Enemy1", "text ScoreCounter", "hit Player Star1 1", "state Star1",
			"frames 300", "state Star1", "hit Player Hole2 2", "frames 40", "text LevelCmpScoresText", "state LevelCmpNextBtn", "state LevelCmpRestartBtn",
			"state LevelCmpExitBtn", "click LevelCmpRestartBtn", "frames 210", "state Enemy2(Clone)", "click PauseButton", "click PauseExitBtn", "frames 40",
			"text LevelCmpText"));
		// The first Enemy1 state after it is pocketed must sit near |x| = 4.5, with z near -2.5 or
		// 1.5, each within 0.5.
		Vector3 e = Pos(States(p, "Enemy1")[0]);
		Assert.True(Mathf.Abs(Mathf.Abs(e.x) - 4.5f) <= 0.5f && (Mathf.Abs(e.z + 2.5f) <= 0.5f || Mathf.Abs(e.z - 1.5f) <= 0.5f), "respawned at " + e);
		Assert.True(p.Has("[text] ScoreCounter: • 250"));
		// A picked star is lifted to y 100.5, then after 300 frames it stands back at 0.5.
		Assert.Equal(new[] { 100.5f, 0.5f }, States(p, "Star1").Select(s => Pos(s).y));
		Assert.True(p.Has("[social] score 1750 to LEADERBOARD_ID_ARENA_1"));
		Assert.StartsWith("[text] LevelCmpScoresText: Total score: <color=#ffd800ff>1750</color>", p.Lines.First(l => l.StartsWith("[text] LevelCmpScoresText")));
		// The next button stays at zero scale on the arena result, while restart and exit are full
		// size.
		Assert.Contains("scale=(0.00, 0.00, 0.00)", States(p, "LevelCmpNextBtn")[0]);
		Assert.True(States(p, "LevelCmpRestartBtn")[0].Contains("scale=(1.00, 1.00, 1.00)") && States(p, "LevelCmpExitBtn")[0].Contains("scale=(1.00, 1.00, 1.00)"));
		// 7 s into the second run, the copies that the arena adds are named as Unity names them.
		Assert.StartsWith("[state] Enemy2(Clone) active=True", States(p, "Enemy2(Clone)")[0]);
		// Ended from the pause menu, the second run shows its result and keeps the best score.
		Assert.Equal(new[] { "[sound] victorySound 0.7", "[social] score 0 to LEADERBOARD_ID_ARENA_1" }, p.After("frames 40").Take(2));
		// The arena's own number is shown in the result title.
		Assert.True(p.Has("[text] LevelCmpText: Arena <color=#ffd800ff>1</color>"));
		// The second run scored 0, yet the saved arena record still ends with the earlier best of
		// 1750.
		Assert.EndsWith(";1750", p.Pref("arena0"));
	}

	[Fact]
	public void TutorialWakesItsBallsStageByStage()
	{
		Play p = new Play().Run(Cmds(ToLevel, "click lsb1", "text LevelStartHelpWindowPanelDesc", "click OkBtn", "frames 400", "state EnemyBlue3",
			"move EnemyBlue1 -6 -0.6 -4", "hit EnemyBlue1 Hole1 2", "frames 1", "text LevelStartHelpWindowPanelDesc", "tap 900 200", "frames 30", "state Player",
			"click OkBtn", "move EnemyBlue2 6 -0.6 -4", "hit EnemyBlue2 Hole3 2", "frames 1", "text LevelStartHelpWindowPanelDesc", "state Player",
			"state EnemyDarkBlue", "click OkBtn", "frames 120", "state EnemyBlue3", "state EnemyDarkBlue"));
		// 38 is the length of the "[text] LevelStartHelpWindowPanelDesc: " prefix.
		List<string> help = p.Lines.Where(l => l.StartsWith("[text] LevelStartHelpWindowPanelDesc: ")).Select(l => l.Substring(38)).ToList();
		Assert.True(help[0].StartsWith("Tap on the arrow") && help[1].StartsWith("Collect stars") && help[2].StartsWith("Other balls also move"), string.Join("|", help));
		// Player positions before and after the tap, one for each "state Player" issued.
		Assert.Equal(new[] { new Vector3(-7.6f, 2.7f, -17.7f), new Vector3(0.4f, 2.7f, -15.1f) }, States(p, "Player").Select(Pos));
		// Asleep until step 3, then they shoot at the player on their own.
		List<string> blue3 = States(p, "EnemyBlue3"), dark = States(p, "EnemyDarkBlue");
		// The first states match the balls' resting places from before step 3.
		Assert.Equal(new Vector3(-2.6f, 2.7f, -14.4f), Pos(blue3[0]));
		Assert.Equal(new Vector3(-2.6f, 2.7f, -16.1f), Pos(dark[0]));
		// By the second check, at least one of the two has moved on its own.
		Assert.True(Pos(blue3[1]) != Pos(blue3[0]) || Pos(dark[1]) != Pos(dark[0]));
	}

	[Fact]
	public void TheTriggerSendsLift30UpToItsStop()
	{
		Play p = new Play(Lev30).Run(Cmds(ToLevel, "click lsb6", "frames 30", "state SpecialLift_30_1", "hit Player lift_trigger_30 1",
			"frames 150", "state SpecialLift_30_1", "frames 300", "state SpecialLift_30_1", "state lift_trigger_30"));
		Assert.True(p.Has("[scene] lev30"));
		// Stands at -0.5 before the trigger, climbs to 14.5 after 150 frames, and has stopped at
		// 28.5 after 300 more.
		Assert.Equal(new[] { -0.5f, 14.5f, 28.5f }, States(p, "SpecialLift_30_1").Select(s => Pos(s).y));
		// The trigger turns itself off once used.
		Assert.StartsWith("[state] lift_trigger_30 active=False", States(p, "lift_trigger_30")[0]);
	}

	[Fact]
	public void Lift40RisesSpinsAndFliesThePlayerUp()
	{
		Start(Lev40, Cmds(ToLevel, "click lsb4", "frames 30", "move Player 9 0.5 0", "hit Player lift_trigger_40 2", "frames 150"));
		Assert.Contains("[scene] lev40", lines);
		Transform lift = Obj("lift_lev_40").transform, player = Obj("Player").transform;
		// After 150 frames the lift has risen to between 4 and 4.1.
		Assert.InRange(lift.position.y, 4, 4.1f);
		Vector3 facing = lift.rotation * Vector3.forward;
		Run("frames 60");
		// A non-zero angle means the lift turned about the vertical during those 60 frames.
		Assert.NotEqual(0, Turn(facing, lift.rotation * Vector3.forward));
		// The player rides 1.7 above the lift, compared to 3 decimal places.
		Assert.Equal(lift.position.y + 1.7f, player.position.y, 3);
		Assert.InRange(Fov, 65, 90);
		// Paused, the lift stands still.
		Run("key P");
		float y = lift.position.y;
		Run("frames 30");
		// The height read before the 30 paused frames must be unchanged.
		Assert.Equal(y, lift.position.y);
		Run("key P", "frames 400");
		// Once the ride ends, the field of view is back at its resting 60.
		Assert.Equal(60f, Fov);
		Assert.Equal(new Vector3(6.5f, 206.8f, 29.4f), Obj("hole_top2").transform.position);
		// At the top, the lift is above 200 and squashed to under a tenth of its height.
		Assert.True(lift.position.y > 200 && lift.localScale.y < 0.1f);
	}

	[Fact]
	public void FallFromLevel42WidensTheViewAndBreaksTheIce()
	{
		Start(Lev40, Cmds(ToLevel, "click lsb6", "frames 30", "move Player 0 205 2", "frames 1"));
		// Placing the player high above the ice starts the wind sound on the next frame.
		Assert.Equal("[sound] windFallSound 0.5", lines.Last());
		// Gravity's part: the player falls at 30 a second.
		Obj("Player").GetComponent<Rigidbody>().velocity = new Vector3(0, -30, 0);
		Run("frames 1");
		// One frame of falling at 30 a second widens the view to between 85 and 90.
		Assert.InRange(Fov, 85, 90);
		Run("move Player 0 35 2", "frames 2");
		float end = Fov;
		Run("frames 2");
		// Near y 35 the view is narrowing again and no ice has cracked yet.
		Assert.True(Fov < end && lines.All(l => l != "[sound] ballToIceCrackSound 1"));
		Run("move Player 0 20 2", "frames 2");
		// Reaching y 20 cracks the ice, and the crack sound is printed 9 times in all.
		Assert.Equal(9, lines.Count(l => l == "[sound] ballToIceCrackSound 1"));
		Run("frames 95");
		// 95 frames later no ice object is still active.
		Assert.DoesNotContain(Host.Objects, o => o.name.StartsWith("PredictBreakableIce") && o.activeSelf);
		Assert.Equal(60f, Fov);
	}

	[Fact]
	public void AHardHitShattersTheIce()
	{
		Start(Lev40, Cmds(ToLevel, "click lsb6", "frames 30", "hit Player PredictBreakableIce 2", "hit Enemy2 PredictBreakableIce (1) 3"));
		// Each hit prints one crack sound, and the second sound comes after the second hit's
		// echoed command.
		Assert.Equal(new[] { "[sound] ballToIceCrackSound 1", "> hit Enemy2 PredictBreakableIce (1) 3", "[sound] ballToIceCrackSound 1" }, lines.TakeLast(3));
		Assert.Equal(2, LevelMain.iceBreakCount);
		// Only root-level objects count, so the pieces have been detached from the ice.
		GameObject[] pieces = Host.Objects.Where(o => o.name.StartsWith("ice_piece") && o.transform.parent == null).ToArray();
		Assert.Equal(8, pieces.Length);
		Assert.All(pieces, o => Assert.True(o.GetComponent<Rigidbody>().mass == 0.1f && o.GetComponent<AutoHide>() != null));
		Run("frames 85");
		// At 85 frames the broken ice and its pieces are all still shown.
		Assert.True(Obj("PredictBreakableIce").activeSelf && Obj("PredictBreakableIce (1)").activeSelf && pieces.All(o => o.activeSelf));
		Run("frames 10");
		// 10 frames later the ice and all its pieces are hidden.
		Assert.True(!Obj("PredictBreakableIce").activeSelf && !Obj("PredictBreakableIce (1)").activeSelf && pieces.All(o => !o.activeSelf));
	}

	[Fact]
	public void GenericObjectsMoveLightPassHideAndFace()
	{
		Start(new[] { "lvl0=1" }, Cmds(ToLevel, "click lsb2", "frames 30", "hit Player shield_wall 3", "hit Enemy1 shield_wall 3"));
		// Both balls pass through the shield wall, so the host reports no contact.
		Assert.True(lines.Contains("[host] no contact between Player and shield_wall") && lines.Contains("[host] no contact between Enemy1 and shield_wall"));
		Transform obstacle = Obj("obstacle").transform, board = Obj("billboard").transform, cam = Obj("MainCamera").transform;
		Light light = Obj("lamp_light").GetComponent<Light>();
		Renderer glass = Obj("lamp_glass").GetComponent<Renderer>();
		Vector3 at = obstacle.position;
		Vector3 facing = obstacle.rotation * Vector3.forward;
		Assert.True(light.intensity == 0 && Obj("hint_arrow").activeSelf);
		// A dot product above 0.99 means the billboard's forward points along the line from camera
		// to board.
		Assert.True(Vector3.Dot(board.rotation * Vector3.forward, (board.position - cam.position).normalized) > 0.99f);
		Run("move Player -5 0.5 -2", "frames 10");
		// Moving the player near the lamp turns it on and swaps the glass material.
		Assert.True(light.intensity == 1 && light.enabled && glass.sharedMaterial.name == "lamp_on");
		// The obstacle has also moved forward in z and turned.
		Assert.True(obstacle.position.z > at.z && Turn(facing, obstacle.rotation * Vector3.forward) != 0);
		Run("move Player 0 0.5 2", "hit Player ItemShield 1", "frames 10");
		Assert.True(light.intensity == 0 && !light.enabled && glass.sharedMaterial.name == "lamp_off");
		Transform[] effect = { Obj("PlayerShieldWay1(Clone)").transform, Obj("PlayerShieldWay2(Clone)").transform };
		Vector3[] was = effect.Select(t => t.rotation * Vector3.forward).ToArray();
		Run("frames 1");
		Assert.Equal(Obj("Player").transform.position, effect[0].position);
		// 500 degrees a second at 30 frames a second is 16.67 degrees per frame; the two effects
		// turn opposite ways.
		Assert.Equal(500f / 30, Turn(was[0], effect[0].rotation * Vector3.forward), 2);
		Assert.Equal(-500f / 30, Turn(was[1], effect[1].rotation * Vector3.forward), 2);
		Run("frames 110");
		Assert.False(Obj("hint_arrow").activeSelf);
		Assert.True(Obj("player_glow").activeSelf);
		Run("hit Player Hole1 2", "frames 1");
		// Pocketing the player hides its glow.
		Assert.False(Obj("player_glow").activeSelf);
		// An obstacle set to a negative distance goes the other way, one step a frame, within it.
		GameObject back = null;
		Host.Build(() =>
		{
			back = new GameObject("obstacle_back");
			back.AddComponent<Rigidbody>().isKinematic = true;
			Obstacle o = back.AddComponent<Obstacle>();
			o.moveSpeed = 1;
			o.zMoveDistance = -2;
		});
		// A new GameObject starts at the origin, so z = 0 is the first sample.
		List<float> z = new List<float> { 0 };
		for (int i = 0; i < 150; i++)
		{
			Run("frames 1");
			z.Add(back.transform.position.z);
		}
		// Each frame moves at most moveSpeed / 30 = 1/30, plus a small tolerance.
		Assert.All(z.Skip(1).Select((v, i) => Mathf.Abs(v - z[i])), d => Assert.InRange(d, 0, 1f / 30 + 1e-4f));
		// z stays within [-2, 0], comes within 0.1 of -2, and has turned back by the last sample.
		Assert.True(z.Min() >= -2 && z.Max() <= 0 && z.Min() < -1.9f && z.Last() > z.Min(), string.Join(" ", z));
	}

	// LevelMain adds one of the starting enemies at a respawn point every 3 seconds, 30 at most.
	[Fact]
	public void ArenaAddsAnEnemyEveryThreeSecondsUpToThirty()
	{
		// Counts only objects tagged Enemy, so other balls are not included.
		Func<int> count = () => GameObject.FindGameObjectsWithTag("Enemy").Length;
		Start(Arena, ToArena);
		Assert.Equal(4, count());
		Run("frames 70");
		Assert.Equal(5, count());
		Run("frames 2700");
		// 2700 frames is 90 seconds; the count stops at 4 starting enemies plus 30 added.
		Assert.Equal(34, count());
		Run("frames 300");
		// 300 more frames add none once the limit is reached.
		Assert.Equal(34, count());
	}

	// A picked item comes back after its countdown only once the player is 3 or more away
	// across the table; closer, it tries again half a countdown later.
	[Fact]
	public void ArenaItemComesBackOnlyWithThePlayerThreeAway()
	{
		Play p = new Play(Arena).Run(Cmds(ToArena, "hit Player Star1 1", "move Player -4 0.5 2.9", "frames 310", "state Star1",
			"move Player -4 9 3", "frames 120", "state Star1", "frames 30", "state Star1"));
		// The star is still up at the first two checks and is back at 0.5 only after 30 more
		// frames.
		Assert.Equal(new[] { 100.5f, 100.5f, 0.5f }, States(p, "Star1").Select(s => Pos(s).y));
	}

	// Only a hit faster than 1 along the contact normal breaks the ice.
	[Fact]
	public void IceBreaksOnlyAboveOneAlongTheNormal()
	{
		Play p = new Play(Lev40).Run(Cmds(ToLevel, "click lsb6", "frames 30", "hit Enemy1 PredictBreakableIce 1", "hit Enemy1 PredictBreakableIce 1.01",
			"hit Enemy1 PredictBreakableIce 2"));
		// A hit of speed 1 prints nothing before the next echoed command, which starts with ">".
		Assert.Empty(p.After("hit Enemy1 PredictBreakableIce 1").TakeWhile(l => !l.StartsWith(">")));
		Assert.Contains("[sound] ballToIceCrackSound 1", p.After("hit Enemy1 PredictBreakableIce 1.01"));
		// After the 1.01 hit, the next hit reports no contact with the ice.
		Assert.Equal("[host] no contact between Enemy1 and PredictBreakableIce", p.After("hit Enemy1 PredictBreakableIce 2")[0]);
	}

	// The obstacle goes back and forth between its start and start + distance, never beyond.
	[Fact]
	public void ObstacleStaysWithinItsDistances()
	{
		// 45 samples, 7 frames apart, cover 315 frames of the obstacle's motion.
		Play p = new Play("lvl0=1").Run(Cmds(Cmds(ToLevel, "click lsb2"), Repeat(45, "frames 7", "state obstacle")));
		List<float> z = States(p, "obstacle").Select(s => Pos(s).z).ToList();
		Assert.All(z, v => Assert.InRange(v, -2, 2));
		// z reaches near both ends, -2 and 2, and is moving back from the low end at the last
		// sample.
		Assert.True(z.Max() > 1.9f && z.Min() < -1.9f && z.Last() > z.Min(), string.Join(" ", z));
	}
}
