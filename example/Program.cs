// Starts the game on the stand-in engine and reads the host's commands from standard input.
using System;

public static class Program
{
	public static void Main(string[] args)
	{
		Host.Start(args);
		string line;
		while ((line = Console.ReadLine()) != null && Host.Command(line)) { }
	}
}
