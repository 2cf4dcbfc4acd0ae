/*
 * Plays each job of the game end to end: Play.Load resets input, the random seed and the save
 * folder, then opens a scene, and Play.Do feeds host commands that each run one frame and return
 * what they print. Tests then read state from components found in the live scene. Most numbers
 * trace back to Play.Founded, where Rome owns 21 tiles around (3, 2) and the turn has ended in
 * pick mode. Play.SelectAndDraw zeroes every other card's weight, so the named card is the one
 * drawn.
 */
using System;
using System.IO;
using Xunit;
using UnityEngine;
using UnityEngine.SceneManagement;
using App.Resources;

/// <summary>
/// One test a job of the game, played through the scenes and the host that example/ builds.
/// </summary>
public class JobTests
{
    /// <summary>
    /// The menu scene name comes from the string table. It is used both to load the menu and to
    /// check that MainMenu returns there.
    /// </summary>
    static readonly string menu = StringTable.CachedText775();

    [Fact]
    public void MainMenuSwitchesPanelsExitsAndQuitsOnPhones()
    {
        // Application.quitting is counted instead of letting Exit end the run. The handler is
        // static engine state, so it must be removed again before the test ends.
        int quits = 0;
        Action quit = () => quits++;
        Application.quitting += quit;
        Play.Load(menu);
        menuButtons buttons = Play.Find<menuButtons>();
        Play.Do("call menuButtons.newGame");
        Assert.True(buttons.newGamePanel.activeSelf);
        Assert.False(buttons.mainMenuPanel.activeSelf);
        Play.Do("call menuButtons.Back", "call menuButtons.loadGames");
        Assert.True(buttons.loadGamePanel.activeSelf);
        Assert.False(buttons.newGamePanel.activeSelf);
        Assert.Equal(0, quits);
        Play.Do("call menuButtons.Exit");
        Assert.Equal(1, quits);

        // The menu is expected to quit on its own when loaded on Android, which raises the count
        // from 1 to 2. The platform is restored before anything else loads.
        Application.platform = RuntimePlatform.Android;
        Play.Load(menu);
        Application.platform = RuntimePlatform.LinuxPlayer;
        Application.quitting -= quit;
        Assert.Equal(2, quits);
    }

    [Fact]
    public void EachMapButtonLoadsItsMapWithItsLeaderPool()
    {
        // The two arrays are parallel with Scenes.maps: entry i of each belongs to the same map.
        // The leader strings are compared literally with drawCard.leaderName[0].
        string[] buttons = { "loadMedi", "loadBrit", "loadCar", "loadAsia", "loadMidE", "loadCE" };
        string[] firstLeaders = { "CachedText440", "CachedText16", "CachedText682", "CachedText216", "CachedText77", "CachedText34" };
        for (int i = 0; i < buttons.Length; i++)
        {
            // Each button leaves the menu for a map scene, so the menu is reloaded before the next
            // button.
            Play.Load(menu);
            Play.Do("call menuButtons." + buttons[i]);
            Assert.Equal(Scenes.maps[i], SceneManager.GetActiveScene().name);
            Assert.Equal(firstLeaders[i], Play.Find<drawCard>().leaderName[0]);
        }
    }

    [Fact]
    public void ReturnFoundsTheNamedNationInItsColour()
    {
        Play.Load(Play.britain);
        Play.Do("type drawCard.inputName Rome", "call colorPicker.SetRed 1", "call escButtons.stopMove", "call escButtons.startCreate", "key Return");

        TilemapManager tileMan = Play.Find<TilemapManager>();
        mouseBrush brush = Play.Find<mouseBrush>();
        // Index 0 of the per-nation lists is the unowned entry, so the first nation lands at index
        // 1 and leaderTraits has 2 entries.
        Assert.Equal("Rome", tileMan.kingdomNames[1]);
        Assert.Equal("Rome", tileMan.originNames[1]);
        Assert.Equal(new Color(1f, 0f, 0f), tileMan.kingdomColors[1]);
        Assert.Equal(2, tileMan.leaderTraits.Count);
        Assert.Equal(1, brush.selectedNation);
        Assert.Equal(10f, brush.colorPower);
        Assert.False(Play.Find<drawCard>().NewNationInput.activeSelf);
        Assert.False(Play.Find<escButtons>().isTyping);
    }

    [Fact]
    public void PaintingCostsByOriginTraitTerrainAndProtectionUntilPowerEndsTheTurn()
    {
        Play.Load(Play.britain);
        Play.Do("type drawCard.inputName Rome", "call drawCard.NewNation");
        TilemapManager tileMan = Play.Find<TilemapManager>();
        mouseBrush brush = Play.Find<mouseBrush>();
        // These trait values are fixed so that the costs traced in the comments below hold.
        tileMan.leaderTraits[1] = StringTable.CachedText768();
        tileMan.terrainTraits[1] = StringTable.CachedText771();

        // Unowned land of origin 0: 2 for another origin, 2 for the trait, 3 on terrain 0.
        Play.Do("mouse 0 0", "down 0");
        Assert.Equal(1, tileMan.tileDataDict[Play.Cell(0, 0)].kingdomIndex);
        // Worked cost: 10 starting power minus 2 + 2 + 3 = 7 leaves 3.
        Assert.Equal(3f, brush.colorPower);

        // Another nation's protected tile: 2 for the origin, 3 for the trait, 8, and 1 on terrain 2.
        TileData enemy = tileMan.tileDataDict[Play.Cell(7, 1)];
        // Marking the tile as owned by nation 5 and protected adds the foreign-origin, trait and
        // protection costs. Power is raised to 20 so the stroke can afford them.
        enemy.kingdomIndex = 5;
        enemy.isProtected = true;
        brush.colorPower = 20f;
        // The button is still held from the previous step, so moving onto (7, 1) paints it before
        // the release. Worked: 20 − (2 + 3 + 8 + 1) = 6.
        Play.Do("mouse 7 1", "up 0");
        Assert.Equal(6f, brush.colorPower);

        // Power runs out: the size-10 brush takes every tile in its circle, then the turn ends.
        Play.Do("key Alpha3", "mouse 3 2", "down 0", "up 0");
        Assert.Equal(10f, brush.brushSize);
        // Only a lower bound is checked, since the circle's exact tile count is not pinned here.
        Assert.True(tileMan.CountTiles(1) > 30);
        Assert.True(Play.Find<drawCard>().nextTurn);
        // When the turn ends, the brush drops its nation and power goes to 0. Founded relies on
        // this.
        Assert.Equal(0, brush.selectedNation);
        Assert.Equal(0f, brush.colorPower);
    }

    [Fact]
    public void LeftClickWhilePickingInspectsAndUnownedLandCloses()
    {
        Play.Founded();
        mouseBrush brush = Play.Find<mouseBrush>();
        // Founded leaves the brush in pick mode, so a left click on Rome's tile opens the
        // inspector instead of painting. The expected lines are matched literally against the
        // host's show output.
        string shown = Play.Do("mouse 3 2", "down 0", "up 0", "show");
        Assert.True(brush.inspectorObject.activeSelf);
        Assert.Contains("InspectorName: Rome", shown);
        Assert.Contains("TileCount: CachedText78721", shown);
        Assert.Contains("InspectorOrigin: CachedText788Rome", shown);

        // (7, 0) is unowned land, and clicking it closes the inspector.
        Play.Do("mouse 7 0", "down 0", "up 0");
        Assert.False(brush.inspectorObject.activeSelf);
    }

    [Fact]
    public void SpaceDrawsForASelectedNationAndEachCardHasItsEffect()
    {
        Play.Founded();
        // No nation is selected after Founded, so Space draws nothing and turnCount stays 0.
        Play.Do("key Space");
        Assert.Equal(0, Play.Find<drawCard>().turnCount);

        // Power after the draw: the card's share of maxPower 10, plus 21 tiles / 5.
        string[] cards = { "brush_think", "brush_harden", "brush_protect", "pick_ally" };
        // power[i] is the colorPower expected after drawing cards[i].
        float[] power = { 14f, 9f, 6.5f, 10f };
        for (int i = 0; i < cards.Length; i++)
        {
            // The map is refounded each time so every card starts from the same 21 tiles and an
            // ended turn.
            Play.Founded();
            Play.SelectAndDraw(3, 2, cards[i]);
            Assert.Equal(1, Play.Find<drawCard>().turnCount);
            Assert.Equal(power[i], Play.Find<mouseBrush>().colorPower);
        }

        foreach (string founding in new[] { "take_color", "convert", "rebel" })
        {
            Play.Founded();
            Play.SelectAndDraw(3, 2, founding);
            Assert.True(Play.Find<drawCard>().NewNationInput.activeSelf);
            // All three founding cards open the new-nation input. Only convert and rebel split
            // tiles off the source nation, while take_color founds a fresh one.
            Assert.Equal(founding != "take_color", Play.Find<drawCard>().isSplitting);
        }

        TilemapManager tileMan = Play.Founded();
        string leader = tileMan.leaderNames[1];
        // on_deck deselects the nation and replaces its leader's name.
        Play.SelectAndDraw(3, 2, "on_deck");
        Assert.Equal(0, Play.Find<mouseBrush>().selectedNation);
        Assert.NotEqual(leader, tileMan.leaderNames[1]);

        Play.Founded();
        Play.SelectAndDraw(3, 2, "next_turn");
        // Without a city, next_turn does not advance. ACityLetsNextTurnAdvance shows the same card
        // succeeding once a city exists.
        Assert.False(Play.Find<drawCard>().nextTurn);
        Assert.StartsWith("Make sure", Play.Find<drawCard>().cardText.text);
    }

    [Fact]
    public void ConvertAndRebelFoundANationFromAnothersTiles()
    {
        // Convert gives half the source's 21 tiles as power, rebel a quarter; each tile costs 1.
        string[] cards = { "convert", "rebel" };
        // 21 tiles halved and quartered give 10.5 and 5.25, and the expected power is 10 and 5.
        float[] power = { 10f, 5f };
        for (int i = 0; i < cards.Length; i++)
        {
            TilemapManager tileMan = Play.Founded();
            Play.SelectAndDraw(3, 2, cards[i]);
            Play.Do("type drawCard.inputName Rebels", "call drawCard.NewNation", "key Alpha1");
            Assert.Equal(power[i], Play.Find<mouseBrush>().colorPower);
            // The drag starts on Rome's tile and ends on unowned land. Only the source nation's
            // tile changes hands, at a cost of 1.
            Play.Do("mouse 3 2", "down 0", "mouse 7 0", "up 0");
            Assert.Equal(2, tileMan.tileDataDict[Play.Cell(3, 2)].kingdomIndex);
            Assert.Equal(0, tileMan.tileDataDict[Play.Cell(7, 0)].kingdomIndex);
            Assert.Equal(power[i] - 1f, Play.Find<mouseBrush>().colorPower);
            // The split nation adds no origin: originNames still holds only the unowned entry and
            // Rome's.
            Assert.Equal(2, tileMan.originNames.Count);
        }
    }

    [Fact]
    public void PickAllyThenTheUniteButtonJoinsTheNations()
    {
        TilemapManager tileMan = Play.TwoNations();
        Assert.Equal(8, tileMan.CountTiles(2));
        Play.SelectAndDraw(7, 4, "pick_ally");
        Assert.True(Play.Find<mouseBrush>().uniteButton.activeSelf);

        Play.Do("mouse 3 2", "down 0", "up 0", "call mouseBrush.uniteNations");
        Assert.Equal(0, tileMan.CountTiles(2));
        // Worked: Carthage took one of Rome's 21 tiles, leaving 20, and uniting adds Carthage's 8
        // to give 28.
        Assert.Equal(28, tileMan.CountTiles(1));
        Assert.False(Play.Find<mouseBrush>().uniteButton.activeSelf);
        Assert.False(Play.Find<drawCard>().isUniting);
    }

    [Fact]
    public void InspectorEditsNameLeaderAndColour()
    {
        TilemapManager tileMan = Play.Founded();
        // editNationNameButton fills the input with the current name before it is edited.
        Play.Do("mouse 3 2", "down 0", "up 0", "call mouseBrush.editNationNameButton");
        Assert.Equal("Rome", Play.Find<mouseBrush>().editNameInput.text);
        Play.Do("type mouseBrush.editNameInput Roma", "call escButtons.stopMove", "call escButtons.startRenaming", "key Return");
        Play.Do("call mouseBrush.editLeaderButton", "type mouseBrush.editLeaderInput Caesar", "call mouseBrush.ConfirmLeaderName");
        Play.Do("call mouseBrush.editColorButton", "call colorPicker.SetBlue 1", "call mouseBrush.editColorButton");

        string shown = Play.Do("show");
        Assert.Contains("InspectorName: Roma", shown);
        Assert.Contains("InspectorLeader: CachedText789Caesar", shown);
        Assert.Equal("Caesar", tileMan.leaderNames[1]);
        Assert.Equal(new Color(0f, 0f, 1f), tileMan.tilemap.GetColor(Play.Cell(3, 2)));
        Assert.False(Play.Find<mouseBrush>().colorEditor.activeSelf);
    }

    [Fact]
    public void NextTurnErasesOwnTilesUnderTheMouse()
    {
        TilemapManager tileMan = Play.Founded();
        Play.SelectAndDraw(3, 2, "next_turn");
        // Under next_turn, holding the button over Rome's tile clears it, while the unowned end of
        // the drag is left alone: 21 − 1 = 20.
        Play.Do("mouse 3 2", "down 0", "mouse 7 0", "up 0");
        Assert.Equal(0, tileMan.tileDataDict[Play.Cell(3, 2)].kingdomIndex);
        Assert.Equal(20, tileMan.CountTiles(1));
    }

    [Fact]
    public void ACityLetsNextTurnAdvance()
    {
        TilemapManager tileMan = Play.Founded();
        Play.SelectAndDraw(3, 2, "next_turn");
        // The first reapply, with no city yet, still leaves nextTurn false.
        Play.Do("call drawCard.ApplyCardEffect");
        Assert.False(Play.Find<drawCard>().nextTurn);

        // The startCitying typing state makes Return name the city from cityInput.
        Play.Do("type TilemapManager.cityInput Capital", "call escButtons.stopMove", "call escButtons.startCitying", "key Return");
        Assert.Equal(new[] { "Capital" }, tileMan.cityNames);
        Play.Do("call drawCard.ApplyCardEffect");
        Assert.True(Play.Find<drawCard>().nextTurn);
    }

    [Fact]
    public void ApplyCardEffectReappliesWithoutANewTurnOrPower()
    {
        TilemapManager tileMan = Play.Founded();
        Play.SelectAndDraw(3, 2, "brush_think");
        Play.Do("call drawCard.ApplyCardEffect");
        // Reapplying the same card keeps the turn count and the 14 power from the draw.
        Assert.Equal(1, Play.Find<drawCard>().turnCount);
        Assert.Equal(14f, Play.Find<mouseBrush>().colorPower);

        Play.Do("mouse 7 0", "down 0", "up 0");
        Assert.Equal(1, tileMan.tileDataDict[Play.Cell(7, 0)].kingdomIndex);
    }

    [Fact]
    public void PauseMenuOpensItsMenusAndLeaves()
    {
        Play.Load(Play.britain);
        escButtons esc = Play.Find<escButtons>();
        // The exit overlay is shown on load, and each Escape press toggles it.
        Assert.True(esc.exitObject.activeSelf);
        Play.Do("key Escape");
        Assert.False(esc.exitObject.activeSelf);
        Play.Do("key Escape", "call escButtons.Save");
        Assert.True(esc.saveMenu.activeSelf);
        Assert.False(esc.exitMenu.activeSelf);
        Play.Do("call escButtons.Back", "call escButtons.Load");
        Assert.True(esc.loadMenu.activeSelf);
        Play.Do("call escButtons.Back", "call escButtons.Weights");
        Assert.True(esc.weightMenu.activeSelf);
        // Resume closes both the overlay and any open sub-menu.
        Play.Do("call escButtons.Resume");
        Assert.False(esc.exitObject.activeSelf);
        Assert.False(esc.weightMenu.activeSelf);

        int quits = 0;
        Action quit = () => quits++;
        Application.quitting += quit;
        Play.Do("call escButtons.Exit");
        Application.quitting -= quit;
        Assert.Equal(1, quits);
        Play.Do("call escButtons.MainMenu");
        Assert.Equal(menu, SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void ReturnInTheSaveMenuWritesTheSave()
    {
        Play.Founded();
        Play.Do("call escButtons.Save", "type saveData.saveNameInput first", "call escButtons.stopMove", "call escButtons.startSaving", "key Return");
        // The save is written to persistentDataPath under the typed name plus a suffix taken from
        // the string table.
        string json = File.ReadAllText(Path.Combine(Application.persistentDataPath, "first" + StringTable.CachedText781()));
        Assert.Equal(21, JsonUtility.FromJson<GameSaveData>(json).tiles.FindAll(t => t.kingdomIndex == 1).Count);
    }

    [Fact]
    public void LoadListShowsTheSaveThePlaceholderPatternFindsAndLoadGameRestoresTheMap()
    {
        Play.Founded();
        // The typed save name is used literally, and MainMenu followed by loadGames brings up the
        // load list.
        Play.Do("call escButtons.Save", "type saveData.saveNameInput CachedText778", "call saveData.SaveGame", "call escButtons.MainMenu", "call menuButtons.loadGames");

        // The hidden pattern lists the file by its whole name, so its button asks for a save of that name.
        Transform loadPanel = Play.Find<loadData>().loadPanel;
        Assert.Equal(1, loadPanel.childCount);
        Assert.Contains("Label: CachedText778CachedText781", Play.Do("show"));
        // Pressing the listed button leaves the menu scene unchanged. ReadSave returns null for a
        // name with no save.
        loadPanel.GetChild(0).GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
        Assert.Equal(menu, SceneManager.GetActiveScene().name);
        Assert.Null(Play.Find<loadData>().ReadSave("missing"));

        // LoadGame with the typed name restores Founded's map: britain with Rome's 21 tiles.
        Play.Do("call loadData.LoadGame CachedText778");
        Assert.Equal(Play.britain, SceneManager.GetActiveScene().name);
        Assert.Equal(21, Play.Find<TilemapManager>().CountTiles(1));
    }

    [Fact]
    public void CameraPansWithKeysButNotWhileTyping()
    {
        Play.Load(Play.britain);
        Transform cam = Camera.main.transform;
        // Each key press lasts one frame, and W moves the camera along y.
        Play.Do("key RightArrow", "key W");
        Assert.Equal(10f / 60f, cam.position.x, 4);
        Assert.Equal(10f / 60f, cam.position.y, 4);

        // After stopMove, arrow keys are ignored and x keeps its value.
        Play.Do("call escButtons.stopMove", "key LeftArrow");
        Assert.Equal(10f / 60f, cam.position.x, 4);
    }

    [Fact]
    public void GridOverlayColoursOneCell()
    {
        Play.Load(Play.britain);
        gridSpawner grid = Play.Find<gridSpawner>();
        Color red = new Color(1f, 0f, 0f);
        Sprite before = grid.GetComponent<SpriteRenderer>().sprite;
        grid.SetCellColor(2, 3, red);
        grid.SetCellColor(10, 3, red);

        Texture2D texture = grid.GetComponent<SpriteRenderer>().sprite.texture;
        Assert.Equal(red, texture.GetPixel(2, 3));
        // (3, 2) stays white, which shows that the x and y arguments land in the right place.
        Assert.Equal(Color.white, texture.GetPixel(3, 2));
        // The refresh destroys the texture and sprite it replaces.
        Assert.False(before);
        Assert.False(before.texture);
    }
}
