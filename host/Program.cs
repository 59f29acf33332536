// The start: sets the game up, loads scene 0 and runs the commands read from standard input
// until their end or Application.Quit.
using System;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        GameSetup.Install(AppContext.BaseDirectory);
        Engine.LoadSceneNow(0);
        string line;
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
            Commands.Run(line);
    }
}
