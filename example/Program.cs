// Starts the game to its menu, prints it, then runs one command a line from standard input.
using System;

public static class Program
{
    public static void Main()
    {
        Host.Start();
        Console.Write(Host.Show());
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            if (!Host.Run(line.Trim()))
            {
                return;
            }
        }
        Host.Run("quit");
    }
}
