// The prefabs the scripts load with Resources.Load, registered as Unity would find them: the
// score pick info (a UI text), the enemies' warning shield, the drop effect and the player's
// bonus effects (the two shield effects spin one each way).
using UnityEngine;

public static class Prefabs
{
	public static void Register()
	{
		GameObject info = Kit.Label("ScorePickInfo", null).gameObject;
		info.AddComponent<ScorePickInfo>();
		Host.AddPrefab(info.name, info);
		foreach (string name in new[] { "shield", "PlayerMass", "PlayerShieldWay1", "PlayerShieldWay2", "PowerEffect" })
		{
			GameObject go = Kit.Obj(name);
			go.AddComponent<Renderer>();
			if (name.StartsWith("PlayerShieldWay")) go.AddComponent<PlayerShield>().dir = name.EndsWith("1") ? 1 : -1;
			Host.AddPrefab(name, go);
		}
		GameObject drop = Kit.Obj("EnemyDropEffect");
		drop.AddComponent<ParticleSystem>();
		Host.AddPrefab(drop.name, drop);
	}
}
