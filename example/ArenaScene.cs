// The arena scenes "lev_arena_1"..."lev_arena_6": the generic table, where LevelMain adds enemies
// at the respawn points and every item picked up comes back to its place.
using System.Linq;
using UnityEngine;

public static class ArenaScene
{
	public static bool Build(int arena)
	{
		if (arena < 1 || arena > 6) return false;
		LevelScene.Table(arena);
		// Enemy.getRespawnPosition takes one of these (tag ArenaRespawnPoint) and hides its renderer.
		for (int i = 0; i < 4; i++) Kit.Obj("RespawnPoint" + (i + 1), null, new Vector3(i % 2 * 9 - 4.5f, 0.5f, i / 2 * 4 - 2.5f), "ArenaRespawnPoint").AddComponent<Renderer>();
		// LevelMain adds an enemy every 3 seconds, up to 30.
		GameObject.Find("_MAIN").GetComponent<LevelMain>().arenaInstantiateCounterMaxValue = 3;
		// Seconds an item stays away once picked up (ItemObject.backCounterMax).
		foreach (ItemObject io in Host.Objects.Select(o => o.GetComponent<ItemObject>()).Where(io => io != null)) io.backCounterMax = 10;
		return true;
	}
}
