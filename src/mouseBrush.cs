/*
 * Lets the player paint, inspect and edit nation territory on a tilemap with the mouse, keeping
 * the map data in TilemapManager. Update moves the brush sprite with the cursor, tints it and the
 * power bar with the selected nation's colour, and reads the 1/2/3 brush-size keys. When
 * colorPower runs out, each paint routine sets card.nextTurn, stops currCoroutine and starts
 * PickRoutine in its place. PickRoutine fills the inspector on left-click and selects a nation on
 * right-click, and the inspector buttons rename, recolour or unite nations through TilemapManager.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Tilemaps;
using UnityEngine.EventSystems;
using TMPro;
using App.Resources;

public class mouseBrush : MonoBehaviour
{
    /// <summary>
    /// Index of the nation being painted; 0 means none, which Update turns into nationSelected
    /// false. It also indexes tileMan.kingdomColors every frame, so that list needs an entry at 0.
    /// </summary>
    public int selectedNation = 0;
    /// <summary>
    /// Origin index of the last picked tile; claimed cells get this origin, and PaintScoredRoutine
    /// charges extra for cells of any other origin.
    /// </summary>
    public int selectedOrigin = 0;
    public int selectedLeader = 0;
    /// <summary>
    /// Copied from selectedOrigin when a nation is selected, passed to TransferTiles by
    /// uniteNations and reset to 0 afterwards.
    /// </summary>
    public int unitingOrigin = 0;
    /// <summary>
    /// Nation of the tile last clicked in PickRoutine; the inspector's rename, leader and colour
    /// edits all write to this index.
    /// </summary>
    public int pickedNation = 1;
    /// <summary>
    /// Leader index of the last picked tile, stamped on every cell the paint routines claim.
    /// </summary>
    public int pickedLeader = 0;
    public bool nationSelected = false;
    /// <summary>
    /// Paint budget: each claimed cell costs 1 in PaintRoutine or its computed cost in
    /// PaintScoredRoutine, and reaching 0 ends the painting turn.
    /// </summary>
    public float colorPower;
    /// <summary>
    /// Denominator of the power bar; it rises to meet colorPower and falls back to normalPower when
    /// power is spent.
    /// </summary>
    public float maxPower;
    public float normalPower = 1000f;
    public drawCard card;
    public Image colorBar;
    public Vector3 mousePos;
    public Tilemap tilemap;
    public TilemapManager tileMan;   // Reference to the TilemapManager to access tile data
    public Camera cam;
    public Vector3 mouseWorldPos;
    public Vector3Int tilePos;
    /// <summary>
    /// PaintRoutine claims only cells currently owned by this nation index.
    /// </summary>
    public int splitNation;
    /// <summary>
    /// Diameter of the circular brush in cells, set by the three size methods.
    /// </summary>
    public float brushSize = 1f;
    public bool isUniting = false;
    public Image[] inspectorColor;
    public TMP_Text inspectorName;
    public TMP_Text inspectorOrigin;
    public TMP_Text tileCountInspector;
    public TMP_Text inspectorLeader;
    public GameObject inspectorObject;
    public int tileCount = 0;
    public TMP_Text traitText;
    public GameObject uniteButton;
    public TMP_InputField editNameInput;
    public TMP_InputField editLeaderInput;
    public GameObject colorEditor;
    public colorPicker colPic;
    public bool isEditingName = false;
    public bool isEditingLeader = false;
    public bool isEditingColor = false;
    /// <summary>
    /// Handle of the running routine; each paint routine stops it and stores PickRoutine in its
    /// place, so it must refer to the routine that is running.
    /// </summary>
    public Coroutine currCoroutine;
    // Start is called before the first frame update
    void Start()
    {



    }

    // Update is called once per frame
    void Update()
    {

        //===== MOUSE FOLLOW STUFF ====
        // Convert the mouse position to world space
        mouseWorldPos = cam.ScreenToWorldPoint(Input.mousePosition);

        // Get the tile position from the world position
        tilePos = tilemap.WorldToCell(mouseWorldPos);

        // Highlight the tile under the mouse (optional, can be used for visual feedback)
        transform.position = tilemap.GetCellCenterWorld(tilePos);

        // Fetched every frame; the brush sprite shows the selected nation's colour, index 0 when
        // nothing is selected.
        gameObject.GetComponent<SpriteRenderer>().color = tileMan.kingdomColors[selectedNation];

        // Fill is power over maxPower, e.g. 250 of 1000 gives a quarter bar.
        colorBar.fillAmount = colorPower / maxPower;
        
        mousePos = Input.mousePosition;
        mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        mousePos.z = 0;
        // The cell-centre position set above is replaced here: the sprite follows the raw cursor
        // with z forced to 0, while tilePos still holds the hovered cell that PickRoutine reads.
        transform.position = mousePos;

        colorBar.color = tileMan.kingdomColors[selectedNation];

        // Tracking the peak keeps the bar full rather than overfull: power raised to 1500 against
        // 1000 makes 1500 the new full mark.
        if(colorPower > maxPower)
        {
            maxPower = colorPower;
        }

        // Negative power left by a stroke is clamped to 0 here, and the bar scale returns to
        // normalPower for the next turn.
        if(colorPower <= 0)
        {
            colorPower = 0;
            maxPower = normalPower;
        }

        // nationSelected is derived from selectedNation each frame, so clearing selectedNation to
        // 0 is what really deselects.
        if(selectedNation > 0)
        {
            nationSelected = true;
        }
        else
        {
            nationSelected = false;
        }

        // Keys are read while held and in this order, so holding 1 and 3 together ends on the big
        // brush.
        if (Input.GetKey(KeyCode.Alpha1))
        {
            smallBrush();
        }


        if (Input.GetKey(KeyCode.Alpha2))
        {
            mediumBrush();
        }

        if (Input.GetKey(KeyCode.Alpha3))
        {
            bigBrush();
        }

        


    }
    //Paint Tiles Function
    public IEnumerator PaintRoutine()
    {
        // Runs once per frame until colorPower is spent, claiming cells of splitNation for the
        // selected nation under a held left button.
        while (true)
        {
            // A frame over UI skips everything, including the end-of-turn check below, so the
            // routine waits rather than ending.
            if (EventSystem.current.IsPointerOverGameObject())
            {
                // Mouse is over a UI element, prevent drawing
                yield return null;
            }
            else
            {
                print(StringTable.CachedText784());
                // Check if the left mouse button is held down
                if (Input.GetMouseButton(0) && colorPower > 0 && !card.nextTurn && nationSelected)
                {
                    // Convert the mouse position to a tile position
                    Vector3Int mouseCellPos = tilemap.WorldToCell(cam.ScreenToWorldPoint(Input.mousePosition));

                    // Loop through the neighboring tiles based on the brush size
                    for (int x = -Mathf.FloorToInt(brushSize / 2); x <= Mathf.FloorToInt(brushSize / 2); x++)
                    {
                        // Both loops span -floor(size/2) to floor(size/2): size 1 gives only
                        // offset 0, size 5 gives -2..2 and size 10 gives -5..5.
                        for (int y = -Mathf.FloorToInt(brushSize / 2); y <= Mathf.FloorToInt(brushSize / 2); y++)
                        {
                            // Offsets are then kept within a radius of size/2: for size 5 the
                            // radius is 2.5, so (2,1) at 2.24 is painted and the corner (2,2) at
                            // 2.83 is not.
                            Vector3Int neighborTilePos = new Vector3Int(mouseCellPos.x + x, mouseCellPos.y + y, mouseCellPos.z);


                            // Limit the brush shape to a circular radius
                            if (Mathf.Sqrt(x * x + y * y) <= brushSize / 2)
                            {



                                // Check if there's a tile at the position and if it's in the dictionary
                                if (tilemap.HasTile(neighborTilePos) && tileMan.tileDataDict.TryGetValue(neighborTilePos, out TileData tileData) && splitNation == tileData.kingdomIndex)
                                {

                                    // Power is checked only before the stroke, so one frame can
                                    // claim more cells than remain and take colorPower below zero;
                                    // Update clamps it back to 0.
                                    tileMan.ClaimTile(neighborTilePos, selectedNation, selectedOrigin, pickedLeader);
                                    colorPower--;

                                }


                            }
                        }
                    }
                }
                // End of turn: set card.nextTurn so PickRoutine accepts clicks, drop the
                // selection, and replace the running routine with PickRoutine before breaking out.
                if (colorPower <= 0)
                {
                    card.nextTurn = true;
                    nationSelected = false;
                    selectedNation = 0;
                    StopCoroutine(currCoroutine);
                    currCoroutine = StartCoroutine(PickRoutine());
                    yield break;
                }
                else
                {
                    yield return null;
                }
            }
        }
    }

    //Selecting Territories
    public IEnumerator PickRoutine()
    {
        // Loops each frame without ending itself; it acts only while card.nextTurn is set, the
        // phase the paint routines switch to when power runs out.
        while (true)
        {
            // Clicks over UI fall into this branch, so a press on an inspector button is not read
            // as a map pick.
            if (EventSystem.current.IsPointerOverGameObject())
            {
                // Mouse is over a UI element, prevent drawing
                yield return null;
            }
            else
            {
                print(StringTable.CachedText786());
                TileData tileData;
                // Left click fills the inspector for the hovered cell, using tilePos from Update
                // rather than a fresh cursor conversion.
                if (Input.GetMouseButtonDown(0))
                {

                    if (tilemap.HasTile(tilePos) && tileMan.tileDataDict.TryGetValue(tilePos, out tileData) && card.nextTurn)
                    {
                        // Kingdom index 0 is an unowned cell: clicking one hides the inspector and
                        // closes the name editor instead.
                        if (tileData.kingdomIndex != 0)
                        {
                            pickedNation = tileData.kingdomIndex;
                            selectedOrigin = tileData.originIndex;
                            pickedLeader = tileData.leaderIndex;
                            // selectedLeader is given the selected nation index, not a leader
                            // index. uniteNations later passes it to TransferTiles.
                            selectedLeader = selectedNation;
                            inspectorObject.SetActive(true);
                            // The tile count is recomputed by TilemapManager on every inspect
                            // rather than cached.
                            tileCount = tileMan.CountTiles(pickedNation);
                            tileCountInspector.text = StringTable.CachedText787() + tileCount.ToString();
                            Color newColor = tileData.tileColor;
                            // Swatches get alpha 0.8, the same as editColorButton applies after a
                            // colour edit.
                            newColor.a = 0.8f;
                            for(int r = 0; r < inspectorColor.Length; r++)
                            {
                                inspectorColor[r].color = newColor;
                            }
                            // The labels read through three indices: kingdomNames and both trait
                            // lists by pickedNation, originNames by selectedOrigin, leaderNames by
                            // pickedLeader.
                            inspectorName.text = tileMan.kingdomNames[pickedNation];
                            inspectorOrigin.text = StringTable.CachedText788() + tileMan.originNames[selectedOrigin];
                            inspectorLeader.text = StringTable.CachedText789() + tileMan.leaderNames[pickedLeader];
                            traitText.text = StringTable.CachedText790() + tileMan.leaderTraits[pickedNation] + StringTable.CachedText791() + tileMan.terrainTraits[pickedNation];
                        }
                        else
                        {
                            inspectorObject.SetActive(false);
                            editNameInput.gameObject.SetActive(false);
                            inspectorName.gameObject.SetActive(true);
                            editNameInput.text = null;
                        }
                    }
                }
                // Right click skips the inspector and selects the clicked nation at once, but not
                // while card.isUniting is set.
                if (Input.GetMouseButtonDown(1))
                {
                    if (tilemap.HasTile(tilePos) && tileMan.tileDataDict.TryGetValue(tilePos, out tileData) && card.nextTurn && !card.isUniting)
                    {
                        if (tileData.kingdomIndex != 0)
                        {
                            pickedNation = tileData.kingdomIndex;
                            selectedOrigin = tileData.originIndex;
                            pickedLeader = tileData.leaderIndex;
                            selectedLeader = selectedNation;
                            selectNation();
                        }
                    }
                }
                yield return null;
            }
        }
    }

    //Erasing Territories
    public IEnumerator ClearRoutine()
    {
        // Erases one cell at a time under a held left button while card.nextTurn is false; unlike
        // the paint routines it ignores brush size, does not pause over UI and costs no power.
        while (true)
        {
            if (Input.GetMouseButton(0) && !card.nextTurn)
            {

                // Convert the mouse position to a tile position
                Vector3Int mouseCellPos = tilemap.WorldToCell(cam.ScreenToWorldPoint(Input.mousePosition));

                // Check if there's a tile at the position and if it's in the dictionary
                if (tilemap.HasTile(mouseCellPos) && tileMan.tileDataDict.TryGetValue(mouseCellPos, out TileData tileData) && selectedNation == tileData.kingdomIndex)
                {
                    // Only cells owned by the selected nation are cleared, so other nations' land
                    // is untouched.
                    tileMan.ClearTile(mouseCellPos);
                }


            }
            yield return null;
        }
    }
    //=============================
    //drop down menu selections and buttons
    //=============================

    public void selectNation()
    {
        // Copies the picked nation and origin into the painting selection; Update then keeps
        // nationSelected true while selectedNation is above 0.
        selectedNation = pickedNation;
        unitingOrigin = selectedOrigin;
        nationSelected = true;
        inspectorObject.SetActive(false);

    }

    public void uniteNations()
    {
        // The argument order is picked nation, then selected nation, then origin and leader.
        // Fields are reset after the call, so TransferTiles sees the values as they were before.
        tileMan.TransferTiles(pickedNation, selectedNation, unitingOrigin, selectedLeader);
        // The inspector and unite button are hidden, and the cleared selection turns
        // nationSelected off on the next Update.
        inspectorObject.SetActive(false);
        uniteButton.SetActive(false);
        unitingOrigin = 0;
        selectedNation = 0;
        // Card flags record that the union is done and no longer pending.
        card.isUniting = false;
        card.hasUnited = true;
    }

    /// <summary>
    /// Works as a toggle: the first call opens the editor filled with the current name, the second
    /// writes the input back. escButtons calls it on Return while isRenaming is set, which commits
    /// when the editor is open.
    /// </summary>
    public void editNationNameButton()
    {
        isEditingName = !isEditingName;
        if (isEditingName)
        {
            editNameInput.text = tileMan.kingdomNames[pickedNation];
            inspectorName.gameObject.SetActive(false);
            editNameInput.gameObject.SetActive(true);
        }
        else
        {
            inspectorName.gameObject.SetActive(true);
            editNameInput.gameObject.SetActive(false);
            tileMan.kingdomNames[pickedNation] = editNameInput.text;
            inspectorName.text = tileMan.kingdomNames[pickedNation];
            editNameInput.text = null;
        }
    }

    /// <summary>
    /// Same toggle as editNationNameButton for the leader name, reached from escButtons on Return
    /// while isLeadering is set; the label is rebuilt with the string-table prefix.
    /// </summary>
    public void editLeaderButton()
    {
        isEditingLeader = !isEditingLeader;
        if (isEditingLeader)
        {
            editLeaderInput.text = tileMan.leaderNames[pickedNation];
            inspectorLeader.gameObject.SetActive(false);
            editLeaderInput.gameObject.SetActive(true);
        }
        else
        {
            inspectorLeader.gameObject.SetActive(true);
            editLeaderInput.gameObject.SetActive(false);
            tileMan.leaderNames[pickedNation] = editLeaderInput.text;
            inspectorLeader.text = StringTable.CachedText789() + tileMan.leaderNames[pickedNation];
            editLeaderInput.text = null;
        }
    }

    /// <summary>
    /// Toggle: the first call opens the colour editor, the second takes colPic.currColor as the
    /// nation's colour and repaints both the swatches and the map.
    /// </summary>
    public void editColorButton()
    {
        isEditingColor = !isEditingColor;
        if (isEditingColor)
        {
            colorEditor.SetActive(true);
        }
        else
        {
            colorEditor.SetActive(false);
            tileMan.kingdomColors[pickedNation] = colPic.currColor;
            Color newColor = tileMan.kingdomColors[pickedNation];
            // Alpha 0.8 applies only to the inspector swatches. The map receives the full colour
            // through RecolorNation.
            newColor.a = 0.8f;
            for(int r = 0; r < inspectorColor.Length; r++)
            {
                inspectorColor[r].color = newColor;
            }
            tileMan.RecolorNation(pickedNation, tileMan.kingdomColors[pickedNation]);

        }
    }

    /// <summary>
    /// One-step commit that also resets isEditingName, so the next editNationNameButton call opens
    /// the editor again rather than committing.
    /// </summary>
    public void ConfirmNationName()
    {
        tileMan.kingdomNames[pickedNation] = editNameInput.text;
        editNameInput.text = null;
        inspectorName.text = tileMan.kingdomNames[pickedNation];
        isEditingName = false;
        inspectorName.gameObject.SetActive(true);
        editNameInput.gameObject.SetActive(false);
    }

    /// <summary>
    /// Leader-name counterpart of ConfirmNationName, resetting isEditingLeader the same way.
    /// </summary>
    public void ConfirmLeaderName()
    {
        tileMan.leaderNames[pickedNation] = editLeaderInput.text;
        editLeaderInput.text = null;
        inspectorLeader.text = StringTable.CachedText789() + tileMan.leaderNames[pickedNation];
        isEditingLeader = false;
        inspectorLeader.gameObject.SetActive(true);
        editLeaderInput.gameObject.SetActive(false);
    }

    /// <summary>
    /// Sprite scale grows with the brush: sizes 1, 5 and 10 map to scales 5, 15 and 25; size 1
    /// paints only the centre cell since its radius is 0.5.
    /// </summary>
    public void smallBrush()
    {
        brushSize = 1;
        gameObject.transform.localScale = new Vector3(5, 5, 1);
    }

    public void mediumBrush()
    {
        brushSize = 5;
        gameObject.transform.localScale = new Vector3(15, 15, 1);
    }

    /// <summary>
    /// Size 10 gives a radius of 5, which reaches (5,0) and (3,4) but not (4,4) at 5.66.
    /// </summary>
    public void bigBrush()
    {
        brushSize = 10;
        gameObject.transform.localScale = new Vector3(25, 25, 1);
    }

    //Paints territories, spending power by origin, leader trait and terrain
    public IEnumerator PaintScoredRoutine()
    {
        // Same frame loop and turn ending as PaintRoutine, but it may claim any cell not already
        // the selected nation's, and each cell is charged a computed cost instead of 1.
        while (true)
        {
            if (EventSystem.current.IsPointerOverGameObject())
            {
                // Mouse is over a UI element, prevent drawing
                yield return null;
            }
            else
            {
                print(StringTable.CachedText785());
                // Check if the left mouse button is held down
                if (Input.GetMouseButton(0) && colorPower > 0 && !card.nextTurn && nationSelected)
                {
                    // Convert the mouse position to a tile position
                    Vector3Int mouseCellPos = tilemap.WorldToCell(cam.ScreenToWorldPoint(Input.mousePosition));

                    // Loop through the neighboring tiles based on the brush size
                    for (int x = -Mathf.FloorToInt(brushSize / 2); x <= Mathf.FloorToInt(brushSize / 2); x++)
                    {
                        for (int y = -Mathf.FloorToInt(brushSize / 2); y <= Mathf.FloorToInt(brushSize / 2); y++)
                        {
                            Vector3Int neighborTilePos = new Vector3Int(mouseCellPos.x + x, mouseCellPos.y + y, mouseCellPos.z);


                            // Limit the brush shape to a circular radius
                            if (Mathf.Sqrt(x * x + y * y) <= brushSize / 2)
                            {



                                // Check if there's a tile at the position and if it's in the dictionary
                                if (tilemap.HasTile(neighborTilePos) && tileMan.tileDataDict.TryGetValue(neighborTilePos, out TileData tileData) && selectedNation != tileData.kingdomIndex)
                                {
                                    // Cost accumulates as negative amounts added to colorPower: 2
                                    // for another origin; for an unowned cell 0, 2 or 1 by leader
                                    // trait; for another nation's cell 1, 4 or 3 by trait, plus 8
                                    // if protected; then 1 to 3 by terrain index and terrain
                                    // trait. Unmatched traits or terrain indices above 2 add
                                    // nothing, so a cell can be free.
                                    float colorCost = 0;
                                    if (tileData.originIndex == selectedOrigin)
                                    {
                                        colorCost -= 0f;
                                    }
                                    if (tileData.originIndex != selectedOrigin)
                                    {
                                        colorCost -= 2f;
                                    }
                                    if (tileData.kingdomIndex == 0)
                                    {
                                        if (tileMan.leaderTraits[selectedNation] == StringTable.CachedText767())
                                        {
                                            colorCost -= 0f;
                                        }
                                        if (tileMan.leaderTraits[selectedNation] == StringTable.CachedText768())
                                        {
                                            colorCost -= 2f;
                                        }
                                        if(tileMan.leaderTraits[selectedNation] == StringTable.CachedText766() || tileMan.leaderTraits[selectedNation] == StringTable.CachedText769() || tileMan.leaderTraits[selectedNation] == StringTable.CachedText770())
                                        {
                                            colorCost -= 1f;
                                        }
                                    }
                                    if (tileData.kingdomIndex > 0)
                                    {
                                        if (tileMan.leaderTraits[selectedNation] == StringTable.CachedText766())
                                        {
                                            colorCost -= 1f;
                                        }
                                        if (tileMan.leaderTraits[selectedNation] == StringTable.CachedText769())
                                        {
                                            colorCost -= 4f;
                                        }
                                        if (tileMan.leaderTraits[selectedNation] == StringTable.CachedText767() || tileMan.leaderTraits[selectedNation] == StringTable.CachedText768() || tileMan.leaderTraits[selectedNation] == StringTable.CachedText770())
                                        {
                                            colorCost -= 3f;
                                        }
                                        if(tileData.isProtected == true)
                                        {
                                            // Worked example: a protected cell of another origin
                                            // owned by another nation, with the CachedText769
                                            // trait and a terrain trait matching CachedText771 on
                                            // terrain 2, costs 2 + 4 + 8 + 1 = 15.
                                            colorCost -= 8;
                                        }
                                    }
                                    if (tileData.terrainIndex == 0)
                                    {
                                        if(tileMan.terrainTraits[selectedNation] == StringTable.CachedText773())
                                        {
                                            colorCost -= 1;
                                        }
                                        if(tileMan.terrainTraits[selectedNation] == StringTable.CachedText772())
                                        {
                                            colorCost -= 2;
                                        }
                                        if(tileMan.terrainTraits[selectedNation] == StringTable.CachedText771())
                                        {
                                            colorCost -= 3;
                                        }
                                    }
                                    if (tileData.terrainIndex == 1)
                                    {
                                        if(tileMan.terrainTraits[selectedNation] == StringTable.CachedText773())
                                        {
                                            colorCost -= 2;
                                        }
                                        if(tileMan.terrainTraits[selectedNation] == StringTable.CachedText772())
                                        {
                                            colorCost -= 1;
                                        }
                                        if(tileMan.terrainTraits[selectedNation] == StringTable.CachedText771())
                                        {
                                            colorCost -= 2;
                                        }
                                    }
                                    if (tileData.terrainIndex == 2)
                                    {
                                        if(tileMan.terrainTraits[selectedNation] == StringTable.CachedText773())
                                        {
                                            colorCost -= 3;
                                        }
                                        if(tileMan.terrainTraits[selectedNation] == StringTable.CachedText772())
                                        {
                                            colorCost -= 2;
                                        }
                                        if(tileMan.terrainTraits[selectedNation] == StringTable.CachedText771())
                                        {
                                            colorCost -= 1;
                                        }
                                    }
                                     

                                 
                                    // Paying before claiming with no remaining-power check lets
                                    // one stroke push colorPower below zero; Update clamps it at 0
                                    // and the check below ends the turn.
                                    colorPower += colorCost;
                                    tileMan.ClaimTile(neighborTilePos, selectedNation, selectedOrigin, pickedLeader);

                                }


                            }
                        }
                    }
                }
                // When power is spent the turn passes exactly as in PaintRoutine, handing control
                // to PickRoutine.
                if (colorPower <= 0)
                {
                    card.nextTurn = true;
                    nationSelected = false;
                    selectedNation = 0;
                    StopCoroutine(currCoroutine);
                    currCoroutine = StartCoroutine(PickRoutine());
                    yield break;
                }
                else
                {
                    yield return null;
                }
            }
        }

    }
}
