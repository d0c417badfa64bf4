// The host's scenes by name: what Unity would load from the project's scene files.
public static class Scenes
{
	public static bool Build(string name)
	{
		int n;
		if (name == "Menu") MenuScene.Build();
		else if (name.StartsWith("lev_arena_")) return int.TryParse(name.Substring(10), out n) && ArenaScene.Build(n);
		else if (name.StartsWith("lev") && int.TryParse(name.Substring(3), out n) && n >= 1 && n <= 48) LevelScene.Build(n);
		else return false;
		return true;
	}
}
