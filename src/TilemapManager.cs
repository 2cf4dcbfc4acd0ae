using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Tilemaps;
using TMPro;

/// <summary>
/// Holds the map's state and rules: one TileData per land cell, and the per-kingdom lists, matched
/// by index. Entry 0 of every list is "no nation", the owner of unclaimed land, coloured white.
/// </summary>
public class TilemapManager : MonoBehaviour
{
    public Tilemap tilemap;
    // A cell's terrainIndex is its tile's index here.
    public TileBase[] terrainTiles;
    public drawCard card;
    public mouseBrush brush;
    public TMP_InputField cityInput;

    public List<string> kingdomNames = new List<string> { "" };
    public List<Color> kingdomColors = new List<Color> { Color.white };
    public List<string> originNames = new List<string> { "" };
    public List<Color> originColors = new List<Color> { Color.white };
    public List<string> leaderNames = new List<string> { "" };
    public List<string> leaderTraits = new List<string> { "" };
    public List<string> terrainTraits = new List<string> { "" };
    public Dictionary<Vector3Int, TileData> tileDataDict = new Dictionary<Vector3Int, TileData>();
    public List<Vector3Int> protectedAreas = new List<Vector3Int>();
    public List<Vector3Int> fortLocations = new List<Vector3Int>();
    public List<string> cityNames = new List<string>();

    void Start()
    {
        foreach (Vector3Int pos in tilemap.cellBounds.allPositionsWithin)
        {
            if (tilemap.HasTile(pos))
            {
                TileData data = new TileData();
                data.terrainIndex = System.Array.IndexOf(terrainTiles, tilemap.GetTile(pos));
                tileDataDict[pos] = data;
            }
        }
        // A save chosen in loadData replaces the fresh map, once.
        GameSaveData save = GameManager.loadedGameData;
        if (save != null)
        {
            kingdomNames = save.kingdomNames;
            kingdomColors = save.kingdomColors;
            originNames = save.originNames;
            originColors = save.originColors;
            leaderNames = save.leaderNames;
            leaderTraits = save.leaderTraits;
            terrainTraits = save.terrainTraits;
            protectedAreas = save.protectedAreas;
            fortLocations = save.fortLocations;
            cityNames = save.cityNames;
            tileDataDict.Clear();
            for (int i = 0; i < save.tilePositions.Count; i++)
            {
                tileDataDict[save.tilePositions[i]] = save.tiles[i];
                tilemap.SetColor(save.tilePositions[i], save.tiles[i].tileColor);
            }
            GameManager.loadedGameData = null;
        }
    }

    // Claims a tile for a nation. Under brush_protect the tile is also protected until the next draw.
    public void ClaimTile(Vector3Int pos, int nation, int origin, int leader)
    {
        TileData data = tileDataDict[pos];
        data.kingdomIndex = nation;
        data.originIndex = origin;
        data.leaderIndex = leader;
        data.tileColor = kingdomColors[nation];
        tilemap.SetColor(pos, data.tileColor);
        if (card.cardName == "brush_protect")
        {
            Protect(pos);
        }
    }

    // Unites: every tile of nation "from" passes to "nation".
    public void TransferTiles(int nation, int from, int origin, int leader)
    {
        foreach (KeyValuePair<Vector3Int, TileData> tile in tileDataDict)
        {
            if (tile.Value.kingdomIndex == from)
            {
                ClaimTile(tile.Key, nation, origin, leader);
            }
        }
    }

    // How many tiles the nation owns.
    public int CountTiles(int nation)
    {
        int count = 0;
        foreach (TileData data in tileDataDict.Values)
        {
            if (data.kingdomIndex == nation)
            {
                count++;
            }
        }
        return count;
    }

    // Recolours every tile of the nation.
    public void RecolorNation(int nation, Color color)
    {
        foreach (KeyValuePair<Vector3Int, TileData> tile in tileDataDict)
        {
            if (tile.Value.kingdomIndex == nation)
            {
                tile.Value.tileColor = color;
                tilemap.SetColor(tile.Key, color);
            }
        }
    }

    // The tile goes back to no nation.
    public void ClearTile(Vector3Int pos)
    {
        ClaimTile(pos, 0, 0, 0);
    }

    // A fort keeps its tile protected for its owner; an unowned fort (kingdom 0) protects nothing.
    public void ProtectFort(Vector3Int pos, int kingdom)
    {
        if (kingdom != 0)
        {
            Protect(pos);
        }
    }

    /// <summary>
    /// Builds a city, named by the city input, on the owned tile under the brush. It is what
    /// next_turn waits for (card.isBuilt). Unowned land or an empty cell gets nothing.
    /// </summary>
    public void NameCity()
    {
        if (tileDataDict.TryGetValue(brush.tilePos, out TileData data) && data.kingdomIndex != 0)
        {
            fortLocations.Add(brush.tilePos);
            cityNames.Add(cityInput.text);
            card.isBuilt = true;
        }
    }

    void Protect(Vector3Int pos)
    {
        tileDataDict[pos].isProtected = true;
        if (!protectedAreas.Contains(pos))
        {
            protectedAreas.Add(pos);
        }
    }
}
