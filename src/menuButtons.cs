/*
 * Drives the main menu: on Start it logs a message and quits when running on iPhone or Android.
 * Its button methods either swap which of the three menu panels is visible, quit, or load one map
 * scene each by a name from the string table.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using App.Resources;

public class menuButtons : MonoBehaviour
{

    public GameObject newGamePanel;
    public GameObject loadGamePanel;
    public GameObject mainMenuPanel;

    void Start()
    {
        //check if platform is a mobile device
        if(Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
        {
            print(StringTable.CachedText782());
            Application.Quit();
        }
    }

    public void Exit()
    {
        Application.Quit();
    }

    /// <summary>
    /// Back resets to the main panel and hides both subpanels, so it works whichever one is open.
    /// </summary>
    public void Back()
    {
        mainMenuPanel.SetActive(true);
        newGamePanel.SetActive(false);
        loadGamePanel.SetActive(false);
    }

    public void loadGames()
    {
        mainMenuPanel.SetActive(false);
        loadGamePanel.SetActive(true);
    }

    public void newGame()
    {
        newGamePanel.SetActive(true);
        mainMenuPanel.SetActive(false);
    }

    /// <summary>
    /// Each load method starts a map scene without setting GameManager.loadedGameData, which
    /// loadData sets before its own scene load.
    /// </summary>
    public void loadMedi()
    {
        SceneManager.LoadScene(StringTable.CachedText439());
    }

    public void loadBrit()
    {
        SceneManager.LoadScene(StringTable.CachedText15());
    }

    public void loadCar()
    {
        SceneManager.LoadScene(StringTable.CachedText681());
    }

    public void loadAsia()
    {
        SceneManager.LoadScene(StringTable.CachedText215());
    }

    public void loadMidE()
    {
        SceneManager.LoadScene(StringTable.CachedText76());
    }

    public void loadCE()
    {
        SceneManager.LoadScene(StringTable.CachedText783());
    }
}
