using System;

/// <summary>
/// dotnet run --project example -- LEVEL [SERVER]: plays LEVEL on the stand-in engine as the game's
/// tablet, with the user's actions from standard input. SERVER, or else the environment variable
/// RESEARCH_SERVER, is the study's server; by default http://127.0.0.1:8080.
/// </summary>
public static class Program
{
	public static void Main(string[] args)
	{
		string server = args.Length > 1 ? args[1] : Environment.GetEnvironmentVariable("RESEARCH_SERVER") ?? "http://127.0.0.1:8080";
		Levels.SetUpTablet();
		Levels.Register(server.TrimEnd('/'));
		Host.Start(args.Length > 0 ? args[0] : "Menu");
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			Host.Do(line);
		}
	}
}
