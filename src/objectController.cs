/*
 * Controls one grid object or the player in a stage, and can also act as a static preview.
 * setObjectParams records its start cell and sprite level. checkMove raycasts ahead to decide
 * whether a step is allowed, pushing at most one object. moveObjectToGrid stacks an undo, reports
 * the move to sc and tweens there, and endMove clears the moving flags. Undo and reset jump
 * straight to a cell.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class objectController : MonoBehaviour {
    public int gridX;
    public int gridY;
    public int objectNum;
    public int stageLv;
    public bool isPlayer;
    public bool isMoving;
    public bool isAnimated;
    public bool isFlipped;
    public float animationSpeed = .5f;

    stageController sc;
    int initX;
    int initY;
    SpriteRenderer sr;
    [SerializeField]
    Sprite[] objectImages;
    [SerializeField]
    GameObject effect;

    audioManager am;

    // Use this for initialization

    void Awake () {
        sr = GetComponentInChildren<SpriteRenderer>();
        // Instantiated copies carry a "(Clone)" suffix, so it is stripped to load the Resources
        // sprite set named after the prefab, e.g. "crate(Clone)" loads "crate".
        string objectName = name.Replace("(Clone)", string.Empty);
        objectImages = Resources.LoadAll <Sprite>(objectName);
    }

    void Start () {
        sc = stageController.Instance;
        am = GameObject.Find("audioManager").GetComponent<audioManager>();

    }

    public void setObjectParams(int x, int y, int num, int lv, bool flipx) {
        initX = x;
        initY = y;
        gridX = x;
        gridY = y;
        objectNum = num;
        stageLv = lv;
        isFlipped = flipx;

        changeSprite(stageLv);
        if (isAnimated)
            StartCoroutine(animateSprite(stageLv));
    }

    public bool checkMove(Direction dir) {
        // The ray starts one tileInterval away in dir and runs one more tileInterval, covering the
        // adjacent cell up to the one beyond; only the direction of the second argument matters.
        RaycastHit2D hit = Physics2D.Raycast((Vector2)transform.position + (Vector2)directionToVector(dir) * sc.tileInterval, directionToVector(dir) * sc.tileInterval / 4, sc.tileInterval);

        if (hit.collider != null) {
            Debug.Log(hit.collider);
            if (hit.collider.tag == sc.wallTag) {
                Debug.Log("hit wall");
                return false;
            } else if (hit.collider.tag == sc.objectTag) {
                Debug.Log("hit object");
                // A hit object may be pushed only when the cell past it is empty, so two objects
                // in a row, or an object against a wall, block the move.
                if (hit.collider.GetComponent<objectController>().checkNextObject(dir) ){
                    Debug.Log("only 1 object");
                    return true;
                }
                else {
                    Debug.Log("2 object");
                    return false;
                }
            } else {
                    return true;
            }
        } else {
            return true;
        }
    }

    public bool checkNextObject(Direction dir) {
        RaycastHit2D hit = Physics2D.Raycast((Vector2)transform.position + (Vector2)directionToVector(dir) * sc.tileInterval, directionToVector(dir) * sc.tileInterval / 4, sc.tileInterval);

        // Any collider at all, wall or object, counts as blocked.
        if (hit.collider != null)
            return false;
        else
            return true;
   }


    Vector3 directionToVector(Direction dir) {
        Vector3 vec = Vector3.zero;
        switch (dir) {
            case Direction.Up:
                vec = Vector3.up;
                break;
            case Direction.Left:
                vec = Vector3.left;
                break;
            case Direction.Right:
                vec = Vector3.right;
                break;
            case Direction.Down:
                vec = Vector3.down;
                break;
        }
        return vec;
    }

    public void moveObjectToGrid(int x, int y, Direction dir, bool check) {

        Vector3 pos = sc.gridToPosition(x, y);

       // Calls arriving mid-tween are dropped. The undo is stacked with the old cell before gridX
       // and gridY change, and sc gets both the old and the new cell.
       if (!isMoving) {
            isMoving = true;
            Undo undo = new Undo();
            undo.setInfo(gameObject, UndoType.move, new Vector2(gridX, gridY), dir);
            sc.stackUndo(undo);
            sc.moveObjectToGrid(new Vector2(gridX, gridY), new Vector2(x, y), objectNum, check, true);
            gridX = x;
            gridY = y;

            // iTween calls endMove on this GameObject when the linear tween of sc.moveSpeed
            // seconds ends.
            iTween.MoveTo(gameObject, iTween.Hash("position", pos, "time", sc.moveSpeed, "oncomplete", "endMove", "oncompletetarget", gameObject, "easeType", "linear"));
        }

    }

    public void undoObject(int x, int y) {

        Vector3 pos = sc.gridToPosition(x, y);

        // Undo moves instantly and stacks no new undo entry.
        sc.moveObjectToGrid(new Vector2(gridX, gridY), new Vector2(x, y), objectNum, true, false);
        gridX = x;
        gridY = y;
        gameObject.transform.position = pos;
    }

    public void backToInitPos() {

        Vector3 pos = sc.gridToPosition(initX, initY);

        gridX = initX;
        gridY = initY;
        gameObject.transform.position = pos;
    }

    public void endMove() {
        isMoving = false;
        if (isPlayer)
            sc.isMoving = false;
    }

    public void showEffect(bool isActive) {
        bool beforeActivation = effect.activeSelf;
        effect.SetActive(isActive);

        // The sound plays only when the effect goes from hidden to shown, so repeated calls with
        // true stay silent.
        if (isActive && !beforeActivation) {
            effect.GetComponent<effectController>().playSound();
        }
    }

    public void showEffectWithNoSound(bool isActive) {

        effect.SetActive(isActive);

        if (isActive) {
            effect.GetComponent<effectController>().activateWithNoSound();
        }
    }

    public void changeSprite(int lv) {

        sr.sprite = objectImages[lv];
        sr.flipX = isFlipped;
    }

    /// <summary>
    /// Alternates frame lv with frame lv + 6, e.g. 2 and 8, so objectImages needs at least lv + 7
    /// sprites; isAnimated is rechecked only after each full cycle.
    /// </summary>
    public IEnumerator animateSprite(int lv) {
        while (isAnimated) {
            yield return new WaitForSeconds(animationSpeed);
            changeSprite(lv + 6);
            yield return new WaitForSeconds(animationSpeed);
            changeSprite(lv);
        }
        yield return null;
    }

    public void settingForPreview(int layerOrder, string layerName, float size, int lv, bool flipx) {

        isFlipped = flipx;

        changeSprite(lv);

        sr.sortingOrder = layerOrder;
        sr.sortingLayerName = layerName;

        // Scale is multiplied: size 0.5 on scale 1 gives 0.5, and a second call gives 0.25.
        gameObject.transform.localScale *= size;

        if (GetComponentInChildren<Animator>())
            GetComponentInChildren<Animator>().Stop();


    }
}
