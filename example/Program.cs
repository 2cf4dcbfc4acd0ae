using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using App.Resources;

/// <summary>
/// Starts the game as Unity would, on the menu scene, then plays the commands typed on standard
/// input, one a line, until the input ends or the game quits.
/// </summary>
public static class Program
{
    public static void Main()
    {
        bool quit = false;
        Application.quitting += () => quit = true;
        Scenes.Install();
        SceneManager.LoadScene(StringTable.CachedText775());
        EngineLoop.Step();
        string line;
        while (!quit && (line = Console.ReadLine()) != null)
        {
            if (line.Trim().Length > 0)
            {
                Console.Write(Host.Run(line));
            }
        }
    }
}
