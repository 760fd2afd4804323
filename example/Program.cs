// Entry point of the console start: builds the game, then runs typed commands from the input.
using System;
using System.IO;

public static class Program
{
    public static void Main()
    {
        Host.Start(Path.Combine(AppContext.BaseDirectory, "prefs.txt"));
        string line;
        while ((line = Console.ReadLine()) != null && Host.Run(line))
        {
        }
    }
}
