// The example's start: dotnet run --project example -- [--prefs FILE] [COMMAND ...]
using System.Linq;

public static class Program
{
	public static void Main(string[] args)
	{
		string prefs = null;
		if (args.Length > 1 && args[0] == "--prefs")
		{
			prefs = args[1];
			args = args.Skip(2).ToArray();
		}
		Session.Start(prefs);
		Session.Run(args);
	}
}
