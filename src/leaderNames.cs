/*
 * Fills leaderName in the constructor with twelve names taken from the string table, in a fixed
 * order, so each name keeps the same list index.
 */
using System.Collections.Generic;
using UnityEngine;
using App.Resources;

[System.Serializable]

public class leaderNames : MonoBehaviour
{
    public List<string> leaderName;

    public leaderNames()
    {
        List<string> names = new List<string>();
        names.Add(StringTable.CachedText34());
        names.Add(StringTable.CachedText16());
        names.Add(StringTable.CachedText17());
        names.Add(StringTable.CachedText20());
        names.Add(StringTable.CachedText18());
        names.Add(StringTable.CachedText30());
        names.Add(StringTable.CachedText22());
        names.Add(StringTable.CachedText86());
        names.Add(StringTable.CachedText19());
        names.Add(StringTable.CachedText776());
        names.Add(StringTable.CachedText777());
        names.Add(StringTable.CachedText451());
        // The list is built locally and then assigned in one step.
        leaderName = names;
    }
}
