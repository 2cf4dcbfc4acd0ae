/*
 * Build is hooked to sceneLoaded and, by scene name, creates either the menu's canvas with its
 * panels and load list or the one map layout used for every map name. Node and Add make game
 * objects under an optional parent with a chosen active flag. Everything a script needs is
 * assigned here, before LoadScene goes on to call Awake. In the map, the deck, brush and tile
 * manager reference one another, so they are created first and linked afterward.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Tilemaps;
using TMPro;
using App.Resources;

/// <summary>
/// The host's part of scene loading: when SceneManager raises sceneLoaded it builds the menu or a
/// map scene with the objects, references and inspector values that Unity would load.
/// </summary>
public static class Scenes
{
    public static readonly string[] maps =
    {
        StringTable.CachedText439(), StringTable.CachedText15(), StringTable.CachedText681(),
        StringTable.CachedText215(), StringTable.CachedText76(), StringTable.CachedText783()
    };

    public static readonly string[] cards =
    {
        "brush_think", "brush_harden", "brush_protect", "take_color", "convert", "rebel", "pick_ally", "on_deck", "next_turn"
    };

    public static void Install()
    {
        // Removing first keeps a second Install from registering Build twice, which would build
        // every scene's objects twice.
        SceneManager.sceneLoaded -= Build;
        SceneManager.sceneLoaded += Build;
    }

    static void Build(Scene scene, LoadSceneMode mode)
    {
        // A scene named neither the menu nor any entry of maps gets no objects.
        if (scene.name == StringTable.CachedText775())
        {
            BuildMenu();
        }
        else if (Array.IndexOf(maps, scene.name) >= 0)
        {
            BuildMap();
        }
    }

    static GameObject Node(string name, GameObject parent = null, bool active = true)
    {
        GameObject node = new GameObject(name);
        // A null parent leaves the node at the top level; an inactive node also hides all its
        // descendants from FindObjectsOfType and from frame updates.
        node.transform.SetParent(parent?.transform);
        node.SetActive(active);
        return node;
    }

    static T Add<T>(string name, GameObject parent = null, bool active = true) where T : Component, new()
    {
        return Node(name, parent, active).AddComponent<T>();
    }

    // A prefab lies outside the scene: here it waits under an inactive holder, and its copies are active.
    static GameObject LoadButtonPrefab(GameObject owner)
    {
        GameObject button = Node("LoadButton", Node("Prefabs", owner, false));
        button.AddComponent<Button>();
        Add<Text>("Label", button);
        return button;
    }

    static void BuildMenu()
    {
        GameObject canvas = Node("Canvas");
        menuButtons menu = canvas.AddComponent<menuButtons>();
        menu.mainMenuPanel = Node("MainMenuPanel", canvas);
        menu.newGamePanel = Node("NewGamePanel", canvas, false);
        menu.loadGamePanel = Node("LoadGamePanel", canvas, false);
        loadData load = canvas.AddComponent<loadData>();
        // The load panel sits under the inactive LoadGamePanel, so buttons added there stay hidden
        // until that panel is switched on.
        load.loadPanel = Node("LoadPanel", menu.loadGamePanel).transform;
        load.loadButton = LoadButtonPrefab(canvas);
    }

    static void BuildMap()
    {
        Camera cam = Add<Camera>("Main Camera");
        // While the camera stays at the origin, the stub's ScreenToWorldPoint ignores z and maps a
        // mouse at (3.2, 1.7) to world (3.2, 1.7), which Tilemap.WorldToCell floors to cell (3,
        // 1).
        cam.transform.position = new Vector3(0f, 0f, -10f);
        camMovement camMove = cam.gameObject.AddComponent<camMovement>();

        // Forty land cells, x 0 to 7 and y 0 to 4, in three bands of terrain.
        Tilemap tilemap = Add<Tilemap>("Tilemap");
        TileBase[] terrain = { new Tile(), new Tile(), new Tile() };
        for (int x = 0; x < 8; x++)
        {
            for (int y = 0; y < 5; y++)
            {
                // Integer division gives terrain 0 for x 0 to 2, 1 for x 3 to 5 and 2 for x 6 and
                // 7; for example x 5 gives 15 / 8 = 1.
                tilemap.SetTile(new Vector3Int(x, y, 0), terrain[x * 3 / 8]);
            }
        }
        TilemapManager tileMan = Add<TilemapManager>("TilemapManager");
        tileMan.tilemap = tilemap;
        tileMan.terrainTiles = terrain;

        GameObject canvas = Node("Canvas");
        mouseBrush brush = Add<SpriteRenderer>("Brush").gameObject.AddComponent<mouseBrush>();
        brush.tilemap = tilemap;
        brush.tileMan = tileMan;
        brush.cam = cam;
        brush.normalPower = 10f;
        brush.colorBar = Add<Image>("ColorBar", canvas);
        // The inspector starts inactive, so its texts are left out of Show until a script
        // activates it.
        GameObject inspector = Node("Inspector", canvas, false);
        brush.inspectorObject = inspector;
        brush.inspectorColor = new[] { Add<Image>("InspectorColor", inspector) };
        brush.inspectorName = Add<TMP_Text>("InspectorName", inspector);
        brush.inspectorOrigin = Add<TMP_Text>("InspectorOrigin", inspector);
        brush.tileCountInspector = Add<TMP_Text>("TileCount", inspector);
        brush.inspectorLeader = Add<TMP_Text>("InspectorLeader", inspector);
        brush.traitText = Add<TMP_Text>("TraitText", inspector);
        brush.editNameInput = Add<TMP_InputField>("EditNameInput", inspector, false);
        brush.editLeaderInput = Add<TMP_InputField>("EditLeaderInput", inspector, false);
        brush.colPic = Add<colorPicker>("ColorEditor", inspector, false);
        brush.colorEditor = brush.colPic.gameObject;
        brush.uniteButton = Node("UniteButton", canvas, false);

        drawCard card = Add<drawCard>("Deck");
        card.leaderName = card.gameObject.AddComponent<leaderNames>().leaderName;
        foreach (string cardName in cards)
        {
            card.allCards.Add(new Card { cardName = cardName, weight = 1f });
        }
        card.brush = brush;
        card.tileMan = tileMan;
        card.cardText = Add<TMP_Text>("CardText", canvas);
        card.turnText = Add<TMP_Text>("TurnText", canvas);
        card.NewNationInput = Node("NewNationInput", canvas);
        card.inputName = Add<TMP_InputField>("NationNameInput", card.NewNationInput);
        card.colPic = Add<colorPicker>("NationColor", card.NewNationInput);
        brush.card = card;
        tileMan.card = card;
        tileMan.brush = brush;
        tileMan.cityInput = Add<TMP_InputField>("CityInput", canvas);

        escButtons esc = Add<escButtons>("PauseMenu");
        // Overlay and ExitMenu start active, while the save, load and weight menus start hidden
        // beneath the overlay.
        esc.exitObject = Node("Overlay", esc.gameObject);
        esc.exitMenu = Node("ExitMenu", esc.exitObject);
        esc.saveMenu = Node("SaveMenu", esc.exitObject, false);
        esc.loadMenu = Node("LoadMenu", esc.exitObject, false);
        esc.weightMenu = Node("WeightMenu", esc.exitObject, false);
        esc.cam = camMove;
        camMove.esc = esc;
        esc.card = card;
        esc.brush = brush;
        esc.tileMan = tileMan;
        // The pause menu gets its own saveData and loadData, separate from the menu scene's
        // loadData, with its own copy of the LoadButton prefab.
        esc.save = esc.gameObject.AddComponent<saveData>();
        esc.save.saveNameInput = Add<TMP_InputField>("SaveNameInput", esc.saveMenu);
        esc.save.tileMan = tileMan;
        esc.load = esc.gameObject.AddComponent<loadData>();
        esc.load.loadPanel = Node("LoadPanel", esc.loadMenu).transform;
        esc.load.loadButton = LoadButtonPrefab(esc.gameObject);

        Add<gridSpawner>("GridOverlay");
    }
}
