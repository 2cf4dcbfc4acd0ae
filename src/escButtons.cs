/*
 * Runs the in-game Escape overlay and turns the Return key into the confirm step of text entry.
 * Update toggles hitEscape on Escape and, while it is false, keeps the overlay hidden and the
 * submenus reset; the button methods swap panels, change scene or quit. Input fields are expected
 * to set isTyping through stopMove and one of the start* flags. The next Return then runs every
 * flagged action on drawCard, mouseBrush, saveData or TilemapManager and clears the flags.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using App.Resources;

public class escButtons : MonoBehaviour
{
    public GameObject exitObject;
    public GameObject exitMenu;
    public GameObject saveMenu;
    public GameObject loadMenu;
    public loadData load;
    public GameObject weightMenu;

    public bool hitEscape = true;
    public camMovement cam;
    public bool isTyping;
    public bool isCreating;
    public bool isRenaming;
    public bool isLeadering;
    public bool isSaving;
    public bool isCitying;
    public drawCard card;
    public mouseBrush brush;

    public saveData save;
    public TilemapManager tileMan;


    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // The flag flips on each press, so Escape both opens and closes the overlay; with the
            // field's default of true the overlay starts open.
            hitEscape = !hitEscape;
        }
        if (hitEscape)
        {
            exitObject.SetActive(true);
        }
        else
        {
            // Resetting every panel each frame while closed means the overlay always reopens on
            // the exit menu, not on a submenu left open.
            exitObject.SetActive(false);
            exitMenu.SetActive(true);
            saveMenu.SetActive(false);
            loadMenu.SetActive(false);
            weightMenu.SetActive(false);
        }
        if (isTyping == true)
        {
            // Flags are checked independently, so if several are set one Return runs all of them,
            // in the order create, rename, leader, save, city.
            if (Input.GetKeyDown(KeyCode.Return))
            {
                if (isCreating == true)
                {
                    card.NewNation();
                    isCreating = false;
                }
                if (isRenaming == true)
                {
                    brush.editNationNameButton();
                    isRenaming = false;
                }
                if (isLeadering == true)
                {
                    brush.editLeaderButton();
                    isLeadering = false;
                }
                if (isSaving == true)
                {
                    save.SaveGame();
                    isSaving = false;
                }
                if (isCitying == true)
                {
                    tileMan.NameCity();
                    isCitying = false;
                }
                print(StringTable.CachedText774());
                // Clearing isTyping makes later Return presses do nothing until stopMove arms it
                // again.
                isTyping = false;
            }
        }
    }


    public void stopMove()
    {
        isTyping = true;
    }

    public void startMove()
    {
        isTyping = false;
    }

    public void startCreate()
    {
        isCreating = true;
    }

    public void stopCreate()
    {
        isCreating = false;
    }

    public void startRenaming()
    {
        isRenaming = true;
    }

    public void stopRenaming()
    {
        isRenaming = false;
    }

    public void startLeadering()
    {
        isLeadering = true;
    }

    public void stopLeadering()
    {
        isLeadering = false;
    }
    public void startSaving()
    {
        isSaving = true;
    }

    public void stopSaving()
    {
        isSaving = false;
    }
    public void startCitying()
    {
        isCitying = true;
    }

    public void stopCitying()
    {
        isCitying = false;
    }




    public void Weights()
    {
        weightMenu.SetActive(true);
        exitMenu.SetActive(false);
    }
    public void Resume()
    {
        hitEscape = false;
    }

    public void MainMenu()
    {
        SceneManager.LoadScene(StringTable.CachedText775());
    }

    public void Back()
    {
        loadMenu.SetActive(false);
        saveMenu.SetActive(false);
        exitMenu.SetActive(true);
    }

    public void Save()
    {
        saveMenu.SetActive(true);
        exitMenu.SetActive(false);
    }

    public void Load()
    {
        // Rebuilt before showing so saves written since Awake appear.
        load.RebuildLoadButtons();
        loadMenu.SetActive(true);
        exitMenu.SetActive(false);
    }

    public void Exit()
    {
        Application.Quit();
    }

}
