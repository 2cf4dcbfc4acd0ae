using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.IO;
using App.Resources;

/// <summary>
/// Lists save files found in persistentDataPath and loads the chosen one into GameManager before
/// switching scene.
/// </summary>
public class loadData : MonoBehaviour
{

    public Transform loadPanel;
    public GameObject loadButton;
    private string filePath;
    /// <summary>
    /// save is the file extension. It is used both in the search pattern and when rebuilding a full
    /// path.
    /// </summary>
    private string save = StringTable.CachedText781();

    void Awake()
    {
        filePath = Application.persistentDataPath;
        // Called in Awake, so filePath is always set before any rebuild from escButtons.
        RebuildLoadButtons();
    }

    public void RebuildLoadButtons()
    {
        // Destroy only takes effect at the end of the frame, so the old buttons still exist while
        // the new ones are being added.
        ClearLoadedGames();

        // Load and display games
        List<string> saveNames = ListSaveNames();
        foreach (string saveName in saveNames)
        {
            GameObject buttonObj = Instantiate(loadButton, loadPanel);
            buttonObj.GetComponentInChildren<Text>().text = saveName;
            // saveName is a fresh variable on each foreach pass, so every button captures its own
            // name.
            buttonObj.GetComponent<Button>().onClick.AddListener(() => LoadGame(saveName));
        }
    }

    // Clear the currently displayed loaded games
    private void ClearLoadedGames()
    {
        foreach (Transform child in loadPanel)
        {
            Destroy(child.gameObject);
        }
    }

    // Get all save files
    public List<string> ListSaveNames()
    {
        List<string> saveFiles = new List<string>();
        // A missing directory gives an empty list instead of an exception.
        if (Directory.Exists(filePath))
        {
            // Search for files with the save extension
            foreach (string file in Directory.GetFiles(filePath, StringTable.CachedText778() + save))
            {
                saveFiles.Add(Path.GetFileNameWithoutExtension(file)); // Add file name without extension
            }
        }
        return saveFiles;
    }

    // Handle game load action
    private void LoadGame(string fileName)
    {
        // A null result, from a missing file, leaves the scene and GameManager untouched.
        GameSaveData data = ReadSave(fileName);
        if (data != null)
        {
            GameManager.loadedGameData = data;
            // The save's map field must match a scene name in the build, or LoadScene fails.
            SceneManager.LoadScene(data.map);
        }
    }

    // Load a game from a specific file
    public GameSaveData ReadSave(string fileName)
    {
        string filePath1 = Path.Combine(filePath, fileName + save);
        if (File.Exists(filePath1))
        {
            string json = File.ReadAllText(filePath1);
            // JsonUtility fills only fields that match by name. Fields absent from the file keep
            // their default values.
            GameSaveData data = JsonUtility.FromJson<GameSaveData>(json);
            Debug.Log(StringTable.CachedText779() + fileName);
            return data;
        }
        else
        {
            Debug.LogWarning(StringTable.CachedText780() + fileName);
            return null;
        }
    }
}
