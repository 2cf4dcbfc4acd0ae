/*
 * Runs a card-driven turn loop for a tile-painting game. Each draw turns a weighted card into
 * changes on a shared brush and tilemap manager. Start fills the leader pool for the active scene,
 * and the constructor fills the two trait pools; NewNation draws from all three to add a nation's
 * entries to the manager's parallel lists. Draw is bound to the space key in Update and only runs
 * while nextTurn and the brush's nationSelected are set and no unite is pending. Every draw stops
 * the brush's running coroutine and most cards start another. The flags isCreated, isSplitting,
 * isUniting and isBuilt carry state between Draw, NewNation and ApplyCardEffect.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;
using App.Resources;

/// <summary>
/// Update and Draw use brush, tileMan, cardText, turnText and NewNationInput without null checks,
/// so each of these public fields must be assigned on the component before play starts.
/// </summary>
public class drawCard : MonoBehaviour
{
    /// <summary>
    /// Shared brush whose coroutine, color power, selection indexes and unite button this component
    /// drives. Only one coroutine handle, currCoroutine, is tracked, so starting a routine without
    /// stopping the old one leaves the old one untracked.
    /// </summary>
    public mouseBrush brush;
    /// <summary>
    /// Name of the current card, compared against fixed literals in Update, NewNation,
    /// ApplyCardEffect and Draw. A name that matches none of those literals has no effect in any of
    /// them. Draw nulls it and then replaces it with the drawn card's name.
    /// </summary>
    public string cardName;
    public int prevCard;
    public TMP_Text cardText;
    /// <summary>
    /// Gate for Draw and for the waiting prompts in Update. Draw clears it for most cards. Of the
    /// methods here, only the next_turn branch of ApplyCardEffect sets it true again, and only when
    /// isBuilt is true.
    /// </summary>
    public bool nextTurn;
    public TMP_InputField inputName;
    /// <summary>
    /// Panel that takes a new nation's name. It is shown by take_color, convert and rebel while
    /// isCreated is false, and it is hidden by NewNation and then every frame by Update once
    /// isCreated is true.
    /// </summary>
    public GameObject NewNationInput;
    public colorPicker colPic;
    /// <summary>
    /// Holds the parallel per-nation lists (kingdom names, leaders, traits, colors, origins) that
    /// NewNation appends to, and the tile data, protected areas and forts that Draw resets at the
    /// start of each turn.
    /// </summary>
    public TilemapManager tileMan;
    /// <summary>
    /// isSplitting marks convert and rebel, which make NewNation size the new nation from
    /// brush.splitNation instead of recording a new origin. isUniting closes Draw's gate and
    /// suppresses the adjacency prompt while a pick_ally unite is pending.
    /// </summary>
    public bool isSplitting, isUniting;
    /// <summary>
    /// Scratch count from the latest CountTiles call. It is read only to compute a color power
    /// bonus right after it is set, so its value between calls means nothing.
    /// </summary>
    public int tileCount;
    /// <summary>
    /// Raised by one on each draw that passes Draw's gate, and shown by Update as the turn label.
    /// </summary>
    public int turnCount;
    int cu = 100;
    public TMP_Text turnText;
    /// <summary>
    /// isCreated is cleared by take_color, convert and rebel and set by NewNation. isBuilt and
    /// hasUnited are cleared by every draw. isBuilt gates the next_turn branch of ApplyCardEffect,
    /// and hasUnited decides whether that method's pick_ally branch shows the unite button.
    /// </summary>
    public bool isCreated, isBuilt, hasUnited;
    /// <summary>
    /// Leader pool that Start replaces according to the scene. NewNation and the on_deck card pick
    /// from it uniformly, so an entry listed twice comes up twice as often as one listed once.
    /// </summary>
    public List<string> leaderName;
    /// <summary>
    /// Filled by the constructor and sampled uniformly by NewNation and on_deck, so any weighting
    /// comes only from repeated entries.
    /// </summary>
    public List<string> leaderTrait;
    /// <summary>
    /// Filled by the constructor and sampled uniformly in the same two places as the leader traits.
    /// </summary>
    public List<string> terrainTrait;
    /// <summary>
    /// Active scene name captured in Start. It is used only to choose which leader pool is
    /// assigned.
    /// </summary>
    public string map;
    /// <summary>
    /// Cards sampled by PickRandomCard in proportion to their weight field. The constructor starts
    /// it empty, and an empty list makes PickRandomCard return null.
    /// </summary>
    public List<Card> allCards;
    // Start is called before the first frame update
    void Start()
    {
        // The scene name decides which pool below replaces leaderName. The checks are separate
        // ifs, so if several matched, the last match would win. With no match, leaderName keeps
        // whatever value it already had.
        map = SceneManager.GetActiveScene().name;
        // First of five scene checks. Its pool holds sixty entries, each listed once, so every
        // entry has the same one-in-sixty chance.
        if (map == StringTable.CachedText15())
        {
            leaderName = new List<string>
    {
        StringTable.CachedText16(),
        StringTable.CachedText17(),
        StringTable.CachedText18(),
        StringTable.CachedText19(),
        StringTable.CachedText20(),
        StringTable.CachedText21(),
        StringTable.CachedText22(),
        StringTable.CachedText23(),
        StringTable.CachedText24(),
        StringTable.CachedText25(),
        StringTable.CachedText26(),
        StringTable.CachedText27(),
        StringTable.CachedText28(),
        StringTable.CachedText29(),
        StringTable.CachedText30(),
        StringTable.CachedText31(),
        StringTable.CachedText32(),
        StringTable.CachedText33(),
        StringTable.CachedText34(),
        StringTable.CachedText35(),
        StringTable.CachedText36(),
        StringTable.CachedText37(),
        StringTable.CachedText38(),
        StringTable.CachedText39(),
        StringTable.CachedText40(),
        StringTable.CachedText41(),
        StringTable.CachedText42(),
        StringTable.CachedText43(),
        StringTable.CachedText44(),
        StringTable.CachedText45(),
        StringTable.CachedText46(),
        StringTable.CachedText47(),
        StringTable.CachedText48(),
        StringTable.CachedText49(),
        StringTable.CachedText50(),
        StringTable.CachedText51(),
        StringTable.CachedText52(),
        StringTable.CachedText53(),
        StringTable.CachedText54(),
        StringTable.CachedText55(),
        StringTable.CachedText56(),
        StringTable.CachedText57(),
        StringTable.CachedText58(),
        StringTable.CachedText59(),
        StringTable.CachedText60(),
        StringTable.CachedText61(),
        StringTable.CachedText62(),
        StringTable.CachedText63(),
        StringTable.CachedText64(),
        StringTable.CachedText65(),
        StringTable.CachedText66(),
        StringTable.CachedText67(),
        StringTable.CachedText68(),
        StringTable.CachedText69(),
        StringTable.CachedText70(),
        StringTable.CachedText71(),
        StringTable.CachedText72(),
        StringTable.CachedText73(),
        StringTable.CachedText74(),
        StringTable.CachedText75()
    };
        }
        // Second pool. It reuses several strings from the first pool, and a few entries appear
        // twice within this list, which doubles their chance in a uniform pick.
        if (map == StringTable.CachedText76())
        {
            leaderName = new List<string>
    {
        StringTable.CachedText77(),
        StringTable.CachedText78(),
        StringTable.CachedText79(),
        StringTable.CachedText80(),
        StringTable.CachedText81(),
        StringTable.CachedText82(),
        StringTable.CachedText83(),
        StringTable.CachedText84(),
        StringTable.CachedText85(),
        StringTable.CachedText86(),
        StringTable.CachedText87(),
        StringTable.CachedText88(),
        StringTable.CachedText89(),
        StringTable.CachedText90(),
        StringTable.CachedText91(),
        StringTable.CachedText92(),
        StringTable.CachedText93(),
        StringTable.CachedText94(),
        StringTable.CachedText95(),
        StringTable.CachedText96(),
        StringTable.CachedText97(),
        StringTable.CachedText98(),
        StringTable.CachedText99(),
        StringTable.CachedText100(),
        StringTable.CachedText101(),
        StringTable.CachedText102(),
        StringTable.CachedText103(),
        StringTable.CachedText104(),
        StringTable.CachedText105(),
        StringTable.CachedText106(),
        StringTable.CachedText35(),
        StringTable.CachedText107(),
        StringTable.CachedText108(),
        StringTable.CachedText109(),
        StringTable.CachedText110(),
        StringTable.CachedText111(),
        StringTable.CachedText112(),
        StringTable.CachedText113(),
        StringTable.CachedText114(),
        StringTable.CachedText115(),
        StringTable.CachedText116(),
        StringTable.CachedText117(),
        StringTable.CachedText118(),
        StringTable.CachedText119(),
        StringTable.CachedText120(),
        StringTable.CachedText121(),
        StringTable.CachedText122(),
        StringTable.CachedText123(),
        StringTable.CachedText124(),
        StringTable.CachedText125(),
        StringTable.CachedText126(),
        StringTable.CachedText127(),
        StringTable.CachedText128(),
        StringTable.CachedText129(),
        StringTable.CachedText130(),
        StringTable.CachedText131(),
        StringTable.CachedText132(),
        StringTable.CachedText133(),
        StringTable.CachedText134(),
        StringTable.CachedText135(),
        StringTable.CachedText136(),
        StringTable.CachedText137(),
        StringTable.CachedText138(),
        StringTable.CachedText139(),
        StringTable.CachedText140(),
        StringTable.CachedText141(),
        StringTable.CachedText142(),
        StringTable.CachedText143(),
        StringTable.CachedText144(),
        StringTable.CachedText109(),
        StringTable.CachedText145(),
        StringTable.CachedText146(),
        StringTable.CachedText147(),
        StringTable.CachedText148(),
        StringTable.CachedText149(),
        StringTable.CachedText150(),
        StringTable.CachedText151(),
        StringTable.CachedText152(),
        StringTable.CachedText153(),
        StringTable.CachedText154(),
        StringTable.CachedText155(),
        StringTable.CachedText156(),
        StringTable.CachedText157(),
        StringTable.CachedText158(),
        StringTable.CachedText159(),
        StringTable.CachedText160(),
        StringTable.CachedText161(),
        StringTable.CachedText162(),
        StringTable.CachedText163(),
        StringTable.CachedText164(),
        StringTable.CachedText165(),
        StringTable.CachedText166(),
        StringTable.CachedText167(),
        StringTable.CachedText168(),
        StringTable.CachedText169(),
        StringTable.CachedText170(),
        StringTable.CachedText171(),
        StringTable.CachedText172(),
        StringTable.CachedText173(),
        StringTable.CachedText174(),
        StringTable.CachedText175(),
        StringTable.CachedText176(),
        StringTable.CachedText34(),
        StringTable.CachedText177(),
        StringTable.CachedText178(),
        StringTable.CachedText57(),
        StringTable.CachedText179(),
        StringTable.CachedText180(),
        StringTable.CachedText181(),
        StringTable.CachedText182(),
        StringTable.CachedText183(),
        StringTable.CachedText184(),
        StringTable.CachedText38(),
        StringTable.CachedText185(),
        StringTable.CachedText186(),
        StringTable.CachedText187(),
        StringTable.CachedText188(),
        StringTable.CachedText189(),
        StringTable.CachedText72(),
        StringTable.CachedText190(),
        StringTable.CachedText191(),
        StringTable.CachedText192(),
        StringTable.CachedText193(),
        StringTable.CachedText194(),
        StringTable.CachedText195(),
        StringTable.CachedText196(),
        StringTable.CachedText197(),
        StringTable.CachedText198(),
        StringTable.CachedText199(),
        StringTable.CachedText200(),
        StringTable.CachedText201(),
        StringTable.CachedText202(),
        StringTable.CachedText203(),
        StringTable.CachedText204(),
        StringTable.CachedText205(),
        StringTable.CachedText206(),
        StringTable.CachedText207(),
        StringTable.CachedText208(),
        StringTable.CachedText209(),
        StringTable.CachedText25(),
        StringTable.CachedText210(),
        StringTable.CachedText211(),
        StringTable.CachedText212(),
        StringTable.CachedText213(),
        StringTable.CachedText214()
    };
        }
        // Third pool. Some entries appear twice here and others are shared with earlier pools.
        // Only this pool is in effect when this scene is active, so sharing affects nothing across
        // scenes.
        if (map == StringTable.CachedText215())
        {
            leaderName = new List<string>
    {
        StringTable.CachedText216(),
        StringTable.CachedText217(),
        StringTable.CachedText218(),
        StringTable.CachedText219(),
        StringTable.CachedText220(),
        StringTable.CachedText221(),
        StringTable.CachedText222(),
        StringTable.CachedText223(),
        StringTable.CachedText224(),
        StringTable.CachedText225(),
        StringTable.CachedText226(),
        StringTable.CachedText227(),
        StringTable.CachedText228(),
        StringTable.CachedText229(),
        StringTable.CachedText230(),
        StringTable.CachedText231(),
        StringTable.CachedText232(),
        StringTable.CachedText233(),
        StringTable.CachedText234(),
        StringTable.CachedText235(),
        StringTable.CachedText236(),
        StringTable.CachedText237(),
        StringTable.CachedText238(),
        StringTable.CachedText239(),
        StringTable.CachedText240(),
        StringTable.CachedText241(),
        StringTable.CachedText242(),
        StringTable.CachedText243(),
        StringTable.CachedText244(),
        StringTable.CachedText245(),
        StringTable.CachedText246(),
        StringTable.CachedText247(),
        StringTable.CachedText248(),
        StringTable.CachedText249(),
        StringTable.CachedText250(),
        StringTable.CachedText251(),
        StringTable.CachedText252(),
        StringTable.CachedText253(),
        StringTable.CachedText254(),
        StringTable.CachedText255(),
        StringTable.CachedText256(),
        StringTable.CachedText257(),
        StringTable.CachedText258(),
        StringTable.CachedText259(),
        StringTable.CachedText260(),
        StringTable.CachedText261(),
        StringTable.CachedText262(),
        StringTable.CachedText263(),
        StringTable.CachedText264(),
        StringTable.CachedText265(),
        StringTable.CachedText266(),
        StringTable.CachedText267(),
        StringTable.CachedText268(),
        StringTable.CachedText269(),
        StringTable.CachedText270(),
        StringTable.CachedText271(),
        StringTable.CachedText272(),
        StringTable.CachedText273(),
        StringTable.CachedText274(),
        StringTable.CachedText275(),
        StringTable.CachedText276(),
        StringTable.CachedText277(),
        StringTable.CachedText278(),
        StringTable.CachedText279(),
        StringTable.CachedText280(),
        StringTable.CachedText281(),
        StringTable.CachedText282(),
        StringTable.CachedText283(),
        StringTable.CachedText284(),
        StringTable.CachedText285(),
        StringTable.CachedText286(),
        StringTable.CachedText287(),
        StringTable.CachedText288(),
        StringTable.CachedText289(),
        StringTable.CachedText290(),
        StringTable.CachedText291(),
        StringTable.CachedText292(),
        StringTable.CachedText293(),
        StringTable.CachedText294(),
        StringTable.CachedText295(),
        StringTable.CachedText296(),
        StringTable.CachedText297(),
        StringTable.CachedText298(),
        StringTable.CachedText299(),
        StringTable.CachedText300(),
        StringTable.CachedText301(),
        StringTable.CachedText302(),
        StringTable.CachedText303(),
        StringTable.CachedText304(),
        StringTable.CachedText305(),
        StringTable.CachedText306(),
        StringTable.CachedText307(),
        StringTable.CachedText308(),
        StringTable.CachedText309(),
        StringTable.CachedText310(),
        StringTable.CachedText311(),
        StringTable.CachedText312(),
        StringTable.CachedText313(),
        StringTable.CachedText314(),
        StringTable.CachedText315(),
        StringTable.CachedText316(),
        StringTable.CachedText317(),
        StringTable.CachedText318(),
        StringTable.CachedText319(),
        StringTable.CachedText320(),
        StringTable.CachedText321(),
        StringTable.CachedText322(),
        StringTable.CachedText323(),
        StringTable.CachedText324(),
        StringTable.CachedText325(),
        StringTable.CachedText326(),
        StringTable.CachedText327(),
        StringTable.CachedText328(),
        StringTable.CachedText329(),
        StringTable.CachedText330(),
        StringTable.CachedText331(),
        StringTable.CachedText332(),
        StringTable.CachedText333(),
        StringTable.CachedText334(),
        StringTable.CachedText335(),
        StringTable.CachedText336(),
        StringTable.CachedText337(),
        StringTable.CachedText338(),
        StringTable.CachedText339(),
        StringTable.CachedText340(),
        StringTable.CachedText341(),
        StringTable.CachedText337(),
        StringTable.CachedText342(),
        StringTable.CachedText343(),
        StringTable.CachedText344(),
        StringTable.CachedText345(),
        StringTable.CachedText346(),
        StringTable.CachedText347(),
        StringTable.CachedText348(),
        StringTable.CachedText349(),
        StringTable.CachedText350(),
        StringTable.CachedText351(),
        StringTable.CachedText352(),
        StringTable.CachedText353(),
        StringTable.CachedText354(),
        StringTable.CachedText355(),
        StringTable.CachedText356(),
        StringTable.CachedText357(),
        StringTable.CachedText358(),
        StringTable.CachedText359(),
        StringTable.CachedText360(),
        StringTable.CachedText361(),
        StringTable.CachedText362(),
        StringTable.CachedText363(),
        StringTable.CachedText364(),
        StringTable.CachedText365(),
        StringTable.CachedText366(),
        StringTable.CachedText367(),
        StringTable.CachedText368(),
        StringTable.CachedText369(),
        StringTable.CachedText370(),
        StringTable.CachedText371(),
        StringTable.CachedText372(),
        StringTable.CachedText373(),
        StringTable.CachedText374(),
        StringTable.CachedText375(),
        StringTable.CachedText376(),
        StringTable.CachedText377(),
        StringTable.CachedText378(),
        StringTable.CachedText379(),
        StringTable.CachedText380(),
        StringTable.CachedText381(),
        StringTable.CachedText382(),
        StringTable.CachedText383(),
        StringTable.CachedText384(),
        StringTable.CachedText385(),
        StringTable.CachedText386(),
        StringTable.CachedText387(),
        StringTable.CachedText388(),
        StringTable.CachedText111(),
        StringTable.CachedText389(),
        StringTable.CachedText390(),
        StringTable.CachedText391(),
        StringTable.CachedText392(),
        StringTable.CachedText112(),
        StringTable.CachedText393(),
        StringTable.CachedText394(),
        StringTable.CachedText395(),
        StringTable.CachedText87(),
        StringTable.CachedText396(),
        StringTable.CachedText397(),
        StringTable.CachedText398(),
        StringTable.CachedText113(),
        StringTable.CachedText399(),
        StringTable.CachedText400(),
        StringTable.CachedText401(),
        StringTable.CachedText402(),
        StringTable.CachedText403(),
        StringTable.CachedText404(),
        StringTable.CachedText405(),
        StringTable.CachedText406(),
        StringTable.CachedText407(),
        StringTable.CachedText390(),
        StringTable.CachedText408(),
        StringTable.CachedText409(),
        StringTable.CachedText410(),
        StringTable.CachedText395(),
        StringTable.CachedText411(),
        StringTable.CachedText412(),
        StringTable.CachedText413(),
        StringTable.CachedText115(),
        StringTable.CachedText414(),
        StringTable.CachedText415(),
        StringTable.CachedText416(),
        StringTable.CachedText417(),
        StringTable.CachedText418(),
        StringTable.CachedText419(),
        StringTable.CachedText420(),
        StringTable.CachedText421(),
        StringTable.CachedText422(),
        StringTable.CachedText423(),
        StringTable.CachedText424(),
        StringTable.CachedText425(),
        StringTable.CachedText426(),
        StringTable.CachedText427(),
        StringTable.CachedText428(),
        StringTable.CachedText429(),
        StringTable.CachedText421(),
        StringTable.CachedText430(),
        StringTable.CachedText431(),
        StringTable.CachedText432(),
        StringTable.CachedText433(),
        StringTable.CachedText434(),
        StringTable.CachedText435(),
        StringTable.CachedText436(),
        StringTable.CachedText437(),
        StringTable.CachedText438()
    };
        }
        // Fourth pool, built largely from entries of the earlier pools. Repeats within it raise
        // those entries' odds, since the index is drawn uniformly over the whole list.
        if (map == StringTable.CachedText439())
        {
            leaderName = new List<string>
    {
        StringTable.CachedText440(),
        StringTable.CachedText441(),
        StringTable.CachedText442(),
        StringTable.CachedText443(),
        StringTable.CachedText444(),
        StringTable.CachedText445(),
        StringTable.CachedText446(),
        StringTable.CachedText447(),
        StringTable.CachedText448(),
        StringTable.CachedText449(),
        StringTable.CachedText450(),
        StringTable.CachedText451(),
        StringTable.CachedText452(),
        StringTable.CachedText453(),
        StringTable.CachedText454(),
        StringTable.CachedText455(),
        StringTable.CachedText456(),
        StringTable.CachedText457(),
        StringTable.CachedText458(),
        StringTable.CachedText459(),
        StringTable.CachedText460(),
        StringTable.CachedText461(),
        StringTable.CachedText462(),
        StringTable.CachedText463(),
        StringTable.CachedText464(),
        StringTable.CachedText465(),
        StringTable.CachedText466(),
        StringTable.CachedText467(),
        StringTable.CachedText468(),
        StringTable.CachedText469(),
        StringTable.CachedText470(),
        StringTable.CachedText471(),
        StringTable.CachedText472(),
        StringTable.CachedText17(),
        StringTable.CachedText18(),
        StringTable.CachedText60(),
        StringTable.CachedText473(),
        StringTable.CachedText44(),
        StringTable.CachedText57(),
        StringTable.CachedText22(),
        StringTable.CachedText474(),
        StringTable.CachedText475(),
        StringTable.CachedText476(),
        StringTable.CachedText477(),
        StringTable.CachedText478(),
        StringTable.CachedText479(),
        StringTable.CachedText480(),
        StringTable.CachedText481(),
        StringTable.CachedText482(),
        StringTable.CachedText483(),
        StringTable.CachedText484(),
        StringTable.CachedText485(),
        StringTable.CachedText486(),
        StringTable.CachedText461(),
        StringTable.CachedText487(),
        StringTable.CachedText488(),
        StringTable.CachedText489(),
        StringTable.CachedText490(),
        StringTable.CachedText491(),
        StringTable.CachedText492(),
        StringTable.CachedText493(),
        StringTable.CachedText494(),
        StringTable.CachedText64(),
        StringTable.CachedText495(),
        StringTable.CachedText496(),
        StringTable.CachedText497(),
        StringTable.CachedText498(),
        StringTable.CachedText499(),
        StringTable.CachedText500(),
        StringTable.CachedText501(),
        StringTable.CachedText502(),
        StringTable.CachedText503(),
        StringTable.CachedText504(),
        StringTable.CachedText505(),
        StringTable.CachedText487(),
        StringTable.CachedText506(),
        StringTable.CachedText507(),
        StringTable.CachedText491(),
        StringTable.CachedText486(),
        StringTable.CachedText508(),
        StringTable.CachedText509(),
        StringTable.CachedText510(),
        StringTable.CachedText511(),
        StringTable.CachedText512(),
        StringTable.CachedText513(),
        StringTable.CachedText514(),
        StringTable.CachedText515(),
        StringTable.CachedText516(),
        StringTable.CachedText517(),
        StringTable.CachedText518(),
        StringTable.CachedText519(),
        StringTable.CachedText520(),
        StringTable.CachedText521(),
        StringTable.CachedText522(),
        StringTable.CachedText156(),
        StringTable.CachedText111(),
        StringTable.CachedText109(),
        StringTable.CachedText137(),
        StringTable.CachedText523(),
        StringTable.CachedText139(),
        StringTable.CachedText136(),
        StringTable.CachedText134(),
        StringTable.CachedText389(),
        StringTable.CachedText524(),
        StringTable.CachedText525(),
        StringTable.CachedText526(),
        StringTable.CachedText527(),
        StringTable.CachedText528(),
        StringTable.CachedText529(),
        StringTable.CachedText530(),
        StringTable.CachedText531(),
        StringTable.CachedText532(),
        StringTable.CachedText533(),
        StringTable.CachedText534(),
        StringTable.CachedText113(),
        StringTable.CachedText115(),
        StringTable.CachedText87(),
        StringTable.CachedText389(),
        StringTable.CachedText399(),
        StringTable.CachedText535(),
        StringTable.CachedText536(),
        StringTable.CachedText537(),
        StringTable.CachedText214(),
        StringTable.CachedText77(),
        StringTable.CachedText78(),
        StringTable.CachedText79(),
        StringTable.CachedText80(),
        StringTable.CachedText538(),
        StringTable.CachedText81(),
        StringTable.CachedText82(),
        StringTable.CachedText539(),
        StringTable.CachedText83(),
        StringTable.CachedText540(),
        StringTable.CachedText541(),
        StringTable.CachedText542(),
        StringTable.CachedText91(),
        StringTable.CachedText543(),
        StringTable.CachedText544(),
        StringTable.CachedText545(),
        StringTable.CachedText546(),
        StringTable.CachedText95(),
        StringTable.CachedText93(),
        StringTable.CachedText547(),
        StringTable.CachedText548(),
        StringTable.CachedText549(),
        StringTable.CachedText550(),
        StringTable.CachedText551(),
        StringTable.CachedText552(),
        StringTable.CachedText553(),
        StringTable.CachedText554(),
        StringTable.CachedText555(),
        StringTable.CachedText556(),
        StringTable.CachedText468(),
        StringTable.CachedText557(),
        StringTable.CachedText558(),
        StringTable.CachedText559(),
        StringTable.CachedText560(),
        StringTable.CachedText561(),
        StringTable.CachedText562(),
        StringTable.CachedText563(),
        StringTable.CachedText564(),
        StringTable.CachedText565(),
        StringTable.CachedText566(),
        StringTable.CachedText567(),
        StringTable.CachedText568(),
        StringTable.CachedText569(),
        StringTable.CachedText570(),
        StringTable.CachedText571(),
        StringTable.CachedText572(),
        StringTable.CachedText573(),
        StringTable.CachedText574(),
        StringTable.CachedText575(),
        StringTable.CachedText576(),
        StringTable.CachedText577(),
        StringTable.CachedText578(),
        StringTable.CachedText579(),
        StringTable.CachedText580(),
        StringTable.CachedText581(),
        StringTable.CachedText582(),
        StringTable.CachedText583(),
        StringTable.CachedText584(),
        StringTable.CachedText585(),
        StringTable.CachedText586(),
        StringTable.CachedText34(),
        StringTable.CachedText178(),
        StringTable.CachedText177(),
        StringTable.CachedText587(),
        StringTable.CachedText588(),
        StringTable.CachedText57(),
        StringTable.CachedText589(),
        StringTable.CachedText590(),
        StringTable.CachedText182(),
        StringTable.CachedText183(),
        StringTable.CachedText188(),
        StringTable.CachedText591(),
        StringTable.CachedText38(),
        StringTable.CachedText16(),
        StringTable.CachedText186(),
        StringTable.CachedText592(),
        StringTable.CachedText509(),
        StringTable.CachedText189(),
        StringTable.CachedText593(),
        StringTable.CachedText594(),
        StringTable.CachedText595(),
        StringTable.CachedText596(),
        StringTable.CachedText597(),
        StringTable.CachedText598(),
        StringTable.CachedText599(),
        StringTable.CachedText600(),
        StringTable.CachedText601(),
        StringTable.CachedText602(),
        StringTable.CachedText603(),
        StringTable.CachedText604(),
        StringTable.CachedText605(),
        StringTable.CachedText606(),
        StringTable.CachedText607(),
        StringTable.CachedText608(),
        StringTable.CachedText609(),
        StringTable.CachedText610(),
        StringTable.CachedText611(),
        StringTable.CachedText612(),
        StringTable.CachedText613(),
        StringTable.CachedText614(),
        StringTable.CachedText615(),
        StringTable.CachedText568(),
        StringTable.CachedText616(),
        StringTable.CachedText617(),
        StringTable.CachedText618(),
        StringTable.CachedText619(),
        StringTable.CachedText620(),
        StringTable.CachedText621(),
        StringTable.CachedText622(),
        StringTable.CachedText623(),
        StringTable.CachedText624(),
        StringTable.CachedText625(),
        StringTable.CachedText626(),
        StringTable.CachedText627(),
        StringTable.CachedText628(),
        StringTable.CachedText629(),
        StringTable.CachedText630(),
        StringTable.CachedText631(),
        StringTable.CachedText632(),
        StringTable.CachedText633(),
        StringTable.CachedText159(),
        StringTable.CachedText160(),
        StringTable.CachedText634(),
        StringTable.CachedText165(),
        StringTable.CachedText635(),
        StringTable.CachedText636(),
        StringTable.CachedText637(),
        StringTable.CachedText167(),
        StringTable.CachedText179(),
        StringTable.CachedText638(),
        StringTable.CachedText169(),
        StringTable.CachedText170(),
        StringTable.CachedText171(),
        StringTable.CachedText172(),
        StringTable.CachedText173(),
        StringTable.CachedText174(),
        StringTable.CachedText175(),
        StringTable.CachedText176(),
        StringTable.CachedText157(),
        StringTable.CachedText639(),
        StringTable.CachedText640(),
        StringTable.CachedText641(),
        StringTable.CachedText642(),
        StringTable.CachedText643(),
        StringTable.CachedText644(),
        StringTable.CachedText645(),
        StringTable.CachedText646(),
        StringTable.CachedText647(),
        StringTable.CachedText648(),
        StringTable.CachedText649(),
        StringTable.CachedText650(),
        StringTable.CachedText647(),
        StringTable.CachedText651(),
        StringTable.CachedText652(),
        StringTable.CachedText653(),
        StringTable.CachedText654(),
        StringTable.CachedText655(),
        StringTable.CachedText656(),
        StringTable.CachedText657(),
        StringTable.CachedText206(),
        StringTable.CachedText658(),
        StringTable.CachedText659(),
        StringTable.CachedText660(),
        StringTable.CachedText661(),
        StringTable.CachedText165(),
        StringTable.CachedText662(),
        StringTable.CachedText663(),
        StringTable.CachedText664(),
        StringTable.CachedText665(),
        StringTable.CachedText35(),
        StringTable.CachedText25(),
        StringTable.CachedText666(),
        StringTable.CachedText207(),
        StringTable.CachedText212(),
        StringTable.CachedText667(),
        StringTable.CachedText668(),
        StringTable.CachedText662(),
        StringTable.CachedText663(),
        StringTable.CachedText211(),
        StringTable.CachedText149(),
        StringTable.CachedText146(),
        StringTable.CachedText669(),
        StringTable.CachedText670(),
        StringTable.CachedText671(),
        StringTable.CachedText672(),
        StringTable.CachedText673(),
        StringTable.CachedText674(),
        StringTable.CachedText675(),
        StringTable.CachedText153(),
        StringTable.CachedText676(),
        StringTable.CachedText155(),
        StringTable.CachedText536(),
        StringTable.CachedText111(),
        StringTable.CachedText154(),
        StringTable.CachedText677(),
        StringTable.CachedText678(),
        StringTable.CachedText679(),
        StringTable.CachedText680(),
        StringTable.CachedText157()
    };
        }
        // Fifth pool. Its seventy entries are each listed once and none are shared with the other
        // pools.
        if (map == StringTable.CachedText681())
        {
            leaderName = new List<string>
    {
        StringTable.CachedText682(),
        StringTable.CachedText683(),
        StringTable.CachedText684(),
        StringTable.CachedText685(),
        StringTable.CachedText686(),
        StringTable.CachedText687(),
        StringTable.CachedText688(),
        StringTable.CachedText689(),
        StringTable.CachedText690(),
        StringTable.CachedText691(),
        StringTable.CachedText692(),
        StringTable.CachedText693(),
        StringTable.CachedText694(),
        StringTable.CachedText695(),
        StringTable.CachedText696(),
        StringTable.CachedText697(),
        StringTable.CachedText698(),
        StringTable.CachedText699(),
        StringTable.CachedText700(),
        StringTable.CachedText701(),
        StringTable.CachedText702(),
        StringTable.CachedText703(),
        StringTable.CachedText704(),
        StringTable.CachedText705(),
        StringTable.CachedText706(),
        StringTable.CachedText707(),
        StringTable.CachedText708(),
        StringTable.CachedText709(),
        StringTable.CachedText710(),
        StringTable.CachedText711(),
        StringTable.CachedText712(),
        StringTable.CachedText713(),
        StringTable.CachedText714(),
        StringTable.CachedText715(),
        StringTable.CachedText716(),
        StringTable.CachedText717(),
        StringTable.CachedText718(),
        StringTable.CachedText719(),
        StringTable.CachedText720(),
        StringTable.CachedText721(),
        StringTable.CachedText722(),
        StringTable.CachedText723(),
        StringTable.CachedText724(),
        StringTable.CachedText725(),
        StringTable.CachedText726(),
        StringTable.CachedText727(),
        StringTable.CachedText728(),
        StringTable.CachedText729(),
        StringTable.CachedText730(),
        StringTable.CachedText731(),
        StringTable.CachedText732(),
        StringTable.CachedText733(),
        StringTable.CachedText734(),
        StringTable.CachedText735(),
        StringTable.CachedText736(),
        StringTable.CachedText737(),
        StringTable.CachedText738(),
        StringTable.CachedText739(),
        StringTable.CachedText740(),
        StringTable.CachedText741(),
        StringTable.CachedText742(),
        StringTable.CachedText743(),
        StringTable.CachedText744(),
        StringTable.CachedText745(),
        StringTable.CachedText746(),
        StringTable.CachedText747(),
        StringTable.CachedText748(),
        StringTable.CachedText749(),
        StringTable.CachedText750(),
        StringTable.CachedText751()
    };
        }
    }

    /// <summary>
    /// Runs every frame. Because the name panel is hidden every frame while isCreated is true, a
    /// card that needs the panel must clear isCreated first, which take_color, convert and rebel do
    /// in Draw.
    /// </summary>
    void Update()
    {
        // The label is rebuilt every frame, so a change to turnCount from anywhere shows up on the
        // next frame.
        turnText.text = "Turn: " + turnCount.ToString();
        if (isCreated)
        {
            NewNationInput.gameObject.SetActive(false);

        }
        // Prompts appear only while a draw is awaited. When nextTurn is false, cardText keeps
        // whatever text Draw or ApplyCardEffect last wrote.
        if (nextTurn)
        {
            // A nation is chosen and no unite is pending, so the prompt asks the player to paint
            // next to their own tiles.
            if (brush.nationSelected && !isUniting)
            {
                cardText.text = "Choose a tile adjacent to your nation or your previous actions!";
            }
            if (!brush.nationSelected)
            {
                // With no nation selected, the on_deck card gets the origin prompt and any other
                // card name gets the ruler prompt.
                if (cardName == "on_deck")
                {
                    cardText.text = "You haven't started playing your nation. Choose an origin!";
                }
                else
                {
                    cardText.text = "Pick one of the 6 rulers to start playing as them!";
                }
            }
        }
        // The space key is the only draw input here. Draw applies its own gate, so pressing space
        // while the gate is closed changes nothing.
        if (Input.GetKeyDown(KeyCode.Space))
        {
            Draw();
        }


    }
    /// <summary>
    /// Founds a nation from the name panel. It appends one random leader, leader trait and terrain
    /// trait, plus the typed name and the picker's current color, to the manager's lists, then
    /// starts the brush routine that lets the nation paint. The brush's pickedLeader and
    /// selectedNation are set to the new last indexes, so the manager's lists must stay in step for
    /// those indexes to name the same nation.
    /// </summary>
    public void NewNation()
    {
        // Random.Range with int arguments excludes the upper bound, so every index from 0 to
        // Count-1 can come up. An empty pool makes the index invalid and the lookup throws.
        tileMan.leaderNames.Add(leaderName[Random.Range(0, leaderName.Count)]);
        tileMan.leaderTraits.Add(leaderTrait[Random.Range(0, leaderTrait.Count)]);
        tileMan.terrainTraits.Add(terrainTrait[Random.Range(0, terrainTrait.Count)]);
        // The name is stored exactly as typed. An empty or repeated name is not checked here.
        tileMan.kingdomNames.Add(inputName.text);
        NewNationInput.gameObject.SetActive(false);
        tileMan.kingdomColors.Add(colPic.currColor);
        brush.nationSelected = true;
        // Without a split, the nation also becomes an origin. selectedOrigin points at the origin
        // just added, and the nation gains a full maxPower on top of any power left over.
        if (!isSplitting)
        {
            tileMan.originNames.Add(inputName.text);
            tileMan.originColors.Add(colPic.currColor);
            // The leftover colorPower is kept and maxPower is added to it, so unspent power
            // carries over into the new nation.
            brush.colorPower = brush.colorPower + brush.maxPower;
            brush.currCoroutine = brush.StartCoroutine(brush.PaintScoredRoutine());
            brush.selectedOrigin = tileMan.originNames.Count - 1;
        }
        else
        {

            // A split nation's power comes from the size of brush.splitNation, counted before any
            // painting. convert adds half and rebel a quarter, both by integer division, so a
            // 9-tile nation gives 4 or 2.
            tileCount = tileMan.CountTiles(brush.splitNation);
            if (cardName == "convert")
            {
                brush.colorPower = brush.colorPower + tileCount / 2;
            }
            if (cardName == "rebel")
            {
                brush.colorPower = brush.colorPower + tileCount / 4;
            }
            // Split nations paint with PaintRoutine, not PaintScoredRoutine, which matches the
            // resumed convert and rebel branches in ApplyCardEffect.
            brush.currCoroutine = brush.StartCoroutine(brush.PaintRoutine());
        }
        // These are set after the appends so that both indexes name the entries just added. Draw's
        // on_deck card later rewrites the leader entries at pickedLeader.
        brush.pickedLeader = tileMan.leaderNames.Count - 1;
        brush.selectedNation = tileMan.kingdomNames.Count - 1;
        // Marks the panel as done. Update then hides it every frame, and the take_color, convert
        // and rebel branches of ApplyCardEffect resume painting instead of reopening it.
        isCreated = true;
    }
    /// <summary>
    /// Re-runs the current card's effect without drawing. It leaves turnCount and tile protection
    /// alone, and it changes nextTurn only in the on_deck and next_turn branches. The brush cards
    /// restart a routine without adding color power: scored painting while power is above zero,
    /// PickRoutine at zero or below.
    /// </summary>
    public void ApplyCardEffect()
    {
        if (cardName == "brush_think")
        {
            isSplitting = false;
            cardText.text = "Raise your color power. Choose a tile that doesn't belong to another nation!";
            // This check is repeated in every brush branch. Painting continues while power
            // remains, and an exhausted brush is switched to picking rather than left painting.
            if (brush.colorPower > 0)
            {
                brush.currCoroutine = brush.StartCoroutine(brush.PaintScoredRoutine());
            }
            else if (brush.colorPower <= 0)
            {
                brush.currCoroutine = brush.StartCoroutine(brush.PickRoutine());
            }
        }
        if (cardName == "brush_harden")
        {
            isSplitting = false;
            cardText.text = "Raises your color power by 5 (not counting max), to do it multiple times.";
            if (brush.colorPower > 0)
            {
                brush.currCoroutine = brush.StartCoroutine(brush.PaintScoredRoutine());
            }
            else if (brush.colorPower <= 0)
            {
                brush.currCoroutine = brush.StartCoroutine(brush.PickRoutine());
            }
        }
        if (cardName == "brush_protect")
        {
            isSplitting = false;
            cardText.text = "Next time an enemy tries to steal your tile, they'll fail!";
            if (brush.colorPower > 0)
            {
                brush.currCoroutine = brush.StartCoroutine(brush.PaintScoredRoutine());
            }
            else if (brush.colorPower <= 0)
            {
                brush.currCoroutine = brush.StartCoroutine(brush.PickRoutine());
            }
        }
        // take_color reopens the name panel with a cleared field until NewNation has run. After
        // that it resumes painting for the existing nation with the same power check as the brush
        // cards.
        if (cardName == "take_color")
        {

            if (!isCreated)
            {
                inputName.text = null;
                NewNationInput.gameObject.SetActive(true);
            }
            else if (isCreated)
            {
                NewNationInput.gameObject.SetActive(false);
                // Setting nationSelected here restores one half of Draw's gate for a nation that
                // already exists.
                brush.nationSelected = true;
                if (brush.colorPower > 0)
                {
                    brush.currCoroutine = brush.StartCoroutine(brush.PaintScoredRoutine());
                }
                else if (brush.colorPower <= 0)
                {
                    brush.currCoroutine = brush.StartCoroutine(brush.PickRoutine());
                }

            }
            isSplitting = false;
            cardText.text = "Who gets to be a kingdom?";
        }
        // convert and rebel differ from take_color in two ways. They record brush.selectedNation
        // as splitNation before the panel opens, and NewNation later counts that nation's tiles.
        // Once created, they resume with PaintRoutine instead of the scored routine.
        if (cardName == "convert")
        {
            cardText.text = "Choose a nation to convert into your own!";
            isSplitting = true;
            if (!isCreated)
            {
                inputName.text = null;
                NewNationInput.gameObject.SetActive(true);
                brush.splitNation = brush.selectedNation;
            }
            else if (isCreated)
            {
                NewNationInput.gameObject.SetActive(false);
                brush.nationSelected = true;
                if (brush.colorPower > 0)
                {
                    brush.currCoroutine = brush.StartCoroutine(brush.PaintRoutine());
                }
                else if (brush.colorPower <= 0)
                {
                    brush.currCoroutine = brush.StartCoroutine(brush.PickRoutine());
                }

            }
        }
        if (cardName == "rebel")
        {
            cardText.text = "Choose a nation to split off your own separate nation from!";
            isSplitting = true;
            if (!isCreated)
            {
                inputName.text = null;
                NewNationInput.gameObject.SetActive(true);
                brush.splitNation = brush.selectedNation;
            }
            else if (isCreated)
            {
                NewNationInput.gameObject.SetActive(false);
                brush.nationSelected = true;
                if (brush.colorPower > 0)
                {
                    brush.currCoroutine = brush.StartCoroutine(brush.PaintRoutine());
                }
                else if (brush.colorPower <= 0)
                {
                    brush.currCoroutine = brush.StartCoroutine(brush.PickRoutine());
                }

            }
        }
        if (cardName == "pick_ally")
        {
            // As in next_turn, the brush's running routine stops first, so no stale one outlives
            // the next draw.
            brush.StopCoroutine(brush.currCoroutine);
            // Uniting needs more than two entries in the manager's kingdom list. With exactly two
            // the fallback runs, giving a plain boost of maxPower and scored painting.
            if (tileMan.kingdomNames.Count > 2)
            {
                isUniting = true;
                cardText.text = "Unite with another nation by selecting another nation's tile! You'll take control of that nation, and your nation will become one with them!";
                brush.currCoroutine = brush.StartCoroutine(brush.PickRoutine());
                // hasUnited is cleared by every draw. Once it is set, re-applying the card keeps
                // the unite button hidden.
                if (!hasUnited)
                {
                    brush.uniteButton.SetActive(true);
                }
                if (hasUnited)
                {
                    brush.uniteButton.SetActive(false);
                }
            }
            else
            {
                // This fallback matches the one in Draw, except that nextTurn is not touched here.
                isSplitting = false;
                cardText.text = "Raise your color power. Choose a tile that doesn't belong to another nation!";
                brush.colorPower = brush.colorPower + brush.maxPower;
                brush.currCoroutine = brush.StartCoroutine(brush.PaintScoredRoutine());
            }


        }
        // Returns to nation choice. The selection goes back to index 0, and clearing both nextTurn
        // and nationSelected closes Draw's gate until both are set again.
        if (cardName == "on_deck")
        {
            brush.selectedNation = 0;
            nextTurn = false;
            brush.nationSelected = false;
            brush.currCoroutine = brush.StartCoroutine(brush.PickRoutine());
        }

        if (cardName == "next_turn")
        {
            // The turn advances only after a castle or fort has been built. Otherwise the brush is
            // cleared and the player is reminded. Either way the brush's running routine (the
            // drawn card's erasing one) stops first, so it does not erase in a later turn.
            brush.StopCoroutine(brush.currCoroutine);
            if (isBuilt)
            {
                nextTurn = true;
                brush.currCoroutine = brush.StartCoroutine(brush.PickRoutine());
            }
            else if (!isBuilt)
            {
                cardText.text = "Make sure to build a castle or fort with a leader in command before ending your turn!";
                nextTurn = false;
                brush.currCoroutine = brush.StartCoroutine(brush.ClearRoutine());
            }

        }

    }
    /// <summary>
    /// Weighted pick: sums every weight, rolls a float between zero and that total, then walks the
    /// list until the running sum passes the roll. For weights 1 and 3 the total is 4. A roll of
    /// 0.5 returns the first card, and a roll of 2.0 passes the first sum of 1 and returns the
    /// second at a sum of 4.
    /// </summary>
    public Card PickRandomCard()
    {
        // Negative weights are summed as well and lower the total along with the chances of every
        // card.
        float totalWeight = 0f;
        foreach (Card card in allCards)
        {
            totalWeight += card.weight;
        }
        // Random.Range with float arguments can return the upper bound itself; a roll equal to
        // totalWeight goes to the card whose weight reaches the total.
        float rand = Random.Range(0f, totalWeight);
        float cumulative = 0f;
        foreach (Card card in allCards)
        {
            cumulative += card.weight;
            // With non-negative weights, a zero-weight card never wins: its running sum equals the
            // previous card's, which would already have returned. The positive-weight test stops a
            // trailing zero-weight card from taking a roll equal to the total.
            if (rand < cumulative || (card.weight > 0f && cumulative >= totalWeight))
            {
                return card;
            }
        }
        // Reached when allCards is empty or when every weight is zero or negative. Draw
        // dereferences the result without a check.
        return null;
    }

    /// <summary>
    /// Advances one turn. It clears the per-turn flags, raises turnCount, picks a weighted card,
    /// stops the brush's routine and resets tile protection, then applies the card. The gate needs
    /// nextTurn and a selected nation with no unite pending. Most cards clear nextTurn, so a second
    /// press does nothing until something reopens the gate.
    /// </summary>
    public void Draw()
    {
        if (nextTurn && brush.nationSelected && !isUniting)
        {
            cardName = null;
            hasUnited = false;
            // isBuilt starts false every turn, so the next_turn branch of ApplyCardEffect refuses
            // to end the turn until it is set again.
            isBuilt = false;
            // The turn number rises before the card is known, so draws of next_turn and on_deck
            // count as turns too.
            turnCount = turnCount + 1;
            Card c = PickRandomCard();

            cardName = c.cardName;

            // Each card path that starts a routine stores it in currCoroutine, so stopping it here
            // ends the previous card's routine. take_color, convert and rebel then leave the brush
            // idle until NewNation starts a new routine.
            brush.StopCoroutine(brush.currCoroutine);
            // Protection is cleared on every recorded protected position, creating an entry where
            // the dictionary has none. Protection therefore lasts until the next draw unless the
            // fort pass below restores it.
            foreach (Vector3Int tilePos in tileMan.protectedAreas)
            {
                // When the key is missing, TryGetValue leaves data at its default. A new TileData
                // is created and stored before the flag is written, so every protected position
                // ends up with an entry.
                if (!tileMan.tileDataDict.TryGetValue(tilePos, out TileData data))
                {
                    data = new TileData();
                    tileMan.tileDataDict[tilePos] = data;
                }
                data.isProtected = false;

            }
            // Each fort is passed to ProtectFort with the kingdom index stored on its own tile. A
            // position with no data gets a fresh TileData and so passes that type's default kingdom
            // index.
            foreach (Vector3Int fortPos in tileMan.fortLocations)
            {
                if (!tileMan.tileDataDict.TryGetValue(fortPos, out TileData data))
                {
                    data = new TileData();
                    tileMan.tileDataDict[fortPos] = data;
                }
                tileMan.ProtectFort(fortPos, data.kingdomIndex);

            }
            // brush_think adds a full maxPower plus one point for every five tiles the current
            // nation owns, using integer division. With maxPower 10 and 12 tiles it adds 10 + 2 =
            // 12.
            if (c.cardName == "brush_think")
            {
                isSplitting = false;
                cardText.text = "Raise your color power. Choose a tile that doesn't belong to another nation!";
                nextTurn = false;
                tileCount = tileMan.CountTiles(brush.selectedNation);
                brush.colorPower = brush.colorPower + brush.maxPower + tileCount / 5;
                brush.currCoroutine = brush.StartCoroutine(brush.PaintScoredRoutine());
            }
            if (c.cardName == "brush_harden")
            {
                isSplitting = false;
                cardText.text = "Raises your color power by 5 (not counting max), to do it multiple times.";
                nextTurn = false;
                tileCount = tileMan.CountTiles(brush.selectedNation);
                // Adds half of maxPower plus the tile bonus. With maxPower 10 and 12 tiles that is
                // 5 + 2 = 7. The 2f divisor keeps the half fractional, so a maxPower of 5
                // contributes 2.5.
                brush.colorPower = brush.colorPower + (brush.maxPower / 2f) + tileCount / 5;
                brush.currCoroutine = brush.StartCoroutine(brush.PaintScoredRoutine());

            }
            if (c.cardName == "brush_protect")
            {
                isSplitting = false;
                cardText.text = "Next time an enemy tries to steal your tile, they'll fail!";
                nextTurn = false;
                tileCount = tileMan.CountTiles(brush.selectedNation);
                // Adds a quarter of maxPower plus the tile bonus. With maxPower 10 and 12 tiles
                // that is 2.5 + 2 = 4.5.
                brush.colorPower = brush.colorPower + (brush.maxPower / 4f) + tileCount / 5;
                brush.currCoroutine = brush.StartCoroutine(brush.PaintScoredRoutine());

            }
            // take_color clears isCreated so that Update stops hiding the name panel. No brush
            // routine starts until NewNation runs.
            if (c.cardName == "take_color")
            {
                isCreated = false;
                isSplitting = false;
                cardText.text = "Who gets to be a kingdom?";
                inputName.text = null;
                NewNationInput.gameObject.SetActive(true);
                nextTurn = false;
            }
            // convert records the current nation as splitNation. NewNation later counts that
            // nation's tiles and adds half of them as power.
            if (c.cardName == "convert")
            {
                isCreated = false;
                cardText.text = "Choose a nation to convert into your own!";
                inputName.text = null;
                NewNationInput.gameObject.SetActive(true);
                nextTurn = false;
                isSplitting = true;
                brush.splitNation = brush.selectedNation;
            }
            // rebel sets up the same state as convert. The difference shows in NewNation, which
            // adds a quarter of splitNation's tiles as power instead of half.
            if (c.cardName == "rebel")
            {
                isCreated = false;
                cardText.text = "Choose a nation to split off your own separate nation from!";
                inputName.text = null;
                NewNationInput.gameObject.SetActive(true);
                nextTurn = false;
                isSplitting = true;
                brush.splitNation = brush.selectedNation;
            }
            // With more than two kingdoms, unite mode starts. isUniting closes Draw's gate while
            // nextTurn stays true, and the button is shown without a check because hasUnited was
            // cleared earlier in this draw.
            if (c.cardName == "pick_ally")
            {
                if (tileMan.kingdomNames.Count > 2)
                {
                    isUniting = true;
                    cardText.text = "Unite with another nation by selecting another nation's tile! You'll take control of that nation, and your nation will become one with them!";
                    brush.currCoroutine = brush.StartCoroutine(brush.PickRoutine());
                    brush.uniteButton.SetActive(true);
                }
                else
                {
                    // Fallback for two or fewer kingdoms: a full maxPower boost, without the tile
                    // bonus that brush_think adds.
                    isSplitting = false;
                    cardText.text = "Raise your color power. Choose a tile that doesn't belong to another nation!";
                    brush.colorPower = brush.colorPower + brush.maxPower;
                    nextTurn = false;
                    brush.currCoroutine = brush.StartCoroutine(brush.PaintScoredRoutine());
                }


            }
            // on_deck rerolls the leader, leader trait and terrain trait stored at
            // brush.pickedLeader, which must be a valid index into all three manager lists. It
            // then returns selection to nation 0 and leaves nextTurn set.
            if (c.cardName == "on_deck")
            {
                cardText.text = "Nation choosing moment!";
                tileMan.leaderNames[brush.pickedLeader] = leaderName[Random.Range(0, leaderName.Count)];
                tileMan.leaderTraits[brush.pickedLeader] = leaderTrait[Random.Range(0, leaderTrait.Count)];
                tileMan.terrainTraits[brush.pickedLeader] = terrainTrait[Random.Range(0, terrainTrait.Count)];
                brush.selectedNation = 0;
                brush.currCoroutine = brush.StartCoroutine(brush.PickRoutine());
            }

            // Drawing next_turn does not end the turn. It clears nextTurn and starts ClearRoutine,
            // and the gate reopens through the next_turn branch of ApplyCardEffect once isBuilt is
            // true.
            if (c.cardName == "next_turn")
            {
                cardText.text = "Make sure to build a castle or fort with a leader in command before ending your turn!";
                nextTurn = false;
                brush.currCoroutine = brush.StartCoroutine(brush.ClearRoutine());

            }

        }


    }

    /// <summary>
    /// Sets starting values: the current card is take_color, the card list is empty, and the two
    /// trait pools are filled. leaderName is left for Start. Unity can replace these public fields
    /// with the values it deserializes for the component.
    /// </summary>
    public drawCard()
    {
        // With this default, calling ApplyCardEffect before the first draw takes the take_color
        // path and, since isCreated starts false, opens the name panel.
        cardName = "take_color";
        cu = 100;
        allCards = new List<Card>();


        // Thirty-one entries: the first string once and each of the other five six times. A
        // uniform pick therefore returns the first string with chance 1/31 and each of the others
        // with chance 6/31.
        leaderTrait = new List<string>
    {
        StringTable.CachedText765(),
        StringTable.CachedText766(),
        StringTable.CachedText767(),
        StringTable.CachedText768(),
        StringTable.CachedText769(),
        StringTable.CachedText770(),
        StringTable.CachedText766(),
        StringTable.CachedText767(),
        StringTable.CachedText768(),
        StringTable.CachedText769(),
        StringTable.CachedText770(),
        StringTable.CachedText766(),
        StringTable.CachedText767(),
        StringTable.CachedText768(),
        StringTable.CachedText769(),
        StringTable.CachedText770(),
        StringTable.CachedText766(),
        StringTable.CachedText767(),
        StringTable.CachedText768(),
        StringTable.CachedText769(),
        StringTable.CachedText770(),
        StringTable.CachedText766(),
        StringTable.CachedText767(),
        StringTable.CachedText768(),
        StringTable.CachedText769(),
        StringTable.CachedText770(),
        StringTable.CachedText766(),
        StringTable.CachedText767(),
        StringTable.CachedText768(),
        StringTable.CachedText769(),
        StringTable.CachedText770()
    };
        // Three distinct strings in four slots. The last one is listed twice, so a uniform pick
        // returns it half the time and each of the other two a quarter of the time.
        terrainTrait = new List<string>
    {
        StringTable.CachedText771(),
        StringTable.CachedText772(),
        StringTable.CachedText773(),
        StringTable.CachedText773()
    };

    }
}
