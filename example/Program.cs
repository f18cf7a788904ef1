// The start: builds the main scene (or, with "test", the model-viewer scene) in the engine's
// place and plays it from commands on standard input.
using System;

public static class Program
{
	public static void Main(string[] args)
	{
		if (args.Length > 0 && args[0] == "test") Scene.BuildViewer();
		else Scene.BuildMain();
		Commands.Loop(Console.In, Console.Out);
	}
}
