/*
 * Fills a GameSaveData from the active scene's name and TilemapManager's lists and tiles, then
 * writes it as JSON in the same call, so the shared lists are read before the game can change
 * them.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;
using App.Resources;

/// <summary>
/// Writes the game to persistentDataPath as JSON, in a file named by the save-name input and the
/// save extension that loadData reads.
/// </summary>
public class saveData : MonoBehaviour
{
    public TMP_InputField saveNameInput;
    public TilemapManager tileMan;

    public void SaveGame()
    {
        GameSaveData data = new GameSaveData();
        data.map = SceneManager.GetActiveScene().name;
        data.kingdomNames = tileMan.kingdomNames;
        data.kingdomColors = tileMan.kingdomColors;
        data.originNames = tileMan.originNames;
        data.originColors = tileMan.originColors;
        data.leaderNames = tileMan.leaderNames;
        data.leaderTraits = tileMan.leaderTraits;
        data.terrainTraits = tileMan.terrainTraits;
        data.protectedAreas = tileMan.protectedAreas;
        data.fortLocations = tileMan.fortLocations;
        data.cityNames = tileMan.cityNames;
        // Keys and values are appended in one pass, so tilePositions[i] is the cell of tiles[i],
        // the pairing TilemapManager.Start reads back.
        foreach (KeyValuePair<Vector3Int, TileData> tile in tileMan.tileDataDict)
        {
            data.tilePositions.Add(tile.Key);
            data.tiles.Add(tile.Value);
        }
        // An existing save of the same name is overwritten.
        string path = Path.Combine(Application.persistentDataPath, saveNameInput.text + StringTable.CachedText781());
        File.WriteAllText(path, JsonUtility.ToJson(data));
    }
}
