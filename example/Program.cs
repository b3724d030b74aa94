// The game's start: loads the main menu, then reads the player's commands from standard input,
// one a line, until quit, the end of input or Application.Quit.
using System;

public static class Program
{
    public static void Main()
    {
        Host.Start();
        Console.WriteLine("taxi game: click <Component>.<Method> [number], key <KeyCode>, enter <object>, wait <seconds>, show, quit");
        string line;
        while (!Host.quit && (line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            if (Console.IsInputRedirected)
            {
                Console.WriteLine("> " + line);
            }
            Host.Execute(line);
        }
    }
}
