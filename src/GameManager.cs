/*
 * Static field carrying chosen save data across a scene load.
 */
using UnityEngine;

public class GameManager : MonoBehaviour
{
    public static GameSaveData loadedGameData;
}
