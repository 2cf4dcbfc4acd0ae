using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A saved game: the map scene's name and TilemapManager's map state. The tiles are kept as two
/// lists matched by index, since JsonUtility does not write dictionaries.
/// </summary>
[System.Serializable]
public class GameSaveData
{
    public string map;
    public List<string> kingdomNames;
    public List<Color> kingdomColors;
    public List<string> originNames;
    public List<Color> originColors;
    public List<string> leaderNames;
    public List<string> leaderTraits;
    public List<string> terrainTraits;
    public List<Vector3Int> tilePositions = new List<Vector3Int>();
    public List<TileData> tiles = new List<TileData>();
    public List<Vector3Int> protectedAreas;
    public List<Vector3Int> fortLocations;
    public List<string> cityNames;
}
