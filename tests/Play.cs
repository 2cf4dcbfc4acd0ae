using System.IO;
using System.Linq;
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

    // Plays typed commands through the example's host, one frame each; returns what they print.
    public static string Do(params string[] commands) => string.Concat(commands.Select(Host.Run));

    // A map where nation "Rome" has painted 21 tiles around (3, 2) with the size-5 brush, using up
    // its power: the turn has ended in pick mode.
    public static TilemapManager Founded()
    {
        Load(britain);
        Do("type drawCard.inputName Rome", "call drawCard.NewNation", "key Alpha2", "mouse 3 2", "down 0", "up 0");
        return Find<TilemapManager>();
    }

    // Right-clicks the nation at (x, y), then draws the named card: the deck's weights leave only it.
    public static void SelectAndDraw(int x, int y, string cardName)
    {
        Do("mouse " + x + " " + y, "down 1", "up 1");
        foreach (Card card in Find<drawCard>().allCards)
        {
            card.weight = card.cardName == cardName ? 1f : 0f;
        }
        Do("key Space");
    }

    // Founded, then a second nation, "Carthage", paints 8 tiles around (7, 4), one of them Rome's.
    public static TilemapManager TwoNations()
    {
        TilemapManager tileMan = Founded();
        SelectAndDraw(3, 2, "take_color");
        Do("type drawCard.inputName Carthage", "call drawCard.NewNation", "mouse 7 4", "down 0", "up 0");
        return tileMan;
    }

    public static Vector3Int Cell(int x, int y) => new Vector3Int(x, y, 0);
}
