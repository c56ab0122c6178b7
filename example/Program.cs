using System;

/// <summary>
/// Plays the engine's part: loads MainMenu, then takes one command a line and prints the screen.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Console.WriteLine(Host.Start());
        string line;
        while (!Host.Quit && (line = Console.ReadLine()) != null)
        {
            if (line.Trim().Length == 0)
                continue;
            Console.WriteLine("> " + line.Trim());
            Console.WriteLine(Host.Run(line));
        }
    }
}
