/*
 * Builds a stage from the floor and object strings held by sm, places tiles and pieces on a tileX
 * by tileY grid centred on the origin, then handles arrow moves, undo, restart and the clear. Each
 * movePlayer call resets undoGroup, which stackUndo fills, and pushes a copy onto undoHistory;
 * undo pops one group and returns each entry's object to its saved cell. moveObjectToGrid keeps
 * the objects grid in step with the pieces and, when checking, tests whether every non-player
 * piece stands on a goal floor. isMoving and isCleared block the input methods.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Game scene singleton: places the stage chosen in the menu, moves the player, keeps the grid of
/// object codes, the undo history and the step count, and clears the stage.
/// </summary>
public class stageController : MonoBehaviour {

    public float tileInterval = .5f;
    public float moveSpeed = .2f;
    public string wallTag = "wall";
    public string objectTag = "object";
    public bool isMoving;
    public string menuSceneName = "main";

    public int tileX = 10;
    public int tileY = 10;
    // Cells are 1.5 tileIntervals apart, so a piece's ray, from one tileInterval out and one
    // tileInterval long, reaches the next cell and not the one after it.
    public float tileSize = .75f;
    [SerializeField]
    int goalFloorNum = 3;

    [SerializeField]
    scoreManager sm;
    [SerializeField]
    prefabManager pm;
    [SerializeField]
    stepDatas sd;
    [SerializeField]
    Text stepText;
    [SerializeField]
    GameObject clearDialog;
    [SerializeField]
    Text clearStepText;
    [SerializeField]
    GameObject[] clearStars;
    [SerializeField]
    GameObject newRecord;
    [SerializeField]
    GameObject heartDialog;

    /// <summary>
    /// Both grids are indexed [x, y], with row y = 0 at the top; initObjects keeps the starting
    /// codes for restart.
    /// </summary>
    int[,] floor;
    int[,] objects;
    int[,] initObjects;
    objectController player;
    List<objectController> pieces = new List<objectController>();
    UndoGroup undoGroup = new UndoGroup();
    Stack<UndoGroup> undoHistory = new Stack<UndoGroup>();
    int stepNum;
    bool isCleared;

    static stageController instance = null;

    public static stageController Instance {
        get { return instance; }
    }

    void Awake() {
        // Each load of the game scene makes the new controller the Instance.
        instance = this;
    }

    void Start() {
        floor = stringToIntArray(sm.stageFloorData);
        initObjects = stringToIntArray(sm.stageObjectData);
        // A copy, because moves write into objects while restart needs initObjects unchanged.
        objects = (int[,])initObjects.Clone();

        for (int y = 0; y < tileY; y++) {
            for (int x = 0; x < tileX; x++) {
                // Floor code 0 leaves the cell empty; a positive code indexes pm.floorTilePrefab.
                if (floor[x, y] > 0)
                    Instantiate(pm.floorTilePrefab[floor[x, y]]).transform.position = gridToPosition(x, y);

                // Object codes as in menuController.showStagePreview.
                int code = objects[x, y];
                // The order matters, since a player code also exceeds 500: 503 places
                // objectPrefab[3] flipped, and 3 places objectPrefab[3] unflipped.
                if (code > 900)
                    player = placePiece(pm.playerPrefab, x, y, code, false);
                else if (code > 500)
                    placePiece(pm.objectPrefab[code - 500], x, y, code, true);
                else if (code > 0)
                    placePiece(pm.objectPrefab[code], x, y, code, false);
            }
        }
        showStep();
    }

    objectController placePiece(GameObject prefab, int x, int y, int code, bool flipx) {
        GameObject g = Instantiate(prefab);
        g.transform.position = gridToPosition(x, y);
        objectController oc = g.GetComponent<objectController>();
        oc.setObjectParams(x, y, code, sm.stageLv, flipx);
        pieces.Add(oc);
        return oc;
    }

    int[,] stringToIntArray(string str) {
        int[,] result = new int[tileX, tileY];
        // Rows are split on ':' and cells on ','; too few rows or cells, or a cell that isn't an
        // integer, throws.
        string[] rows = str.Split(':');
        for (int y = 0; y < tileY; y++) {
            string[] cells = rows[y].Split(',');
            for (int x = 0; x < tileX; x++)
                result[x, y] = int.Parse(cells[x]);
        }
        return result;
    }

    public Vector3 gridToPosition(int x, int y) {
        // With tileX = 10 and tileSize = .75, x = 0 gives -4.5 * .75 = -3.375 and x = 9 gives
        // 3.375; y is negated, so y = 0 is the top row at 3.375.
        return new Vector3((x - (tileX - 1) / 2f) * tileSize, -(y - (tileY - 1) / 2f) * tileSize, 0);
    }

    /// <summary>
    /// A linear search that returns null for an empty cell.
    /// </summary>
    objectController pieceAt(int x, int y) {
        foreach (objectController o in pieces)
            if (o.gridX == x && o.gridY == y)
                return o;
        return null;
    }

    /// <summary>
    /// The arrow buttons: dir is a Direction's number. An object in the next cell is pushed one
    /// cell, then the player moves; a move that happens is one step.
    /// </summary>
    public void movePlayer(int dir) {
        if (isMoving || isCleared)
            return;
        Direction d = (Direction)dir;
        player.GetComponent<playerController>().changeDirection(d);
        // The player turns to face d even when the move is refused, and then no step is counted.
        if (!player.checkMove(d))
            return;

        int dx = d == Direction.Left ? -1 : d == Direction.Right ? 1 : 0;
        // Up is -1 because grid rows count downward from the top.
        int dy = d == Direction.Up ? -1 : d == Direction.Down ? 1 : 0;
        int x = player.gridX + dx;
        int y = player.gridY + dy;

        isMoving = true;
        // Cleared first, so the group holds only this step's entries.
        undoGroup.Reset();
        stepNum++;
        showStep();

        // The object goes first, so the player's entry is undone first.
        objectController pushed = pieceAt(x, y);
        if (pushed != null)
            pushed.moveObjectToGrid(x + dx, y + dy, d, false);
        player.moveObjectToGrid(x, y, d, true);

        // A clone is pushed because the same undoGroup is reset at the next step.
        undoHistory.Push(undoGroup.Clone());
    }

    public void stackUndo(Undo undo) {
        undoGroup.Push(undo);
    }

    public void moveObjectToGrid(Vector2 from, Vector2 to, int objectNum, bool check, bool isMove) {
        // The old cell is cleared before the new one is written, so a move onto the same cell
        // keeps its code.
        objects[(int)from.x, (int)from.y] = 0;
        objects[(int)to.x, (int)to.y] = objectNum;

        if (!check)
            return;

        // It starts true, so a stage with no non-player pieces clears on its first checked move.
        bool allOnGoal = true;
        foreach (objectController o in pieces) {
            if (o.isPlayer)
                continue;
            // The moving piece takes its new cell only after this call.
            Vector2 cell = new Vector2(o.gridX, o.gridY);
            if (cell == from)
                cell = to;
            bool onGoal = floor[(int)cell.x, (int)cell.y] == goalFloorNum;
            if (isMove)
                o.showEffect(onGoal);
            else
                o.showEffectWithNoSound(onGoal);
            allOnGoal &= onGoal;
        }

        // A call with isMove false only updates the effects silently and never clears.
        if (allOnGoal && isMove)
            clearStage();
    }

    public void undo() {
        if (isMoving || isCleared || undoHistory.Count == 0)
            return;
        // undoPos is the cell each recorded object returns to.
        foreach (Undo u in undoHistory.Pop().undoStack)
            u.objectEntity.GetComponent<objectController>().undoObject((int)u.undoPos.x, (int)u.undoPos.y);
        stepNum--;
        showStep();
    }

    public void restart() {
        if (isMoving || isCleared)
            return;
        foreach (objectController o in pieces) {
            o.backToInitPos();
            if (!o.isPlayer)
                o.showEffectWithNoSound(false);
        }
        objects = (int[,])initObjects.Clone();
        // Emptying the history stops undo from walking back past the start.
        undoHistory.Clear();
        stepNum = 0;
        showStep();
    }

    void showStep() {
        stepText.text = stepNum.ToString();
    }

    void clearStage() {
        isCleared = true;

        // Stars as stageButtonController rates them.
        int step1, step2, step3;
        databaseManager.Instance.getRating(sm.stageLv, sm.stageNum, out step1, out step2, out step3);
        // With step3 = 10 and step2 = 15, 12 steps earn 2 stars and 20 steps earn 1.
        int rating = 1;
        if (stepNum <= step3)
            rating = 3;
        else if (stepNum <= step2)
            rating = 2;

        // setStepData reports whether this clear is a new record.
        bool isNewRecord = sd.setStepData(sm.stageLv, sm.stageNum, stepNum, rating);

        clearDialog.SetActive(true);
        clearStepText.text = stepNum.ToString();
        for (int i = 0; i < clearStars.Length; i++)
            clearStars[i].SetActive(i < rating);
        newRecord.SetActive(isNewRecord);
    }

    /// <summary>
    /// The clear dialog's button: the interstitial is shown, and its close brings the heart dialog.
    /// </summary>
    public void showInterstitial() {
        clearDialog.SetActive(false);
        admobManager.interstitial.Show();
    }

    public void showHeartDialog() {
        // The count starts at 0 when nothing is saved, and each call adds one.
        int heart = ES2.Exists("heartData") ? ES2.Load<int>("heartData") : 0;
        ES2.Save<int>(heart + 1, "heartData");
        heartDialog.SetActive(true);
    }

    public void backToMenu() {
        transitionManager.LoadScene(menuSceneName);
    }
}
