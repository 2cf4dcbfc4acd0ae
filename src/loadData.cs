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
    private string saveFolder;
    /// <summary>
    /// The save files' extension. It is used both in the search pattern and when rebuilding a full
    /// path.
    /// </summary>
    private string saveExtension = StringTable.CachedText781();

    void Awake()
    {
        saveFolder = Application.persistentDataPath;
        // Called in Awake, so saveFolder is always set before any rebuild from escButtons.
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
        if (Directory.Exists(saveFolder))
        {
            // Search for files with the save extension
            foreach (string file in Directory.GetFiles(saveFolder, StringTable.CachedText778() + saveExtension))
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
        string savePath = Path.Combine(saveFolder, fileName + saveExtension);
        if (File.Exists(savePath))
        {
            string json = File.ReadAllText(savePath);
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
