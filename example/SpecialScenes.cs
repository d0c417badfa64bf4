// The special objects of levels 1, 30, 40 and 42, added to the generic table.
public static class SpecialScenes
{
	public static void Add(int level)
	{
	}
}
