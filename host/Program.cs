// The start: a console host doing the engine's part. It loads the boot scene with START, runs frames
// and reads one action a line from standard input: tap NAME, drag NAME TARGET, key escape,
// wait SECONDS, show.
using System;
using System.IO;

public static class Program
{
	public static int Main(string[] args)
	{
		string data = args.Length > 0 ? args[0] : Path.Combine(Directory.GetCurrentDirectory(), "save");
		GameHost.Setup(data);
		GameHost.Start();
		string line;
		while (!GameHost.QuitRequested && (line = Console.ReadLine()) != null)
		{
			if (!GameHost.Execute(line))
			{
				Console.WriteLine("? " + line + "  (tap NAME | drag NAME TARGET | key escape | wait SECONDS | show)");
			}
		}
		Console.WriteLine(GameHost.QuitRequested ? "quit" : "end of input");
		return 0;
	}
}
