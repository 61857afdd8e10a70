// The console host: builds the scene, then runs one player command a line, with frames between them.
using System;

public static class Program
{
	public static void Main()
	{
		Scene.Build();
		Console.WriteLine(Commands.Help);
		Console.WriteLine(Commands.Run("show"));
		string line;
		while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
		{
			string output = Commands.Run(line);
			if (output.Length > 0)
				Console.WriteLine(output);
		}
	}
}
