// The arena scenes "lev_arena_1"..."lev_arena_6".
public static class ArenaScene
{
	public static bool Build(int arena)
	{
		return false;
	}
}
