// The start: plays the game from a level (or build index 0) with the commands read from standard input.
using System;

public static class Program
{
	public static int Main(string[] args)
	{
		Host.Start(args.Length > 0 ? args[0] : null);
		string line;
		while ((line = Console.ReadLine()) != null) Host.Run(line);
		return 0;
	}
}
