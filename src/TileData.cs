using UnityEngine;

/// <summary>
/// The state of one map cell. A class, so that a reference taken from tileDataDict changes the
/// stored tile.
/// </summary>
[System.Serializable]
public class TileData
{
    public int kingdomIndex;
    public int originIndex;
    public int leaderIndex;
    public int terrainIndex;
    public Color tileColor = Color.white;
    public bool isProtected;
}
