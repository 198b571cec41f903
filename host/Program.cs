// The start: builds the MainMenu scene and runs it; typed lines from stdin, or from the file
// given as the first argument, drive it. PlayerPrefs live in the data folder (DUCK_DATA, else
// ./data), so a second start is a second launch.
using System;
using System.IO;

public static class Program
{
    public static int Main(string[] args)
    {
        string data = Environment.GetEnvironmentVariable("DUCK_DATA") ?? Path.Combine(Directory.GetCurrentDirectory(), "data");
        Game.Start(data);
        TextReader input = args.Length > 0 ? new StreamReader(args[0]) : Console.In;
        string line;
        while ((line = input.ReadLine()) != null)
            if (!Game.Run(line)) break;
        return 0;
    }
}
