/*
 * Checks TilemapManager's map rules by calling its methods directly on the britain scene, then
 * reading tileDataDict, the tilemap's colours and its lists. MapWithNations founds the nations
 * through drawCard first, so per-nation lists have real entries at indices 1 and up. The last test
 * saves through saveData and loads the save through GameManager.loadedGameData, as the game does.
 */
using Xunit;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Tilemaps;

/// <summary>
/// The map's rules in TilemapManager, on a map scene loaded as the game loads it.
/// </summary>
public class TilemapManagerTests
{
    // Founds the given number of nations through drawCard.NewNation, one colour each.
    static TilemapManager MapWithNations(int count)
    {
        Play.Load(Play.britain);
        drawCard card = Play.Find<drawCard>();
        for (int i = 1; i <= count; i++)
        {
            card.inputName.text = "Nation" + i;
            // Nation i gets red i/2: nation 1 is (0.5, 0, 0) and nation 2 is full red.
            card.colPic.SetRed(i / 2f);
            card.NewNation();
            // One frame runs after each founding before the next nation is set up.
            EngineLoop.Step();
        }
        return Play.Find<TilemapManager>();
    }

    [Fact]
    public void StartGivesEachLandCellItsTerrainAndNoOwner()
    {
        TilemapManager tileMan = MapWithNations(0);

        // The map has 40 land cells, and cells off the land, such as (8, 0), get no entry. All 40
        // start unowned, counted under index 0.
        Assert.Equal(40, tileMan.tileDataDict.Count);
        Assert.Equal(0, tileMan.tileDataDict[Play.Cell(0, 4)].terrainIndex);
        Assert.Equal(1, tileMan.tileDataDict[Play.Cell(3, 0)].terrainIndex);
        Assert.Equal(2, tileMan.tileDataDict[Play.Cell(7, 2)].terrainIndex);
        Assert.False(tileMan.tileDataDict.ContainsKey(Play.Cell(8, 0)));
        Assert.Equal(40, tileMan.CountTiles(0));
    }

    [Fact]
    public void ClaimCountUniteRecolourAndClear()
    {
        TilemapManager tileMan = MapWithNations(2);
        Tilemap tilemap = tileMan.tilemap;
        Vector3Int a = Play.Cell(0, 0), b = Play.Cell(1, 0), c = Play.Cell(2, 0);

        tileMan.ClaimTile(a, 1, 1, 1);
        tileMan.ClaimTile(b, 1, 1, 1);
        tileMan.ClaimTile(c, 2, 2, 2);
        Assert.Equal(2, tileMan.tileDataDict[c].originIndex);
        Assert.Equal(2, tileMan.tileDataDict[c].leaderIndex);
        Assert.Equal(tileMan.kingdomColors[1], tilemap.GetColor(a));
        Assert.Equal(new Color(0.5f, 0f, 0f), tileMan.tileDataDict[a].tileColor);
        Assert.False(tileMan.tileDataDict[a].isProtected);
        Assert.Equal(2, tileMan.CountTiles(1));
        // Worked: 40 cells minus the 3 claimed leaves 37 unowned.
        Assert.Equal(37, tileMan.CountTiles(0));

        // These arguments move nation 1's two tiles to nation 2 and repaint them in nation 2's
        // colour.
        tileMan.TransferTiles(2, 1, 2, 2);
        Assert.Equal(0, tileMan.CountTiles(1));
        Assert.Equal(3, tileMan.CountTiles(2));
        Assert.Equal(tileMan.kingdomColors[2], tilemap.GetColor(a));

        Color blue = new Color(0f, 0f, 1f);
        // RecolorNation changes both the tilemap colour and each tile's stored tileColor. Unowned
        // cells stay white.
        tileMan.RecolorNation(2, blue);
        Assert.Equal(blue, tilemap.GetColor(b));
        Assert.Equal(blue, tileMan.tileDataDict[c].tileColor);
        Assert.Equal(Color.white, tilemap.GetColor(Play.Cell(3, 0)));

        // ClearTile returns a tile to owner 0 and white.
        tileMan.ClearTile(a);
        Assert.Equal(0, tileMan.tileDataDict[a].kingdomIndex);
        Assert.Equal(Color.white, tilemap.GetColor(a));
        Assert.Equal(2, tileMan.CountTiles(2));
    }

    [Fact]
    public void BrushProtectAndFortsProtectEachTileOnce()
    {
        TilemapManager tileMan = MapWithNations(1);
        Vector3Int a = Play.Cell(0, 0), b = Play.Cell(1, 0);

        // Protection depends on the card name at the moment of the claim. The repeated claim of a
        // is expected to add no second entry.
        tileMan.card.cardName = "brush_protect";
        tileMan.ClaimTile(a, 1, 1, 1);
        tileMan.ClaimTile(a, 1, 1, 1);
        Assert.True(tileMan.tileDataDict[a].isProtected);
        tileMan.card.cardName = "brush_think";
        tileMan.ClaimTile(b, 1, 1, 1);
        Assert.False(tileMan.tileDataDict[b].isProtected);

        // ProtectFort with 0 leaves the tile unprotected, and a repeated call with 1 adds b only
        // once.
        tileMan.ProtectFort(b, 0);
        Assert.False(tileMan.tileDataDict[b].isProtected);
        tileMan.ProtectFort(b, 1);
        tileMan.ProtectFort(b, 1);
        Assert.True(tileMan.tileDataDict[b].isProtected);
        Assert.Equal(new[] { a, b }, tileMan.protectedAreas);
    }

    [Fact]
    public void NameCityBuildsOnlyOnOwnedLand()
    {
        TilemapManager tileMan = MapWithNations(1);
        tileMan.cityInput.text = "Capital";

        // Both mouse positions are over cells with no owner, so NameCity builds nothing and
        // isBuilt stays false.
        Input.mousePosition = new Vector3(20.5f, 2.5f, 0f);
        EngineLoop.Step();
        tileMan.NameCity();
        Input.mousePosition = new Vector3(5.5f, 2.5f, 0f);
        EngineLoop.Step();
        tileMan.NameCity();
        Assert.Empty(tileMan.fortLocations);
        Assert.False(tileMan.card.isBuilt);

        // Once (5, 2), the cell under the mouse, is owned, NameCity places the fort there.
        tileMan.ClaimTile(Play.Cell(5, 2), 1, 1, 1);
        tileMan.NameCity();
        Assert.Equal(new[] { Play.Cell(5, 2) }, tileMan.fortLocations);
        Assert.Equal(new[] { "Capital" }, tileMan.cityNames);
        Assert.True(tileMan.card.isBuilt);
    }

    [Fact]
    public void SavedGameComesBackIntoAFreshMap()
    {
        TilemapManager tileMan = MapWithNations(1);
        tileMan.ClaimTile(Play.Cell(2, 3), 1, 1, 1);
        tileMan.fortLocations.Add(Play.Cell(2, 3));
        saveData save = Play.Find<saveData>();
        save.saveNameInput.text = "first";
        save.SaveGame();

        // A fresh TilemapManager is expected to read loadedGameData when the map scene loads,
        // restoring owners, colours, 40 cells and forts, and to clear loadedGameData afterwards.
        GameManager.loadedGameData = Play.Find<loadData>().ReadSave("first");
        SceneManager.LoadScene(GameManager.loadedGameData.map);
        EngineLoop.Step();

        TilemapManager loaded = Play.Find<TilemapManager>();
        Assert.NotSame(tileMan, loaded);
        Assert.Equal(Play.britain, SceneManager.GetActiveScene().name);
        Assert.Equal(new[] { "", "Nation1" }, loaded.kingdomNames);
        Assert.Equal(1, loaded.tileDataDict[Play.Cell(2, 3)].kingdomIndex);
        Assert.Equal(loaded.kingdomColors[1], loaded.tilemap.GetColor(Play.Cell(2, 3)));
        Assert.Equal(40, loaded.tileDataDict.Count);
        Assert.Equal(new[] { Play.Cell(2, 3) }, loaded.fortLocations);
        Assert.Null(GameManager.loadedGameData);
    }
}
