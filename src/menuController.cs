/*
 * Runs the menu scene: it keeps one static instance and loads saved stage step and rating arrays
 * and the heart count in Awake. Start then either reopens the stage panel recorded in sm or fades
 * in the main buttons, and spawns the tutorial on first launch. Stage dialogs fetch layout strings
 * from dm, store them in sm and draw a preview by parsing the strings into grids and placing
 * prefabs. Conversation buttons under newMessage are rechecked against the star and heart totals
 * to set their locks and the badge count. Saved values live under ES2 keys, which resetData
 * clears.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class menuController : MonoBehaviour {

    databaseManager dm;

    public string gameSceneName = "game";

    audioManager am;
    [SerializeField]
    int buttonSoundNum = 2;

    [SerializeField]
    GameObject stageSelectCanvas;
    [SerializeField]
    GameObject activeCanvas;
    [SerializeField]
    GameObject messageCanvas;
    [SerializeField]
    GameObject[] stagePanel;
    GameObject currentStagePanel;
    [SerializeField]
    GameObject stageInfoDialog;
    [SerializeField]
    GameObject settingDialog;
    [SerializeField]
    GameObject confirmationDialog;
    [SerializeField]
    scoreManager sm;
    [SerializeField]
    prefabManager pm;
    [SerializeField]
    stepDatas sd;
    [SerializeField]
    Text totalStarNumText;
    [SerializeField]
    Text totalHeartNumText;
    [SerializeField]
    int totalStarNum;
    [SerializeField]
    int totalHeartNum;
    [SerializeField]
    buttonPanelController buttonPanel;
    [SerializeField]
    messengerPanelController messengerPanel;
    [SerializeField]
    chatPanelController chatPanel;
    [SerializeField]
    Transform newMessage;
    [SerializeField]
    badgeController badge;

    //tutorial
    [SerializeField]
    GameObject tutorial1;
    [SerializeField]
    GameObject tutorial2;

    //special
    [SerializeField]
    GameObject secretMessage;

    public bool buttonIsShown;

    public int tileX = 10;
    public int tileY = 10;
    public float tileInterval = .5f;
    public float tileSize = .5f;

    char colSplit = ',';
    char rowSplit = ':';


    static menuController instance = null;

    public static menuController Instance {
        get { return instance; }
    }

    /// <summary>
    /// Awake both claims the singleton and loads data, so the totals are ready before any Start in
    /// the scene asks for them; a second copy destroys only this component, not its GameObject.
    /// </summary>
    void Awake() {
        if (instance == null)
            instance = this;
        else
            Destroy(this);
        loadData();
    }

    // Use this for initialization
    void Start() {
        dm = databaseManager.Instance;
        am = GameObject.Find("audioManager").GetComponent<audioManager>();
        // Delayed by a coroutine because the buttons assign mc in their own Start, and their check
        // methods call back into mc.
        StartCoroutine("initCheckNewMessage");

        buttonIsShown = false;

        // A non-zero sm.stageLv means the player came back from a stage, so that level's panel is
        // shown without its fade and the stored level and number are cleared.
        if (sm.stageLv > 0) {
            showStagePanel(sm.stageLv);
            sm.stageLv = 0;
            sm.stageNum = 0;
        } else
            buttonPanel.fadeInButtonPanel();

        // tutorial1 is instantiated after tutorial2, so it becomes the later sibling and is drawn
        // above it; the "tutorial" key limits this to the first launch.
        if (ES2.Exists("tutorial")) return;
        else {
            GameObject t2 = Instantiate(tutorial2);
            t2.transform.SetParent(messageCanvas.transform, false);

            GameObject t1 = Instantiate(tutorial1);
            t1.transform.SetParent(messageCanvas.transform, false);

            ES2.Save<int>(1, "tutorial");

        }
    }

    // Update is called once per frame
    void Update() {

    }

    void showStagePanel(int stageLv) {
        // Levels are one-based: stageLv 1 maps to stagePanel[0], and values below 1 only log an
        // error.
        int lv = stageLv - 1;

        if (lv < 0)
            Debug.LogError("wrong stageNum");
        else {
            stagePanel[lv].SetActive(true);
            stagePanel[lv].GetComponent<stagePanelController>().forceShowStagePanel();
            currentStagePanel = stagePanel[lv];
        }
    }


    public void fadeInStagePanel(int stageLv) {
        buttonPanel.fadeOutButtonPanel();

        int lv = stageLv - 1;

        if (lv < 0)
            Debug.LogError("wrong stageNum");
        else {
            stagePanel[lv].SetActive(true);
            currentStagePanel = stagePanel[lv];
        }

    }

    public void fadeOutStagePanel() {
        resetScoreManager();
        buttonPanel.fadeInButtonPanel();

        // Relies on currentStagePanel having been set earlier by showStagePanel or
        // fadeInStagePanel.
        currentStagePanel.GetComponent<stagePanelController>().fadeOutStagePanel();
        buttonIsShown = true;
    }

    public void showStageInfoDialog(int lv, int num, int step, int rating, Vector2 pos) {
        string info;
        string floor;
        string obj;
        dm.getStageData(lv, num, out info, out floor, out obj);

        GameObject g = Instantiate(stageInfoDialog);
        g.transform.SetParent(activeCanvas.transform, false);
        g.GetComponent<dialogController>().setInfoText(info);
        g.GetComponent<dialogController>().setStepAndStarNum(step, rating);
        g.GetComponent<dialogController>().setStageName(lv, num);
        // sm gets the level before showStagePreview runs, because setPrefab passes sm.stageLv on
        // to pick each object's sprite.
        sm.stageLv = lv;
        sm.stageNum = num;
        sm.stageFloorData = floor;
        sm.stageObjectData = obj;

        showStagePreview(g.transform, floor, obj);
    }

    public void showSettingDialog() {
        GameObject g = Instantiate(settingDialog);
        g.transform.SetParent(messageCanvas.transform, false);
    }

    public void showConfirmationDialog() {
        GameObject g = Instantiate(confirmationDialog);
        g.transform.SetParent(messageCanvas.transform, false);
    }

    public void resetScoreManager() {
        sm.stageLv = 0;
        sm.stageNum = 0;
        sm.stageFloorData = string.Empty;
        sm.stageObjectData = string.Empty;
    }

    public void gotoStage() {
        transitionManager.LoadScene(gameSceneName);
    }

    public void showStagePreview(Transform dialogEntitiy, string fd, string od) {
        int[,] floor;
        stringToIntArray(fd, out floor);

        int[,] obj;
        stringToIntArray(od, out obj);

        for (int y = 0; y < tileY; y++) {
            for (int x = 0; x < tileX; x++) {
                // A floor code n above zero places floorTilePrefab[n] at sorting order 1; zero
                // leaves the cell empty.
                if (floor[x, y] > 0) {
                    setPrefab(pm.floorTilePrefab[floor[x, y]], x, y, 1, false, dialogEntitiy);
                }

                if (obj[x, y] > 0) {
                    // Object codes: above 900 is the player; 501 to 900 index objectPrefab after
                    // subtracting 500 and are mirrored (503 gives objectPrefab[3] flipped); 1 to
                    // 500 index it directly. All objects use sorting order 2.
                    if (obj[x, y] > 900) {
                        setPrefab(pm.playerPrefab, x, y, 2, false, dialogEntitiy);
                    } else if (obj[x, y] > 500) {
                        setPrefab(pm.objectPrefab[obj[x, y] - 500], x, y, 2, true, dialogEntitiy);
                    } else {
                        setPrefab(pm.objectPrefab[obj[x, y]], x, y, 2, false, dialogEntitiy);
                    }
                }
            }
        }
    }

    public GameObject setPrefab(GameObject prefab, int x, int y, int order, bool flipx, Transform par) {

        GameObject g = Instantiate(prefab);
        // SetParent keeps the world position here, and that world position is then overwritten
        // with the grid spot lowered by 0.25.
        g.transform.SetParent(par);
        g.transform.position = gridToPosition(x, y);
        g.transform.position += new Vector3(0, -0.25f, 0);

        // Instantiate has already run the object's Awake, so its sprites are loaded when
        // settingForPreview picks one by sm.stageLv on the fixed "active" layer.
        if (g.GetComponent<objectController>())
            g.GetComponent<objectController>().settingForPreview(order, "active", tileSize, sm.stageLv, flipx);

        return g;
    }

    public void stringToIntArray(string str, out int[,] strs) {

        // Rows are split on ':' and cells on ','. Row i becomes y = i and cell j becomes x = j, so
        // "1,2,...:..." puts 2 at strs[1,0]. Fewer than tileY rows or tileX cells, or a
        // non-numeric cell, throws.
        strs = new int[tileX, tileY];

        string[] row = str.Split(rowSplit);

        for (int i = 0; i < tileY; i++) {
            string[] column = row[i].Split(colSplit);

            for (int j = 0; j < tileX; j++) {
                strs[j, i] = int.Parse(column[j]);
            }
        }
    }

    public Vector3 gridToPosition(int x, int y) {
        // Cells are tileInterval*tileSize apart, y grows downward, and the grid is centred on the
        // origin: with the defaults the step is 0.25, so (0,0) maps to (-1.125, 1.125) and (9,9)
        // to (1.125, -1.125).
        return new Vector3(x * tileInterval * tileSize, -y * tileInterval * tileSize, 0) - new Vector3((tileX - 1) * tileInterval * tileSize / 2, -(tileY - 1) * tileInterval * tileSize / 2, 0);
    }

    public void playButtonSound() {
        am.playSound(buttonSoundNum);
    }

    public void fadeInMessenger() {
        messengerPanel.fadeInPanel();
    }
    public void fadeOutMessenger() {
        messengerPanel.fadeOutPanel();

    }

    public void fadeInMessage() {
        chatPanel.fadeInPanel();
    }
    public void fadeOutMessage() {
        chatPanel.fadeOutPanel();

    }
    public void hideMessage() {
        chatPanel.hidePanel();
    }
    public void setChats(Bubble[] chats) {
        chatPanel.setChats(chats);
    }

    public bool getChatsIsDisplayed() {
        return chatPanel.getChatsIsDisplayed();
    }

    public void checkTotalStarNum() {
    }

    public int getTotalStarNum() {
        return sd.getTotalStarNum();
    }

    public void setTotalStarNum() {
        totalStarNum = sd.getTotalStarNum();
        // The total is shown out of 360, and reaching 360 reveals secretMessage.
        totalStarNumText.text = totalStarNum + "/360";

        if (totalStarNum >= 360)
            secretMessage.SetActive(true);
    }

    public void setTotalHeartNum() {
        // A missing heartData key means zero hearts.
        if (ES2.Exists("heartData"))
            totalHeartNum = ES2.Load<int>("heartData");
        else
            totalHeartNum = 0;
        totalHeartNumText.text = totalHeartNum + "";
    }

    public int getTotalHeartNum() {
        return totalHeartNum;
    }

    public IEnumerator initCheckNewMessage() {
        yield return new WaitForSeconds(.5f);
        unlockAndCheckNewMessage();
        yield return null;

    }

    public void unlockAndCheckNewMessage() {
        int badgeNum = 0;
        // Only active children count. Each one is first locked or unlocked against the current
        // totals, then counted if it is unlocked and its chat flag is unsaved. A child with both
        // button components is handled only by the star path.
        foreach (Transform t in newMessage) {
            if (t.gameObject.activeSelf) {
                if (t.GetComponent<messengerButtonController>()) {
                    t.GetComponent<messengerButtonController>().checkTotalStarNum();
                    if (t.GetComponent<messengerButtonController>().isNewMessage())
                        badgeNum++;
                } else if (t.GetComponent<mbcHeartVer>()) {
                    t.GetComponent<mbcHeartVer>().checkTotalHeartNum();
                    if (t.GetComponent<mbcHeartVer>().isNewMessage())
                        badgeNum++;
                }
            }
        }

        badge.setBadgeNum(badgeNum);
    }

    public void checkNewMessage() {
        int badgeNum = 0;
        // Same pass as unlockAndCheckNewMessage, run again whenever a conversation is opened so
        // the badge reflects it.
        foreach (Transform t in newMessage) {
            if (t.gameObject.activeSelf) {
                if (t.GetComponent<messengerButtonController>()) {
                    t.GetComponent<messengerButtonController>().checkTotalStarNum();
                    if (t.GetComponent<messengerButtonController>().isNewMessage())
                        badgeNum++;
                } else if (t.GetComponent<mbcHeartVer>()) {
                    t.GetComponent<mbcHeartVer>().checkTotalHeartNum();
                    if (t.GetComponent<mbcHeartVer>().isNewMessage())
                        badgeNum++;
                }
            }
        }

        badge.setBadgeNum(badgeNum);
    }

    void saveData() {
    }

    void loadData() {
        // Arrays are reset first, so any stage without a saved key keeps the reset values; the
        // totals and their labels are recomputed only after all ten keys are checked.
        sd.resetStepData();

        if (ES2.Exists("saveData?tag=stage1stepDatas"))
            sd.stage1Steps = ES2.LoadArray<int>("saveData?tag=stage1stepDatas");
        if (ES2.Exists("saveData?tag=stage2stepDatas"))
            sd.stage2Steps = ES2.LoadArray<int>("saveData?tag=stage2stepDatas");
        if (ES2.Exists("saveData?tag=stage3stepDatas"))
            sd.stage3Steps = ES2.LoadArray<int>("saveData?tag=stage3stepDatas");
        if (ES2.Exists("saveData?tag=stage4stepDatas"))
            sd.stage4Steps = ES2.LoadArray<int>("saveData?tag=stage4stepDatas");
        if (ES2.Exists("saveData?tag=stage5stepDatas"))
            sd.stage5Steps = ES2.LoadArray<int>("saveData?tag=stage5stepDatas");

        if (ES2.Exists("saveData?tag=stage1rateDatas"))
            sd.stage1Rates = ES2.LoadArray<int>("saveData?tag=stage1rateDatas");
        if (ES2.Exists("saveData?tag=stage2rateDatas"))
            sd.stage2Rates = ES2.LoadArray<int>("saveData?tag=stage2rateDatas");
        if (ES2.Exists("saveData?tag=stage3rateDatas"))
            sd.stage3Rates = ES2.LoadArray<int>("saveData?tag=stage3rateDatas");
        if (ES2.Exists("saveData?tag=stage4rateDatas"))
            sd.stage4Rates = ES2.LoadArray<int>("saveData?tag=stage4rateDatas");
        if (ES2.Exists("saveData?tag=stage5rateDatas"))
            sd.stage5Rates = ES2.LoadArray<int>("saveData?tag=stage5rateDatas");

        sd.checkTotalStarNum();
        setTotalStarNum();
        setTotalHeartNum();
    }

    public void resetData() {
        // Deletes each store this controller and the buttons read, including the chat flags and
        // the tutorial marker, then loads the title scene so everything starts from empty.
        ES2.Delete("saveData");
        ES2.Delete("flagData");
        ES2.Delete("heartData");
        ES2.Delete("ghostData");
        ES2.Delete("tutorial");
        SceneManager.LoadScene("title");
    }

    public void getHeartManually() {
        // Adds one heart to the saved count, starting at 1 when none is stored, then refreshes the
        // label; button locks are not rechecked here.
        if (ES2.Exists("heartData")) {
            int currentHeart = ES2.Load<int>("heartData");
            currentHeart++;
            ES2.Save<int>(currentHeart, "heartData");
        } else {
            ES2.Save<int>(1, "heartData");
        }
        setTotalHeartNum();
    }
}
