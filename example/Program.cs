using UnityEngine;
using UnityEngine.SceneManagement;
using App.Resources;

/// <summary>
/// Starts the game as Unity would: the menu scene, then its first frame.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Scenes.Install();
        SceneManager.LoadScene(StringTable.CachedText775());
        EngineLoop.Step();
    }
}
