/*
 * Runs one puzzle scene in which a ball and a square are moved over a grid of blocks, and play
 * moves on once every bonus flag has been cleared. Start sizes the 16 by 12 grid and picks a level
 * name from PlayerPrefs or the editor. LoadLevel then reads that level's JSON into currentLevel,
 * paints the blocks, places the pieces and bonuses, and resets the counter, the move log and the
 * selected control. Each frame Update turns arrow keys, swipes, taps and screen-corner touches
 * into moves, toggles or button messages; while hintsEnabled is true, hints must accept a move or
 * toggle before it happens. When a ClearBonus call leaves all four bonus flags false, it either
 * starts ShowTryAgain because the move limit was exceeded or calls MoveToNextLevel, while in the
 * editor scene the same class edits editorLevel, plays a clone of it and saves it as JSON.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using SimpleJSON;
using UnityEngine;
using UnityScript.Lang;

[Serializable()]
public class Globals : MonoBehaviour
{
    /// <summary>
    /// Receives the screen log in Start and the event logs from ShowHelp, ReloadLevel, ShowTryAgain
    /// and MoveToNextLevel.
    /// </summary>
    public GoogleAnalyticsV4 googleAnalytics;

    /// <summary>
    /// Holds the grid size, the grid-to-screen placement, the board width, level names and
    /// localized strings; SetGridSize is called in SetupGrid before any loop here reads gridHeight
    /// or gridWidth.
    /// </summary>
    public Defines defines;

    public BallBehavior ball;

    public SquareBehavior square;

    /// <summary>
    /// While true, Update returns at its first check, so no key, swipe or touch is handled;
    /// ClearBonus sets it once every bonus is gone and LoadLevel clears it.
    /// </summary>
    public bool disableUI;

    /// <summary>
    /// Pixel side of the square corner zones that Update treats as Back, Reload, Forward and Help;
    /// Start sets it to half the screen width left beside the board, e.g. a 1024 px screen and a
    /// 768 px board give 128.
    /// </summary>
    public int menuItemW;

    public RetryDialogScript retry_dialog;

    public Hints hints;

    /// <summary>
    /// Counts accepted moves only (MoveCurrentControl increments it when Move returns true);
    /// LoadLevel and ReloadLevel reset it, and ClearBonus compares it with the level's max_moves.
    /// </summary>
    public int current_moves_count;

    public HelpScript help;

    public HelpData currentHelp;

    /// <summary>
    /// Set by LoadLevel from help.HasHelpFileForLevel and passed on in ShowHelp together with
    /// currentHelp, which is null whenever this is false.
    /// </summary>
    public bool hasHelp;

    public HelpCanvasScript helpCanvas;

    public GameObject helpButton;

    /// <summary>
    /// Collects the moves of the current attempt; LoadLevel stamps it with the level id and pkg
    /// before resetting it, and GetMoves and SaveMoves serialize it.
    /// </summary>
    public Soluce ongoing_soluce;

    /// <summary>
    /// When false, Start calls hints.Disable instead of hints.Init, and every move or toggle in
    /// Update skips hint validation.
    /// </summary>
    private bool hintsEnabled = true;

    /// <summary>
    /// Start raises this to 1.4 on iPhone.
    /// </summary>
    public float objectSpeed = 0.7f;

    /// <summary>
    /// Update reads movement keys and swipes only while this is false; the later touch, Escape and
    /// letter-key handling still run when it is true.
    /// </summary>
    public bool animating;

    /// <summary>
    /// Decides which piece MoveCurrentControl moves and, in the editor, what a block click places;
    /// any value other than Ball moves the square.
    /// </summary>
    public CurrentControl current_control = CurrentControl.Ball;

    /// <summary>
    /// Static, so every Globals instance sees the same value; Start sets it when the loaded scene
    /// is named "editor".
    /// </summary>
    [NonSerialized()]
    public static bool editor_mode;

    /// <summary>
    /// True while an editor level is being played; PlayEditorLevel sets it, and MoveToNextLevel or
    /// Escape clears it and restores the editor buttons.
    /// </summary>
    [NonSerialized()]
    public static bool editor_play;

    public Level currentLevel;

    /// <summary>
    /// Edited in place by block clicks and bonus moves in the editor; LoadLevel("editor") plays a
    /// clone, so moves during play leave this grid unchanged.
    /// </summary>
    public Level editorLevel;

    public string currentLevelName = string.Empty;

    /// <summary>
    /// Each flag is true while that bonus is still to be collected; LoadLevel sets them from the
    /// grid, ClearBonus clears them, and the level ends when all four are false.
    /// </summary>
    public bool bonus1 = true;

    public bool bonus2 = true;

    public bool bonus3 = true;

    public bool bonus4 = true;

    /// <summary>
    /// Start positions copied from currentLevel in LoadLevel; x is the grid column j and y the row
    /// i, so MoveObjectAt receives y first.
    /// </summary>
    public int ball_x;

    public int ball_y;

    public int square_x;

    public int square_y;

    /// <summary>
    /// Editor copies of the piece positions, written by block clicks and by LoadLevel in editor
    /// mode, and used by SaveEditorLevelToFile.
    /// </summary>
    public int editor_ball_x;

    public int editor_ball_y;

    public int editor_square_x;

    public int editor_square_y;

    /// <summary>
    /// Time.time at which the current uncounted stretch of play began; RecordPlayTime adds the time
    /// since then and moves this forward.
    /// </summary>
    public float timeStart;

    public int numberOfTries = 1;

    /// <summary>
    /// Set by OnApplicationQuit so that OnDestroy during shutdown does not add the same play time a
    /// second time.
    /// </summary>
    public bool quitting;

    public AudioClip toggleClip1;

    public AudioClip toggleClip2;

    public AudioClip bonusClip;

    /// <summary>
    /// Set when a single touch ends as a tap rather than a swipe; later in the same Update it
    /// triggers a toggle unless a GUI element or corner zone took the touch and cleared it.
    /// </summary>
    public bool singleTouchLeft;

    /// <summary>
    /// Set on the first touch Began, so an Ended phase is treated as a gesture only after a start
    /// position has been stored in touchBegin.
    /// </summary>
    public bool firstTouchReceived;

    public Touch touchBegin;

    public Touch touchEnd;

    /// <summary>
    /// Reaches the editor's internal GameView by reflection to read the game view size.
    /// Type.GetType returns null where the UnityEditor assembly is not loaded, so the following
    /// GetMethod call then throws.
    /// </summary>
    public static Vector2 GetMainGameViewSize()
    {
        Type T = Type.GetType("UnityEditor.GameView,UnityEditor");
        System.Reflection.MethodInfo GetSizeOfMainGameView = T.GetMethod("GetSizeOfMainGameView", (System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static));
        System.Object Res = GetSizeOfMainGameView.Invoke(null, null);
        return ((Vector2)(Res));
    }

    /// <summary>
    /// Passes the size to defines, then places each block object named "Block {row}x{col}" at that
    /// cell, e.g. row 3, column 10 gives "Block 3x10". Rows run to h and columns to w, so Start's
    /// call with (16, 12) covers 12 rows of 16 columns.
    /// </summary>
    public virtual void SetupGrid(float w, float h)
    {
        defines.SetGridSize(w, h);
        int i = 0;
        int j = 0;
        for (; i < h; i++)
        {
            j = 0;
            for (; j < w; j++)
            {
                string block_name = ("Block " + (i + ("x" + j)));
                GameObject block = GameObject.Find(block_name);
                defines.MoveObjectAt(block, i, j);
            }
        }
    }

    /// <summary>
    /// Expects a JSON object with a "level" member holding id, pkg, max_moves, ball and square
    /// coordinates and grid as an array of rows. Each number is read through a string cast and
    /// parseInt, and the grid is filled for gridHeight rows by gridWidth columns, so SetupGrid must
    /// have set the size first. level.grid is written into without being allocated here.
    /// </summary>
    public virtual Level LoadLevelFromJSON(object json)
    {
        Level level = new Level();
        JSONNode jsonData = JSON.Parse(((string)(json)));
        level.id = ((string)(jsonData["level"]["id"]));
        level.pkg = ((string)(jsonData["level"]["pkg"]));
        level.max_moves = UnityBuiltins.parseInt(((string)(jsonData["level"]["max_moves"])));
        level.ball_x = UnityBuiltins.parseInt(((string)(jsonData["level"]["ball_x"])));
        level.ball_y = UnityBuiltins.parseInt(((string)(jsonData["level"]["ball_y"])));
        level.square_x = UnityBuiltins.parseInt(((string)(jsonData["level"]["square_x"])));
        level.square_y = UnityBuiltins.parseInt(((string)(jsonData["level"]["square_y"])));
        int i = 0;
        int j = 0;
        for (; i < UnityBuiltins.parseInt(defines.gridHeight); i++)
        {
            j = 0;
            for (; j < UnityBuiltins.parseInt(defines.gridWidth); j++)
            {
                level.grid[i][j] = UnityBuiltins.parseInt(((string)(jsonData["level"]["grid"][i][j])));
            }
        }
        return level;
    }

    public virtual Level LoadLevelFromResource(object fileName)
    {
        // Resources.Load looks for a TextAsset at "Levels/<name>" under a Resources folder,
        // without the file extension; it returns null for an unknown name, and asset.text then
        // throws.
        TextAsset asset = ((TextAsset)(Resources.Load((("Levels/" + fileName)), typeof(TextAsset))));
        string json = asset.text;
        return LoadLevelFromJSON(json);
    }

    public virtual Level LoadLevelFromFile(object filePath)
    {
        string f = ((string)(filePath));
        // Desktop path: LoadLevel passes "<dataPath>/../Levels/<name>.json", so the file sits
        // beside the data folder.
        System.IO.StreamReader reader = new System.IO.StreamReader(f);
        string json = string.Empty;
        // ReadLine strips line breaks, so the lines are joined without separators; this is
        // harmless for JSON whose strings do not span lines.
        for (; !(reader.EndOfStream);) json += reader.ReadLine();
        reader.Close();
        return LoadLevelFromJSON(json);
    }

    /// <summary>
    /// Adds whole seconds since timeStart to the stored TotalGameTime and then resets timeStart, so
    /// an interval is never added twice. Example: timeStart 10.0 and Time.time 75.6 add 65 seconds,
    /// and the 0.6 is dropped. Nothing is added once GameFinished is 1.
    /// </summary>
    public virtual void RecordPlayTime()
    {
        int gameFinished = PlayerPrefs.GetInt("GameFinished", 0);
        if ((gameFinished == 0))
        {
            float nowTime = Mathf.Floor((Time.time - timeStart));
            Debug.Log((("Adding " + nowTime) + " seconds to total play time"));
            float totalTime = PlayerPrefs.GetFloat("TotalGameTime", 0);
            totalTime = (totalTime + nowTime);
            PlayerPrefs.SetFloat("TotalGameTime", totalTime);
            timeStart = Time.time;
        }
    }

    public virtual void OnApplicationPause(bool paused)
    {
        // Going to the background banks the time played so far; on resume only the baseline
        // restarts, so time spent paused is not counted.
        if ((paused == true))
        {
            RecordPlayTime();
        }
        else
        {
            timeStart = Time.time;
        }
    }

    public virtual void OnApplicationQuit()
    {
        // The flag is set before recording so that OnDestroy, which runs during shutdown, skips
        // its own RecordPlayTime.
        quitting = true;
        RecordPlayTime();
    }

    public virtual void OnDestroy()
    {
        // Covers leaving the scene without quitting, for example through BackToMenu or a level
        // change.
        if ((quitting == false))
        { // prevent reporting total time twice when stopping game ?
            RecordPlayTime();
        }
    }

    /// <summary>
    /// Sets up the grid before LoadLevel, because the JSON loading and the block loops read the
    /// grid size that SetupGrid stores. It then chooses the level name, loads it, adjusts the Back,
    /// Forward and help buttons from PlayerPrefs and shows the one-time prompts. In the editor it
    /// switches to the Toggle selector last, after LoadLevel has reset it to Ball.
    /// </summary>
    public virtual void Start()
    {
        // Starts the play-time baseline for RecordPlayTime.
        timeStart = Time.time;
        if ((Application.platform == RuntimePlatform.IPhonePlayer))
        {
            objectSpeed = 1.4f;
        }
        // Editor mode
        if ((Application.loadedLevelName == "editor"))
        {
            // editor_mode is only ever set to true here, and the field is static.
            editor_mode = true;
        }
        // Init grid with correct values
        SetupGrid(16, 12);
        // Load current level
        if ((editor_mode == false))
        {
            // A one-shot override: when ForceLevelName is set it is used and then cleared, so the
            // next Start falls back to CurrentLevel; in this branch hints are neither initialised
            // nor disabled.
            string forceLevel = PlayerPrefs.GetString("ForceLevelName", string.Empty);
            if ((forceLevel.Length > 0))
            {
                currentLevelName = forceLevel;
                PlayerPrefs.SetString("ForceLevelName", string.Empty);
            }
            else
            {
                int levelNumber = PlayerPrefs.GetInt("CurrentLevel", 1);
                if (hintsEnabled)
                {
                    // Hints are prepared for the numbered level before the level itself is loaded
                    // below.
                    hints.Init(levelNumber);
                }
                else
                {
                    hints.Disable();
                }
                currentLevelName = Defines.ComputeLevelName(levelNumber);
                // With hints on, levels 1 and 2 start with the square hidden.
                if ((levelNumber == 1)
                            || (levelNumber == 2))
                {
                    if (hintsEnabled)
                    {
                        square.Hide();
                    }
                }
            }
        }
        else
        {
            // Create an empty grid
            editorLevel = new Level();
            // The editor starts from an empty Level, and LoadLevel("editor") clones it into
            // currentLevel.
            currentLevelName = "editor";
        }
        // -- Google Analytics
        googleAnalytics.LogScreen(currentLevelName);
        // -- End of Google Analytics
        LoadLevel(currentLevelName, false);
        // Disable button Forward if on latest level
        int cl = PlayerPrefs.GetInt("CurrentLevel", 1);
        // Forward is hidden when the current level equals the highest reached one, and Back is
        // hidden on level 1; both read PlayerPrefs even when a forced level name was used.
        int maxl = PlayerPrefs.GetInt("MaxLevel", 1);
        if ((cl == maxl))
        {
            GameObject.Find("Forward").GetComponent<GUITexture>().enabled = false;
        }
        else
        {
            GameObject.Find("Forward").GetComponent<GUITexture>().enabled = true;
        }
        // Disable button Back if on earliest level
        if ((cl == 1))
        {
            GameObject.Find("Back").GetComponent<GUITexture>().enabled = false;
        }
        else
        {
            GameObject.Find("Back").GetComponent<GUITexture>().enabled = true;
        }
        // Enable or disable the help button
        int currentLevel = PlayerPrefs.GetInt("CurrentLevel", 1);
        // The help button is made transparent below level 5; Update's bottom-right corner zone
        // likewise answers only from level 5 on. The int alpha becomes 0.0 or 1.0 in the color.
        if ((5 > currentLevel))
        {
            int alpha = 0;
            Color color = ((GUITexture)(this.helpButton.GetComponent(typeof(GUITexture)))).color;
            color.a = alpha;
            ((GUITexture)(this.helpButton.GetComponent(typeof(GUITexture)))).color = color;
        }
        else
        {
            int alpha = 1;
            Color color = ((GUITexture)(this.helpButton.GetComponent(typeof(GUITexture)))).color;
            color.a = alpha;
            ((GUITexture)(this.helpButton.GetComponent(typeof(GUITexture)))).color = color;
        }
        // SHOW POPUP ON LEVEL 14:
        if ((currentLevel == 14))
        {
            // Each of levels 14, 30 and 45 sends "Prompt" to the ETC object once; the prompt_<n>
            // flag stored in PlayerPrefs stops it from repeating on later visits.
            int promptShown = PlayerPrefs.GetInt("prompt_14", 0);
            if ((promptShown == 0))
            {
                GameObject.Find("ETC").SendMessage("Prompt", null);
                PlayerPrefs.SetInt("prompt_14", 1);
            }
        }
        // SHOW POPUP ON LEVEL 30:
        if ((currentLevel == 30))
        {
            int promptShown = PlayerPrefs.GetInt("prompt_30", 0);
            if ((promptShown == 0))
            {
                GameObject.Find("ETC").SendMessage("Prompt", null);
                PlayerPrefs.SetInt("prompt_30", 1);
            }
        }
        // SHOW POPUP ON LEVEL 45:
        if ((currentLevel == 45))
        {
            int promptShown = PlayerPrefs.GetInt("prompt_45", 0);
            if ((promptShown == 0))
            {
                GameObject.Find("ETC").SendMessage("Prompt", null);
                PlayerPrefs.SetInt("prompt_45", 1);
            }
        }
        // Setup UI touch areas
        int screenWidth = Screen.width;
        // Example: Screen.width 1280 and a board 960 px wide give menuItemW = 160; integer
        // division drops any odd pixel.
        this.menuItemW = ((screenWidth - defines.GetBoardWidth()) / 2);
        if ((editor_mode == true))
        {
            // Must follow LoadLevel, which always resets the selector to Ball.
            SetCurrentSelector(CurrentControl.Toggle);
        }
        // The retry dialog and help canvas start hidden, the canvas without its animation.
        retry_dialog.showDialog = false;
        this.helpCanvas.HideHelpNoAnim();
    }

    /// <summary>
    /// Builds a new Level with the id, the piece positions and a copy of every grid value, so play
    /// on the copy leaves the source grid unchanged. pkg and max_moves are not copied, so the copy
    /// keeps whatever Level sets for them by default.
    /// </summary>
    public virtual Level cloneLevel(Level obj)
    {
        Level copy = new Level();
        copy.id = obj.id;
        copy.ball_x = obj.ball_x;
        copy.ball_y = obj.ball_y;
        copy.square_x = obj.square_x;
        copy.square_y = obj.square_y;
        int i = 0;
        int j = 0;
        for (; i < UnityBuiltins.parseInt(defines.gridHeight); i++)
        {
            j = 0;
            for (; j < UnityBuiltins.parseInt(defines.gridWidth); j++)
            {
                copy.grid[i][j] = obj.grid[i][j];
            }
        }
        return copy;
    }

    /// <summary>
    /// Makes currentLevel the named level and resets the scene to its start state: help lookup,
    /// block sprites unless skipBlocks, bonus objects and flags, piece positions, selected control,
    /// counter, move log, move count and disableUI. ReloadLevel and the editor play paths pass
    /// skipBlocks true and keep the block sprites as they are.
    /// </summary>
    public virtual void LoadLevel(object name, bool skipBlocks)
    {
        // Load level
        if (Equals(name, "editor"))
        { // Special case editor : We load the original levelEditor and we clone it
            // "editor" is never read from disk; it stands for editorLevel, which is cloned so that
            // play does not alter the edited grid.
            currentLevelName = "editor";
            currentLevel = cloneLevel(editorLevel);
        }
        else
        {
            currentLevelName = ((string)(name));
            // In mobile mode, load from app package, otherwise, load from /Levels directory
            if (((Application.platform == RuntimePlatform.Android) 
                        || (Application.platform == RuntimePlatform.IPhonePlayer)))
            {
                // Android and iPhone read the level from the app's Resources; every other platform
                // reads a JSON file beside the data folder.
                currentLevel = LoadLevelFromResource(name);
            }
            else
            {
                string levelName = ((string)(name));
                string levelFilePath = ((Application.dataPath + "/../Levels/")
                            + (levelName + ".json"));
                currentLevel = LoadLevelFromFile(levelFilePath);
            }
        }
        // Get current help if available
        if ((help.HasHelpFileForLevel(currentLevel.id) == true))
        {
            // The help file is looked up by the level's id from its JSON, not by the name used to
            // load it.
            hasHelp = true;
            currentHelp = help.LoadHelpFileForLevel(currentLevel.id);
            Debug.Log(("Found help content for " + currentLevel.id));
        }
        else
        {
            hasHelp = false;
            currentHelp = null;
            Debug.Log(("No help for " + currentLevel.id));
        }
        int i = 0;
        int j = 0;
        if ((skipBlocks == false))
        {
            i = 0;
            for (; i < UnityBuiltins.parseInt(defines.gridHeight); i++)
            {
                j = 0;
                for (; j < UnityBuiltins.parseInt(defines.gridWidth); j++)
                {
                    // Block object names follow the "Block {row}x{col}" pattern from SetupGrid; a
                    // cell value of 1 is a full block, and any other value, including the bonus
                    // values 2 to 5, shows an empty one.
                    string block_name = ("Block " + (i + ("x" + j)));
                    GameObject gameObject = GameObject.Find(block_name);
                    BlockBehavior scriptBehavior = ((BlockBehavior)(gameObject.GetComponent(typeof(BlockBehavior))));
                    if ((currentLevel.grid[i][j] == 1))
                    {
                        scriptBehavior.SetSpriteFull();
                    }
                    else
                    {
                        scriptBehavior.SetSpriteEmpty();
                    }
                }
            }
        }
        // Bonus
        GameObject b1obj = GameObject.Find("Bonus1");
        GameObject b2obj = GameObject.Find("Bonus2");
        GameObject b3obj = GameObject.Find("Bonus3");
        GameObject b4obj = GameObject.Find("Bonus4");
        BonusBehavior bonus1 = ((BonusBehavior)(b1obj.GetComponent(typeof(BonusBehavior))));
        BonusBehavior bonus2 = ((BonusBehavior)(b2obj.GetComponent(typeof(BonusBehavior))));
        BonusBehavior bonus3 = ((BonusBehavior)(b3obj.GetComponent(typeof(BonusBehavior))));
        BonusBehavior bonus4 = ((BonusBehavior)(b4obj.GetComponent(typeof(BonusBehavior))));
        // Hide previous ones
        bonus1.Hide();
        // All four bonus objects are hidden and their flags cleared first, so a bonus absent from
        // the new grid stays hidden and counts as already collected.
        bonus2.Hide();
        bonus3.Hide();
        bonus4.Hide();
        this.bonus1 = false;
        this.bonus2 = false;
        this.bonus3 = false;
        this.bonus4 = false;
        // Show if on grid
        i = 0;
        // Grid values above 1 mark bonuses: value v places object "Bonus{v-1}", e.g. 3 moves
        // Bonus2 to that cell, shows it and sets bonus2. If a value appears twice, the object ends
        // at the cell scanned last in row-major order.
        for (; i < UnityBuiltins.parseInt(defines.gridHeight); i++)
        {
            j = 0;
            for (; j < UnityBuiltins.parseInt(defines.gridWidth); j++)
            {
                int value = currentLevel.grid[i][j];
                if ((value > 1))
                {
                    int number = (value - 1);
                    if ((number == 1))
                    {
                        this.bonus1 = true;
                    }
                    if ((number == 2))
                    {
                        this.bonus2 = true;
                    }
                    if ((number == 3))
                    {
                        this.bonus3 = true;
                    }
                    if ((number == 4))
                    {
                        this.bonus4 = true;
                    }
                    string obj = ("Bonus" + number);
                    GameObject go = GameObject.Find(obj);
                    // The screen position comes from defines for (row, column) and is handed to
                    // the bonus's own Move.
                    Vector2 position = defines.GetObjectScreenPositionForGridAt(i, j);
                    BonusBehavior bb = ((BonusBehavior)(go.GetComponent(typeof(BonusBehavior))));
                    bb.Move(position.x, position.y);
                    bb.Show();
                }
            }
        }
        // Reset coroutines are started only for bonuses that are on this grid.
        if ((this.bonus1 == true))
        {
            StartCoroutine_Auto(bonus1.Reset());
        }
        if ((this.bonus2 == true))
        {
            StartCoroutine_Auto(bonus2.Reset());
        }
        if ((this.bonus3 == true))
        {
            StartCoroutine_Auto(bonus3.Reset());
        }
        if ((this.bonus4 == true))
        {
            StartCoroutine_Auto(bonus4.Reset());
        }
        // Snap ball on initial location
        GameObject ballObj = GameObject.Find("Ball");
        // MoveObjectAt takes the row then the column, so the y coordinate is passed first.
        defines.MoveObjectAt(ballObj, currentLevel.ball_y, currentLevel.ball_x);
        // Snap square on initial location
        GameObject squareObj = GameObject.Find("Square");
        defines.MoveObjectAt(squareObj, currentLevel.square_y, currentLevel.square_x);
        // Store initial positions
        this.ball_x = currentLevel.ball_x;
        // These copies record where the pieces start on this load.
        this.ball_y = currentLevel.ball_y;
        this.square_x = currentLevel.square_x;
        this.square_y = currentLevel.square_y;
        // In the editor, the stored start positions are copied so that SaveEditorLevelToFile
        // writes them even after play moves the pieces.
        if ((editor_mode == true))
        {
            // Don't lose these values of we are in editor mode, because Play will ruin them
            this.editor_ball_x = currentLevel.ball_x;
            this.editor_ball_y = currentLevel.ball_y;
            this.editor_square_x = currentLevel.square_x;
            this.editor_square_y = currentLevel.square_y;
        }
        // Reset current control on ball
        SetCurrentSelector(CurrentControl.Ball);
        // Control always starts on the ball, with the square shown as idle.
        ball.SetIdle(false);
        square.SetIdle(true);
        // Reset counter
        CounterScript counter = ((CounterScript)(GameObject.Find("Counter").GetComponent(typeof(CounterScript))));
        // The counter object found by name is reset for the new attempt.
        counter.Reset();
        // Reset ongoing soluce
        ongoing_soluce.id = currentLevel.id;
        // The move log takes the level's id and pkg before Reset, so SaveMoves names the file
        // after the level that was played.
        ongoing_soluce.pkg = currentLevel.pkg;
        ongoing_soluce.Reset();
        // Clearing disableUI here re-enables input after ClearBonus disabled it, for example when
        // ShowTryAgain reloads the level.
        current_moves_count = 0;
        disableUI = false;
    }

    /// <summary>
    /// Maps a selector object name to a control value, e.g. "Bonus3 Selector" selects Bonus3; any
    /// other name leaves the current control unchanged.
    /// </summary>
    public virtual void OnEditorModeSelectorControlClick(object objName)
    {
        if (Equals(objName, "Ball Selector"))
        {
            SetCurrentSelector(CurrentControl.Ball);
        }
        if (Equals(objName, "Square Selector"))
        {
            SetCurrentSelector(CurrentControl.Square);
        }
        if (Equals(objName, "Toggle Selector"))
        {
            SetCurrentSelector(CurrentControl.Toggle);
        }
        if (Equals(objName, "Bonus1 Selector"))
        {
            SetCurrentSelector(CurrentControl.Bonus1);
        }
        if (Equals(objName, "Bonus2 Selector"))
        {
            SetCurrentSelector(CurrentControl.Bonus2);
        }
        if (Equals(objName, "Bonus3 Selector"))
        {
            SetCurrentSelector(CurrentControl.Bonus3);
        }
        if (Equals(objName, "Bonus4 Selector"))
        {
            SetCurrentSelector(CurrentControl.Bonus4);
        }
    }

    /// <summary>
    /// Writes bonus number n into editorLevel as grid value n+1, e.g. 2 becomes 3, after clearing
    /// the old cell that holds that value. Passing -1 for either coordinate only clears.
    /// </summary>
    public virtual void MoveEditorBonus(int number, object new_i, object new_j)
    {
        int value = (number + 1);
        // remove previous bonus1
        int i = 0;
        int j = 0;
        // break leaves only the column loop, so at most one matching cell per row is cleared and
        // the scan goes on through the remaining rows.
        for (; i < UnityBuiltins.parseInt(defines.gridHeight); i++)
        {
            j = 0;
            for (; j < UnityBuiltins.parseInt(defines.gridWidth); j++)
            {
                if ((this.editorLevel.grid[i][j] == value))
                {
                    this.editorLevel.grid[i][j] = 0;
                    break;
                }
            }
        }
        // make bonus1 stuck at this location
        if ((Equals(new_i, -1)
                    || Equals(new_j, -1)))
        {
            // Delete passes -1 here to take the bonus off the grid without placing it elsewhere.
            return;
        }
        // The boxed coordinates are unboxed back to int to index the grid.
        this.editorLevel.grid[(int)new_i][(int)new_j] = value;
    }

    /// <summary>
    /// Parses row and column from the clicked block's name and applies the current control to that
    /// cell in editorLevel. Toggle flips an empty or full cell; ball, square and bonus placement
    /// are refused on full blocks.
    /// </summary>
    public virtual void OnEditorModeBlockClick(string objName)
    {
        GameObject go = GameObject.Find(objName);
        BlockBehavior blockBehavior = ((BlockBehavior)(go.GetComponent(typeof(BlockBehavior))));
        // Example: "Block 3x10" gives pos "3x10", middle_pos 1, i_str "3", and after Remove, pos
        // "10", so i is 3 (row) and j is 10 (column).
        string pos = objName.Replace("Block ", string.Empty);
        int middle_pos = pos.IndexOf("x");
        string i_str = pos.Substring(0, middle_pos);
        pos = pos.Remove(0, (middle_pos + 1));
        int i = UnityBuiltins.parseInt(i_str);
        int j = UnityBuiltins.parseInt(pos);
        if ((current_control == CurrentControl.Toggle))
        {
            // Cells holding a bonus value (2 to 5) are left alone, so toggling cannot erase a
            // placed bonus.
            if (((editorLevel.grid[i][j] != 1)
                        && (editorLevel.grid[i][j] != 0)))
            {
                return;
            }
            // Whether a cell is full is read from the block's sprite state, and the grid value is
            // kept in step with it.
            if ((blockBehavior.IsFull() == true))
            {
                blockBehavior.SetSpriteEmpty();
                this.editorLevel.grid[i][j] = 0;
            }
            else
            {
                blockBehavior.SetSpriteFull();
                this.editorLevel.grid[i][j] = 1;
            }
        }
        if ((current_control == CurrentControl.Ball))
        {
            if ((blockBehavior.IsFull() == true))
            {
                return;
            }
            defines.MoveObjectAt(GameObject.Find("Ball"), i, j);
            // The column goes into x and the row into y, both in the editor copies and in
            // editorLevel, which SaveEditorLevelToFile and the play clone read.
            this.editor_ball_x = j;
            this.editor_ball_y = i;
            this.editorLevel.ball_x = j;
            this.editorLevel.ball_y = i;
        }
        if ((current_control == CurrentControl.Square))
        {
            if ((blockBehavior.IsFull() == true))
            {
                return;
            }
            defines.MoveObjectAt(GameObject.Find("Square"), i, j);
            this.editor_square_x = j;
            this.editor_square_y = i;
            this.editorLevel.square_x = j;
            this.editorLevel.square_y = i;
        }
        if ((current_control == CurrentControl.Bonus1))
        {
            if ((blockBehavior.IsFull() == true))
            {
                return;
            }
            defines.MoveObjectAt(GameObject.Find("Bonus1"), i, j);
            // After snapping to the cell, the bonus is set to depth -2; removing it with Delete
            // sets -11.
            Vector3 bonusPosition = GameObject.Find("Bonus1").transform.position;
            bonusPosition.z = -2;
            GameObject.Find("Bonus1").transform.position = bonusPosition;
            // The grid is updated too, so play and save see the bonus at its new cell and not at
            // the old one.
            MoveEditorBonus(1, i, j);
        }
        if ((current_control == CurrentControl.Bonus2))
        {
            if ((blockBehavior.IsFull() == true))
            {
                return;
            }
            defines.MoveObjectAt(GameObject.Find("Bonus2"), i, j);
            Vector3 bonusPosition = GameObject.Find("Bonus2").transform.position;
            bonusPosition.z = -2;
            GameObject.Find("Bonus2").transform.position = bonusPosition;
            MoveEditorBonus(2, i, j);
        }
        if ((current_control == CurrentControl.Bonus3))
        {
            if ((blockBehavior.IsFull() == true))
            {
                return;
            }
            defines.MoveObjectAt(GameObject.Find("Bonus3"), i, j);
            Vector3 bonusPosition = GameObject.Find("Bonus3").transform.position;
            bonusPosition.z = -2;
            GameObject.Find("Bonus3").transform.position = bonusPosition;
            MoveEditorBonus(3, i, j);
        }
        if ((current_control == CurrentControl.Bonus4))
        {
            if ((blockBehavior.IsFull() == true))
            {
                return;
            }
            defines.MoveObjectAt(GameObject.Find("Bonus4"), i, j);
            Vector3 bonusPosition = GameObject.Find("Bonus4").transform.position;
            bonusPosition.z = -2;
            GameObject.Find("Bonus4").transform.position = bonusPosition;
            MoveEditorBonus(4, i, j);
        }
    }

    /// <summary>
    /// Stores the control first, so gameplay still switches pieces in scenes without an ObjSelector
    /// object, and then moves that marker to a fixed height per control, from 4 for Toggle down to
    /// -5 for Bonus4.
    /// </summary>
    public virtual void SetCurrentSelector(CurrentControl val)
    {
        current_control = val;
        GameObject selector = GameObject.Find("ObjSelector");
        if ((selector == null))
        {
            return;
        }
        Vector3 selectorPosition = selector.transform.position;
        if ((current_control == CurrentControl.Ball))
        {
            selectorPosition.y = 2.5f;
            selector.transform.position = selectorPosition;
        }
        else if ((current_control == CurrentControl.Square))
        {
            selectorPosition.y = 1;
            selector.transform.position = selectorPosition;
        }
        else if ((current_control == CurrentControl.Bonus1))
        {
            selectorPosition.y = -0.5f;
            selector.transform.position = selectorPosition;
        }
        else if ((current_control == CurrentControl.Bonus2))
        {
            selectorPosition.y = -2;
            selector.transform.position = selectorPosition;
        }
        else if ((current_control == CurrentControl.Bonus3))
        {
            selectorPosition.y = -3.5f;
            selector.transform.position = selectorPosition;
        }
        else if ((current_control == CurrentControl.Bonus4))
        {
            selectorPosition.y = -5;
            selector.transform.position = selectorPosition;
        }
        else if ((current_control == CurrentControl.Toggle))
        {
            selectorPosition.y = 4;
            selector.transform.position = selectorPosition;
        }
    }

    /// <summary>
    /// Serializes editorLevel with SimpleJSON to new_level.json beside the data folder, replacing
    /// any earlier file. The id is the placeholder "FILL_ME", pkg is "MAIN" and max_moves is 0,
    /// which makes ClearBonus skip the move limit for such a level. The positions come from the
    /// editor_* fields, not from where the pieces currently stand.
    /// </summary>
    public virtual void SaveEditorLevelToFile()
    {
        JSONClass level = new JSONClass();
        level["level"]["id"] = "FILL_ME";
        level["level"]["pkg"] = "MAIN";
        level["level"]["max_moves"].AsInt = 0;
        level["level"]["ball_x"].AsInt = editor_ball_x;
        level["level"]["ball_y"].AsInt = editor_ball_y;
        level["level"]["square_x"].AsInt = editor_square_x;
        level["level"]["square_y"].AsInt = editor_square_y;
        int i = 0;
        int j = 0;
        // The grid is written as rows of columns, the same shape LoadLevelFromJSON reads back.
        for (; i < UnityBuiltins.parseInt(defines.gridHeight); i++)
        {
            j = 0;
            for (; j < UnityBuiltins.parseInt(defines.gridWidth); j++)
            {
                level["level"]["grid"][i][j].AsInt = editorLevel.grid[i][j];
            }
        }
        string json_string = level.ToString();
        string path = (Application.dataPath + "/../new_level.json");
        System.IO.StreamWriter writetext = new System.IO.StreamWriter(path);
        writetext.WriteLine(json_string);
        writetext.Close();
    }

    /// <summary>
    /// Enters editor play: moves the Play and Save buttons to x 10 and the Toggle and bonus
    /// selectors to depth -11, then loads a clone of editorLevel without repainting the blocks.
    /// MoveToNextLevel and Escape undo these positions with x 0.9 and depth -2.
    /// </summary>
    public virtual void PlayEditorLevel()
    {
        editor_play = true;
        Vector3 playPosition = GameObject.Find("Play").transform.position;
        playPosition.x = 10;
        GameObject.Find("Play").transform.position = playPosition;
        Vector3 savePosition = GameObject.Find("Save").transform.position;
        savePosition.x = 10;
        GameObject.Find("Save").transform.position = savePosition;
        Vector3 togglePosition = GameObject.Find("Toggle Selector").transform.position;
        togglePosition.z = -11;
        GameObject.Find("Toggle Selector").transform.position = togglePosition;
        Vector3 bonus1Position = GameObject.Find("Bonus1 Selector").transform.position;
        bonus1Position.z = -11;
        GameObject.Find("Bonus1 Selector").transform.position = bonus1Position;
        Vector3 bonus2Position = GameObject.Find("Bonus2 Selector").transform.position;
        bonus2Position.z = -11;
        GameObject.Find("Bonus2 Selector").transform.position = bonus2Position;
        Vector3 bonus3Position = GameObject.Find("Bonus3 Selector").transform.position;
        bonus3Position.z = -11;
        GameObject.Find("Bonus3 Selector").transform.position = bonus3Position;
        Vector3 bonus4Position = GameObject.Find("Bonus4 Selector").transform.position;
        bonus4Position.z = -11;
        GameObject.Find("Bonus4 Selector").transform.position = bonus4Position;
        // skipBlocks is true because the block sprites already show editorLevel from editing.
        LoadLevel("editor", true);
    }

    public virtual void LogMove(object move)
    {
        // Update logs a toggle here as "TG"; other callers pass their own move values.
        this.ongoing_soluce.LogMove(move);
    }

    public virtual string GetMoves()
    {
        // Returns the move log serialized by the soluce object; SaveMoves writes this text to
        // disk.
        string json_string = this.ongoing_soluce.ToJSON();
        return json_string;
    }

    public virtual void SaveMoves()
    {
        string json_string = GetMoves();
        // The file goes to "Soluce Files/<pkg>-<id>-soluce.json" beside the data folder;
        // StreamWriter throws if that directory does not exist.
        string path = ((((Application.dataPath + "/../Soluce Files/")
                        + (currentLevel.pkg + "-"))
                        + (currentLevel.id + "-soluce.json")));
        System.IO.StreamWriter writetext = new System.IO.StreamWriter(path);
        writetext.WriteLine(json_string);
        writetext.Close();
    }

    public virtual void BackToMenu()
    {
        // Mobile platforms return to "menu_mobile" and all others to "menu_pc".
        if (((Application.platform == RuntimePlatform.IPhonePlayer)
                    || (Application.platform == RuntimePlatform.Android)))
        {
            Application.LoadLevel("menu_mobile");
        }
        else
        {
            Application.LoadLevel("menu_pc");
        }
    }

    /// <summary>
    /// Logs the click, then opens the help canvas with the level id, the number stored in
    /// CurrentLevel, and the help data found by LoadLevel, which is null when hasHelp is false.
    /// </summary>
    public virtual void ShowHelp()
    {
        // Google Analytics
        googleAnalytics.LogEvent("Level", "HelpButtonClick", currentLevelName, 0);
        // Get current level number
        int currentLevelNumber = PlayerPrefs.GetInt("CurrentLevel", 1);
        this.helpCanvas.ShowHelp(this.currentLevel.id, currentLevelNumber, this.hasHelp, currentHelp);
    }

    /// <summary>
    /// Reports whether the help canvas is active now, not whether this level has help content; that
    /// is the hasHelp field.
    /// </summary>
    public virtual bool HasHelp()
    {
        return this.helpCanvas.IsActive();
    }

    /// <summary>
    /// Bound to the N key in Update; it turns on the number labels of all four bonus objects,
    /// whether they are shown or not.
    /// </summary>
    public virtual void ShowBonusNumbers()
    {
        GameObject b1obj = GameObject.Find("Bonus1");
        GameObject b2obj = GameObject.Find("Bonus2");
        GameObject b3obj = GameObject.Find("Bonus3");
        GameObject b4obj = GameObject.Find("Bonus4");
        BonusBehavior bonus1 = ((BonusBehavior)(b1obj.GetComponent(typeof(BonusBehavior))));
        BonusBehavior bonus2 = ((BonusBehavior)(b2obj.GetComponent(typeof(BonusBehavior))));
        BonusBehavior bonus3 = ((BonusBehavior)(b3obj.GetComponent(typeof(BonusBehavior))));
        BonusBehavior bonus4 = ((BonusBehavior)(b4obj.GetComponent(typeof(BonusBehavior))));
        bonus1.setLabelEnabled(true);
        bonus2.setLabelEnabled(true);
        bonus3.setLabelEnabled(true);
        bonus4.setLabelEnabled(true);
    }

    /// <summary>
    /// Counts another try, then reloads the level by name while keeping the block sprites. It
    /// resets hints and fires the "Animate" trigger on all four bonus animators, including bonuses
    /// hidden by LoadLevel. LoadLevel has already zeroed the move count, and the last line sets it
    /// to zero again.
    /// </summary>
    public virtual void ReloadLevel()
    {
        // Google Analytics
        googleAnalytics.LogEvent("Level", "Reload", currentLevelName, 0);
        // Reload
        numberOfTries++;
        LoadLevel(currentLevelName, true);
        if (hintsEnabled)
        {
            hints.Reset();
        }
        GameObject b1obj = GameObject.Find("Bonus1");
        GameObject b2obj = GameObject.Find("Bonus2");
        GameObject b3obj = GameObject.Find("Bonus3");
        GameObject b4obj = GameObject.Find("Bonus4");
        // The trigger name is hashed once and used for the four animators.
        int animateParam = Animator.StringToHash("Animate");
        ((Animator)(b1obj.GetComponent(typeof(Animator)))).SetTrigger(animateParam);
        ((Animator)(b2obj.GetComponent(typeof(Animator)))).SetTrigger(animateParam);
        ((Animator)(b3obj.GetComponent(typeof(Animator)))).SetTrigger(animateParam);
        ((Animator)(b4obj.GetComponent(typeof(Animator)))).SetTrigger(animateParam);
        current_moves_count = 0;
    }

    /// <summary>
    /// Coroutine that marks bonus val (1 to 4) as collected and plays the bonus clip. When this
    /// leaves every flag false, it blocks input, waits one second, then checks the move limit.
    /// Example: max_moves 6 with 7 moves starts ShowTryAgain, while 6 moves calls MoveToNextLevel.
    /// A max_moves of 0 or editor play skips the limit.
    /// </summary>
    public virtual System.Collections.IEnumerator ClearBonus(int val)
    {
        if ((val == 1))
        {
            bonus1 = false;
        }
        if ((val == 2))
        {
            bonus2 = false;
        }
        if ((val == 3))
        {
            bonus3 = false;
        }
        if ((val == 4))
        {
            bonus4 = false;
        }
        // The sound plays on every call, including a value outside 1 to 4 that clears no flag.
        this.GetComponent<AudioSource>().clip = bonusClip;
        this.GetComponent<AudioSource>().Play();
        if ((!bonus1 && !bonus2 && !bonus3 && !bonus4))
        {
            // Input stays blocked through the delay; on the retry path it is restored by LoadLevel
            // via ReloadLevel or by loading another scene.
            disableUI = true;
            // waits 1 seconds
            yield return new WaitForSeconds(1);
            if (((currentLevel.max_moves > 0) 
                        && ((editor_play == false) && (current_moves_count > currentLevel.max_moves))))
            {
                // show retry dialog
                StartCoroutine_Auto(ShowTryAgain(currentLevel.max_moves));
                // yield break skips MoveToNextLevel, so a level over its move limit is not counted
                // as finished.
                yield break;
            }
            MoveToNextLevel();
        }
    }

    /// <summary>
    /// In editor play, it restores the editor buttons and reloads editorLevel instead of advancing.
    /// Otherwise it ends the game after the last numbered level, or raises CurrentLevel by one and
    /// returns to the menu, updating MaxLevel and logging completion only the first time a level is
    /// passed.
    /// </summary>
    public virtual void MoveToNextLevel()
    {
        if ((editor_play == true))
        {
            // Restore editor buttons and mode
            editor_play = false;
            // Same restoration as Escape in Update: Play and Save back to x 0.9, and the selectors
            // back to depth -2.
            Vector3 playPosition = GameObject.Find("Play").transform.position;
            playPosition.x = 0.9f;
            GameObject.Find("Play").transform.position = playPosition;
            Vector3 savePosition = GameObject.Find("Save").transform.position;
            savePosition.x = 0.9f;
            GameObject.Find("Save").transform.position = savePosition;
            Vector3 togglePosition = GameObject.Find("Toggle Selector").transform.position;
            togglePosition.z = -2;
            GameObject.Find("Toggle Selector").transform.position = togglePosition;
            Vector3 bonus1Position = GameObject.Find("Bonus1 Selector").transform.position;
            bonus1Position.z = -2;
            GameObject.Find("Bonus1 Selector").transform.position = bonus1Position;
            Vector3 bonus2Position = GameObject.Find("Bonus2 Selector").transform.position;
            bonus2Position.z = -2;
            GameObject.Find("Bonus2 Selector").transform.position = bonus2Position;
            Vector3 bonus3Position = GameObject.Find("Bonus3 Selector").transform.position;
            bonus3Position.z = -2;
            GameObject.Find("Bonus3 Selector").transform.position = bonus3Position;
            Vector3 bonus4Position = GameObject.Find("Bonus4 Selector").transform.position;
            bonus4Position.z = -2;
            GameObject.Find("Bonus4 Selector").transform.position = bonus4Position;
            // skipBlocks true keeps the block sprites, which already show editorLevel.
            LoadLevel("editor", true);
        }
        else
        {
            // Progress comes from PlayerPrefs, so a forced level name does not change which level
            // counts as next.
            int cl = PlayerPrefs.GetInt("CurrentLevel", 1);
            int maxl = PlayerPrefs.GetInt("MaxLevel", 1);
            // Check if finished
            if ((cl >= Defines.numberOfLevels))
            {
                // Time is banked before GameFinished is set, because RecordPlayTime adds nothing
                // once that flag is 1.
                RecordPlayTime();
                Debug.Log(("Total play time : " + PlayerPrefs.GetFloat("TotalGameTime", 0)));
                googleAnalytics.LogEvent("Game", "Finished", "Time", ((long)(PlayerPrefs.GetFloat("TotalGameTime", 0))));
                // This flag also stops later pauses, quits and destroys from adding play time.
                PlayerPrefs.SetInt("GameFinished", 1);
                Debug.Log("Going to end of game screen");
                Application.LoadLevel("end_screen");
            }
            else
            {
                // Example: CurrentLevel 7 with MaxLevel 7 becomes 8, MaxLevel is raised to 8, and
                // the attempts logged are those stored for level 7 (cl - 1), defaulting to 1.
                cl++;
                if ((cl > maxl))
                {
                    PlayerPrefs.SetInt("MaxLevel", cl);
                    googleAnalytics.LogEvent("Level", "Finished", currentLevelName, 0);
                    googleAnalytics.LogEvent("Level", "TotalAttempts", currentLevelName, PlayerPrefs.GetInt(("NbAttempts_" + (cl - 1)), 1));
                }
                // CurrentLevel is stored before the menu loads, so the next Start of the game
                // scene opens the new level.
                PlayerPrefs.SetInt("CurrentLevel", cl);
                BackToMenu();
            }
        }
    }

    /// <summary>
    /// Coroutine run when a level ends over its move limit; it logs the retry and raises the
    /// NbAttempts_&lt;level&gt; count each time. On the first retry for a level it stores a message
    /// and loads the transition_retry scene; on later ones it shows the dialog for two seconds and
    /// reloads.
    /// </summary>
    public virtual System.Collections.IEnumerator ShowTryAgain(int maxMoves)
    {
        int current_level = PlayerPrefs.GetInt("CurrentLevel", 1);
        // RetryShown<level> records that the full retry screen has been used once for this level
        // number.
        int retry_shown = PlayerPrefs.GetInt(("RetryShown" + current_level), 0);
        // Google Analytics
        googleAnalytics.LogEvent("Level", "Retry", currentLevelName, 0);
        int attempts = PlayerPrefs.GetInt(("NbAttempts_" + current_level), 0);
        attempts++;
        PlayerPrefs.SetInt(("NbAttempts_" + current_level), attempts);
        if ((retry_shown == 0))
        {
            // Flag retry
            PlayerPrefs.SetInt(("RetryShown" + current_level), 1);
            // show retry message
            string msg = defines.__(StringId.NOT_BAD);
            // The "{0}" placeholder in the localized text is replaced by the limit, e.g. maxMoves
            // 6 puts "6" there.
            msg = msg.Replace("{0}", (string.Empty + maxMoves));
            PlayerPrefs.SetString("Message", msg);
            // The message is handed over through PlayerPrefs because a new scene loads here.
            Application.LoadLevel("transition_retry");
        }
        else
        {
            string message = defines.__(StringId.TRY_AGAIN);
            message = message.Replace("{0}", (string.Empty + maxMoves));
            retry_dialog.message = message;
            // Input stays blocked by disableUI while the dialog shows; ReloadLevel's LoadLevel
            // unblocks it.
            retry_dialog.showDialog = true;
            // waits 2 seconds
            yield return new WaitForSeconds(2);
            retry_dialog.showDialog = false;
            ReloadLevel();
        }
    }

    /// <summary>
    /// Moves the ball when the ball is selected and the square for any other control. Only a move
    /// that the piece reports as done counts, plays the swoosh and, with hints on, starts showing
    /// the next hint.
    /// </summary>
    public virtual void MoveCurrentControl(Direction direction)
    {
        if ((current_control == CurrentControl.Ball))
        {
            bool moved = ball.Move(direction);
            if ((moved == true))
            {
                ball.Swoosh();
                current_moves_count++;
                if (hintsEnabled)
                {
                    StartCoroutine_Auto(hints.ShowNextMove());
                }
            }
        }
        else
        {
            bool moved = square.Move(direction);
            if ((moved == true))
            {
                square.Swoosh();
                current_moves_count++;
                if (hintsEnabled)
                {
                    StartCoroutine_Auto(hints.ShowNextMove());
                }
            }
        }
    }

    /// <summary>
    /// Handles input in a fixed order each frame: nothing while disableUI is set or help is open;
    /// then movement keys and swipes when allowed; then touches on GUI elements or screen corners;
    /// then Escape, debug and editor keys, the toggle, and the B, C and R shortcuts. A handled move
    /// or a button touch returns at once, so later steps wait for the next frame.
    /// </summary>
    public virtual void Update()
    {
        if ((disableUI == true))
        {
            return;
        }
        if (this.helpCanvas.IsActive())
        {
            return;
        }
        if ((animating == false))
        {
            // Movement is read in normal play and in editor play, but not while editing.
            if (((editor_mode == false) || (editor_play == true)))
            {
                // A key that hints reject does not return, so the checks go on to the next keys
                // and the toggle below.
                if ((Input.GetKeyDown(KeyCode.RightArrow) == true))
                {
                    if (((hintsEnabled == false)
                                || (hints.ValidateMove(current_control, Direction.RIGHT) == true)))
                    {
                        MoveCurrentControl(Direction.RIGHT);
                        return;
                    }
                }
                if ((Input.GetKeyDown(KeyCode.LeftArrow) == true))
                {
                    if (((hintsEnabled == false)
                                || (hints.ValidateMove(current_control, Direction.LEFT) == true)))
                    {
                        MoveCurrentControl(Direction.LEFT);
                        return;
                    }
                }
                if ((Input.GetKeyDown(KeyCode.DownArrow) == true))
                {
                    if (((hintsEnabled == false)
                                || (hints.ValidateMove(current_control, Direction.DOWN) == true)))
                    {
                        MoveCurrentControl(Direction.DOWN);
                        return;
                    }
                }
                if ((Input.GetKeyDown(KeyCode.UpArrow) == true))
                {
                    if (((hintsEnabled == false)
                                || (hints.ValidateMove(current_control, Direction.UP) == true)))
                    {
                        MoveCurrentControl(Direction.UP);
                        return;
                    }
                }
                // A touch must begin and end as the only touch on screen to count as a gesture.
                if ((Input.touchCount == 1))
                {
                    if ((Input.GetTouch(0).phase == TouchPhase.Began))
                    {
                        firstTouchReceived = true;
                        touchBegin = Input.GetTouch(0);
                    }
                }
                if ((Input.touchCount == 1))
                {
                    if (((Input.GetTouch(0).phase == TouchPhase.Ended) && firstTouchReceived))
                    {
                        touchEnd = Input.GetTouch(0);
                        // Example: a touch from (100, 200) to (180, 215) gives x 80 and y 15, so
                        // it is horizontal and moves right; (100, 200) to (110, 190) stays under
                        // 40 px on both axes and counts as a tap.
                        float x = (touchEnd.position.x - touchBegin.position.x);
                        float y = (touchEnd.position.y - touchBegin.position.y);
                        if (((Mathf.Abs(x) < 40)
                                    && (Mathf.Abs(y) < 40)))
                        { // it was a touch, not a swipe : NO MOVE SHOULD OCCUR
                            // Toggle case
                            singleTouchLeft = true;
                        }
                        else
                        {
                            // The larger axis wins; with equal distances the gesture is treated as
                            // vertical.
                            if ((Mathf.Abs(x) > Mathf.Abs(y)))
                            { // horizontal
                                if ((x > 0))
                                {
                                    if (((hintsEnabled == false)
                                                || (hints.ValidateMove(current_control, Direction.RIGHT) == true)))
                                    {
                                        MoveCurrentControl(Direction.RIGHT);
                                        return;
                                    }
                                }
                                else
                                {
                                    if (((hintsEnabled == false)
                                                || (hints.ValidateMove(current_control, Direction.LEFT) == true)))
                                    {
                                        MoveCurrentControl(Direction.LEFT);
                                        return;
                                    }
                                }
                            }
                            else
                            {
                                if ((y > 0))
                                {
                                    if (((hintsEnabled == false)
                                                || (hints.ValidateMove(current_control, Direction.UP) == true)))
                                    {
                                        MoveCurrentControl(Direction.UP);
                                        return;
                                    }
                                }
                                else
                                {
                                    if (((hintsEnabled == false)
                                                || (hints.ValidateMove(current_control, Direction.DOWN) == true)))
                                    {
                                        MoveCurrentControl(Direction.DOWN);
                                        return;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        // Ended touches are hit-tested against GUI elements on the main camera's GUILayer; the
        // first element hit gets OnTouchHandler, and the touch is not used as a toggle.
        GUILayer layer = ((GUILayer)(UnityEngine.Camera.main.GetComponent(typeof(GUILayer))));
        int i = 0;
        for (; i < Input.touchCount; i++)
        {
            if (Input.GetTouch(i).phase.Equals(TouchPhase.Ended))
            {
                GUIElement hit = layer.HitTest(Input.GetTouch(i).position);
                if ((hit))
                {
                    Debug.Log(("Calling OnTouchHandler for" + hit.name));
                    hit.SendMessage("OnTouchHandler");
                    singleTouchLeft = false;
                    return;
                }
                else
                {
                    // Topleft
                    float x = Input.GetTouch(i).position.x;
                    // Touch positions count pixels from the bottom-left corner, so with side
                    // menuItemW: low x and low y send to Back, low x and high y to Reload, high x
                    // and low y to Forward, and high x and high y to HelpButton.
                    float y = Input.GetTouch(i).position.y;
                    int w = Screen.width;
                    int h = Screen.height;
                    if (((x <= this.menuItemW) 
                                && (y <= this.menuItemW)))
                    {
                        GameObject.Find("Back").SendMessage("OnTouchHandler");
                        singleTouchLeft = false;
                        return;
                    }
                    if (((x <= this.menuItemW) 
                                && (y >= (h - this.menuItemW))))
                    {
                        GameObject.Find("Reload").SendMessage("OnTouchHandler");
                        singleTouchLeft = false;
                        return;
                    }
                    if ((x >= (w - this.menuItemW)))
                    {
                        if ((y <= this.menuItemW))
                        {
                            GameObject.Find("Forward").SendMessage("OnTouchHandler");
                            singleTouchLeft = false;
                            return;
                        }
                        if ((y >= (h - this.menuItemW)))
                        {
                            int cl = PlayerPrefs.GetInt("CurrentLevel", 1);
                            // Below level 5 the help corner does nothing and does not return, so a
                            // tap there can still reach the toggle below.
                            if ((5 <= cl))
                            {
                                GameObject.Find("HelpButton").SendMessage("OnTouchHandler");
                                singleTouchLeft = false;
                                return;
                            }
                        }
                    }
                }
            }
        }
        // handle keys that have been pressed
        if ((Input.GetKeyDown(KeyCode.Escape) == true))
        {
            // Escape during editor play restores the editor buttons and reloads editorLevel, as
            // MoveToNextLevel does; otherwise it returns to the menu.
            if ((editor_play == true))
            {
                editor_play = false;
                Vector3 playPosition = GameObject.Find("Play").transform.position;
                playPosition.x = 0.9f;
                GameObject.Find("Play").transform.position = playPosition;
                Vector3 savePosition = GameObject.Find("Save").transform.position;
                savePosition.x = 0.9f;
                GameObject.Find("Save").transform.position = savePosition;
                Vector3 togglePosition = GameObject.Find("Toggle Selector").transform.position;
                togglePosition.z = -2;
                GameObject.Find("Toggle Selector").transform.position = togglePosition;
                Vector3 bonus1Position = GameObject.Find("Bonus1 Selector").transform.position;
                bonus1Position.z = -2;
                GameObject.Find("Bonus1 Selector").transform.position = bonus1Position;
                Vector3 bonus2Position = GameObject.Find("Bonus2 Selector").transform.position;
                bonus2Position.z = -2;
                GameObject.Find("Bonus2 Selector").transform.position = bonus2Position;
                Vector3 bonus3Position = GameObject.Find("Bonus3 Selector").transform.position;
                bonus3Position.z = -2;
                GameObject.Find("Bonus3 Selector").transform.position = bonus3Position;
                Vector3 bonus4Position = GameObject.Find("Bonus4 Selector").transform.position;
                bonus4Position.z = -2;
                GameObject.Find("Bonus4 Selector").transform.position = bonus4Position;
                LoadLevel("editor", true);
            }
            else
            {
                BackToMenu();
            }
        }
        // The N, K and R keys and the letter shortcuts are read even while a piece is animating or
        // while editing.
        if ((Input.GetKeyDown(KeyCode.N) == true))
        {
            ShowBonusNumbers();
        }
        if ((Input.GetKeyDown(KeyCode.K) == true))
        {
            int cl = PlayerPrefs.GetInt("CurrentLevel", 1);
            // Saves a screenshot named after the stored level number, e.g.
            // "Screenshots/Level-12.png".
            Application.CaptureScreenshot((("Screenshots/Level-" + cl) + ".png"));
        }
        // In the editor, Backspace or Delete removes the selected bonus: its object goes to depth
        // -11 and its value is cleared from editorLevel.
        if (((Input.GetKeyDown(KeyCode.Backspace) == true) || (Input.GetKeyDown(KeyCode.Delete) == true)))
        {
            if ((editor_mode == true))
            {
                if ((current_control == CurrentControl.Bonus1))
                {
                    Vector3 bonusPosition = GameObject.Find("Bonus1").transform.position;
                    bonusPosition.z = -11;
                    GameObject.Find("Bonus1").transform.position = bonusPosition;
                    MoveEditorBonus(1, -1, -1);
                }
                if ((current_control == CurrentControl.Bonus2))
                {
                    Vector3 bonusPosition = GameObject.Find("Bonus2").transform.position;
                    bonusPosition.z = -11;
                    GameObject.Find("Bonus2").transform.position = bonusPosition;
                    MoveEditorBonus(2, -1, -1);
                }
                if ((current_control == CurrentControl.Bonus3))
                {
                    Vector3 bonusPosition = GameObject.Find("Bonus3").transform.position;
                    bonusPosition.z = -11;
                    GameObject.Find("Bonus3").transform.position = bonusPosition;
                    MoveEditorBonus(3, -1, -1);
                }
                if ((current_control == CurrentControl.Bonus4))
                {
                    Vector3 bonusPosition = GameObject.Find("Bonus4").transform.position;
                    bonusPosition.z = -11;
                    GameObject.Find("Bonus4").transform.position = bonusPosition;
                    MoveEditorBonus(4, -1, -1);
                }
            }
        }
        // The toggle comes from Space or from a tap that nothing else took, and the tap flag is
        // cleared either way. If hints allow it, it logs "TG", switches between square and ball,
        // swaps their idle states and plays a different clip for each direction.
        if (((Input.GetKeyDown(KeyCode.Space) == true) || singleTouchLeft))
        {
            singleTouchLeft = false;
            if (((hintsEnabled == false) || (hints.ValidateToggle() == true)))
            {
                LogMove("TG");
                // Any control other than Square, including editor selections, switches to Square
                // here.
                if ((current_control == CurrentControl.Square))
                {
                    SetCurrentSelector(CurrentControl.Ball);
                    ball.SetIdle(false);
                    square.SetIdle(true);
                    this.GetComponent<AudioSource>().clip = toggleClip1;
                    this.GetComponent<AudioSource>().Play();
                }
                else
                {
                    SetCurrentSelector(CurrentControl.Square);
                    ball.SetIdle(true);
                    square.SetIdle(false);
                    this.GetComponent<AudioSource>().clip = toggleClip2;
                    this.GetComponent<AudioSource>().Play();
                }
                if (hintsEnabled)
                {
                    StartCoroutine_Auto(hints.ShowNextMove());
                }
            }
        }
        // B and C select a piece directly, without changing idle states, logging a move or asking
        // hints.
        if ((Input.GetKeyDown(KeyCode.B) == true))
        {
            SetCurrentSelector(CurrentControl.Ball);
        }
        if ((Input.GetKeyDown(KeyCode.C) == true))
        {
            SetCurrentSelector(CurrentControl.Square);
        }
        // R reloads the level like the Reload button, counting another try.
        if ((Input.GetKeyDown(KeyCode.R) == true))
        {
            ReloadLevel();
        }
    }
}
