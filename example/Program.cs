using System;

/// <summary>The program a user starts: the game, driven by the commands on standard input.</summary>
public static class Program
{
	public static void Main()
	{
		Host.Run(Console.In);
	}
}
