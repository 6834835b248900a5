using System;

/// <summary>
/// The start: builds the scene on the saved game, then runs the commands typed on standard input,
/// one a line, until quit or the end of input.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Scene.Build();
        string line = Console.ReadLine();
        while (line != null && Host.Execute(line))
        {
            line = Console.ReadLine();
        }
    }
}
