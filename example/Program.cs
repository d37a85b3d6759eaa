using System;

// Starts the game through the loading screen, then reads one command a line until input ends or the game quits.
public static class Program
{
    public static void Main()
    {
        var game = new Host(Console.Out);
        game.Start();
        string line;
        while (!game.Quit && (line = Console.ReadLine()) != null)
            game.Command(line);
    }
}
