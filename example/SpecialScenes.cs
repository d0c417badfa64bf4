// The special objects of levels 1 (tutorial), 30 and 40 (lifts) and 42 (the fall onto breakable
// ice), added to the generic table; and on the tables of the other levels the generic objects:
// a moving obstacle, a lamp that lights near the player, a shield wall the balls pass, a hint that
// hides, a marker that goes with the player and a billboard. Their colliders are on layer 2, so
// that they neither catch taps nor block the enemies' sight.
using UnityEngine;

public static class SpecialScenes
{
	public static void Add(int level)
	{
		if (level == 1) Tutorial();
		else Generic();
		if (level == 30) Lift30();
		if (level == 40) Lift40();
		if (level == 42) Fall42();
	}

	static GameObject Box(string name, Transform parent, Vector3 position, Vector3 size, string tag = "Untagged")
	{
		GameObject go = Kit.Box(name, parent, position, size, tag);
		go.layer = 2;
		return go;
	}

	static Obstacle Mover(GameObject go, float rotatingPower, float speed, Vector3 distance)
	{
		go.AddComponent<Rigidbody>().isKinematic = true;
		Obstacle o = go.AddComponent<Obstacle>();
		o.rotatingPower = rotatingPower;
		o.moveSpeed = speed;
		o.xMoveDistance = distance.x;
		o.yMoveDistance = distance.y;
		o.zMoveDistance = distance.z;
		return o;
	}

	// The tutorial's balls are the table's four enemies: three blue ones and the dark blue one.
	// The first stays on the main table; the second waits by the player's spot of step 2 on the
	// tutorial table, the last two by its spot of step 3.
	static void Tutorial()
	{
		string[] names = { "EnemyBlue1", "EnemyBlue2", "EnemyDarkBlue", "EnemyBlue3" };
		Vector3[] places = { Vector3.zero, new Vector3(-5.6f, 2.7f, -17.2f), new Vector3(-2.6f, 2.7f, -16.1f), new Vector3(-2.6f, 2.7f, -14.4f) };
		for (int i = 0; i < names.Length; i++)
		{
			Enemy e = GameObject.Find("Enemy" + (i + 1)).GetComponent<Enemy>();
			e.name = names[i];
			e.ability = i == 2 ? 3 : 0;
			if (i > 0) e.transform.position = places[i];
		}
		foreach (string n in new[] { "arrow1a", "plane2", "plane3" }) Kit.Obj(n).AddComponent<Renderer>();
		// The part of the table where the tutorial puts the player, its top at y 2.2.
		Kit.Box("tutorial_table", null, new Vector3(-3.6f, 1.7f, -16.4f), new Vector3(12, 1, 5), "Ground");
		Kit.Obj("Tutorial").AddComponent<TutorialLevel>();
	}

	static void Generic()
	{
		Mover(Box("obstacle", null, new Vector3(8, 0.5f, -2), Vector3.one), 90, 1, new Vector3(0, 0, 4));

		// DistantAutoLight lights its Light and gives the lamp's third part the lit material.
		GameObject lamp = Kit.Obj("lamp", null, new Vector3(-9, 0, -6));
		DistantAutoLight light = Kit.Obj("lamp_light", lamp.transform, new Vector3(0, 3, 0)).AddComponent<DistantAutoLight>();
		light.gameObject.AddComponent<Light>();
		light.turnedOnMaterial = Kit.Mat("lamp_on");
		light.turnedOffMaterial = Kit.Mat("lamp_off");
		Kit.Obj("lamp_pole", lamp.transform).AddComponent<Renderer>();
		Kit.Obj("lamp_glass", lamp.transform, new Vector3(0, 3, 0)).AddComponent<Renderer>().sharedMaterial = light.turnedOffMaterial;

		Box("shield_wall", null, new Vector3(-8, 0.5f, 0), new Vector3(0.2f, 1, 4), "Shield").AddComponent<Shield>().transparentMaterial = Kit.Mat("transparent");
		GameObject hint = Kit.Obj("hint_arrow", null, new Vector3(0, 1.5f, 2));
		hint.AddComponent<Renderer>();
		hint.AddComponent<AutoHide>().hideCounterLimit = 5;
		Kit.Obj("player_glow", null, new Vector3(0, 0.5f, 2)).AddComponent<AutoDeactivateWithPlayer>();
		GameObject board = Kit.Obj("billboard", null, new Vector3(0, 2, -6));
		board.AddComponent<Renderer>();
		board.AddComponent<Billboard>();
	}

	// The player touching the trigger starts the lift up; it stops at 28.5.
	static void Lift30()
	{
		GameObject lift = Box("SpecialLift_30_1", null, new Vector3(9, -0.5f, 0), new Vector3(3, 1, 3));
		Mover(lift, 0, 0, new Vector3(0, 30, 0));
		lift.AddComponent<LevSpec_30_LiftTrigger_1_Stop>();
		Box("lift_trigger_30", null, new Vector3(5, 0, 0), new Vector3(1, 0.1f, 1)).AddComponent<LevSpec30_LiftTrigger1_Start>();
	}

	// A hard hit on the trigger on top of the lift starts it; at the top it moves hole_top2 there.
	static void Lift40()
	{
		GameObject lift = Box("lift_lev_40", null, new Vector3(9, -0.5f, 0), new Vector3(3, 1, 3));
		lift.AddComponent<LevSpec_40_lift>();
		Box("lift_trigger_40", lift.transform, new Vector3(0, 0.55f, 0), new Vector3(3, 0.1f, 3)).AddComponent<LevSpec_40_Lift_trigger>();
		LevelScene.AddHole("hole_top2", new Vector3(6.5f, -100, 29.4f));
	}

	// The player starts high above the table and falls through nine blocks of breakable ice.
	static void Fall42()
	{
		GameObject.Find("Player").transform.position = new Vector3(0, 215, 2);
		Kit.Obj("FallStart").AddComponent<LevSpec_42_startfall>();
		for (int i = 0; i < 9; i++)
		{
			GameObject ice = Box("PredictBreakableIce" + (i == 0 ? "" : " (" + i + ")"), null, new Vector3(i % 3 * 4 - 4, 20, i / 3 * 3 - 3), new Vector3(4, 0.5f, 3));
			ice.AddComponent<PredictBreakIce>().transparentMaterial = Kit.Mat("ice_transparent");
			// The first child holds the pieces: each has a mesh, and gets a collider at Start.
			GameObject pieces = Kit.Obj("ice_break", ice.transform);
			for (int p = 0; p < 4; p++)
			{
				GameObject piece = Kit.Obj("ice_piece" + (p + 1), pieces.transform, new Vector3(p % 2 - 0.5f, 0, p / 2 - 0.5f));
				piece.layer = 2;
				piece.AddComponent<MeshFilter>();
				piece.AddComponent<Renderer>();
			}
		}
	}
}
