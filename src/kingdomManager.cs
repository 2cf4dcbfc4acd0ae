using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// kingdoms and borders are matched by index. The class does not keep the two lists the same
/// length.
/// </summary>
public class kingdomManager : MonoBehaviour
{
    public List<string> kingdoms; // List of kingdom names
    public List<Color> borders; // List of corresponding colors
}
