using System.IO;
using Xunit;
using UnityEngine;
using UnityEngine.SceneManagement;
using App.Resources;

// The engine's state is static, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Loads a scene through SceneManager and the example's scene building, with the engine's input,
/// random seed and save folder reset for each test, then runs its first frame.
/// </summary>
static class Play
{
    public static readonly string britain = StringTable.CachedText15();

    public static void Load(string scene)
    {
        Input.SetMouseButton(0, false);
        Input.SetMouseButton(1, false);
        Random.InitState(7);
        GameManager.loadedGameData = null;
        Application.dataFolder = Directory.CreateTempSubdirectory().FullName;
        Scenes.Install();
        SceneManager.LoadScene(scene);
        EngineLoop.Step();
    }

    public static T Find<T>() where T : Object => Object.FindObjectOfType<T>();

    public static Vector3Int Cell(int x, int y) => new Vector3Int(x, y, 0);
}
