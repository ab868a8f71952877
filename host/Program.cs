// The engine's part for the game: makes the assets once, builds the scenes from the game's own
// classes, runs the frames and passes the player's taps to the handlers. Each line on standard
// input is "<object> <method> [argument]" or "slide <object> <value>".
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using Google2u;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// Holds the assets made once in static fields and hands them to the scene builders title, main and
/// game, which Start registers by name. After Start, each Tap call presses at most one object and
/// then advances the frames, so Start must come before any Tap.
/// </summary>
public static class Host {

    /// <summary>
    /// Tap runs 50 frames of this length per line, so each line moves the game on by 50 × 0.02 = 1
    /// second.
    /// </summary>
    const float frameTime = .02f;

    /// <summary>
    /// Filled by makeAssets during Engine.Build and read again each time main or game is built, so
    /// every scene load gets the same score, step, prefab and icon objects.
    /// </summary>
    static scoreManager sm;
    static stepDatas sd;
    static prefabManager pm;
    static messengerIcon mi;
    static AudioClip[] bgmClips;
    static AudioClip[] soundClips;

    /// <summary>
    /// The first argument names the save folder, "save" under the working directory when none is
    /// given; reading stops at the end of standard input.
    /// </summary>
    public static void Main(string[] args) {
        Console.Write(Start(args.Length > 0 ? args[0] : "save"));
        string line;
        while ((line = Console.ReadLine()) != null)
            Console.Write(Tap(line));
    }

    /// <summary>A new start, with the saves in savePath, at the title; returns what was printed.</summary>
    public static string Start(string savePath) {
        Engine.Reset();
        // The folder must exist before anything is saved, because the ES2 stub joins each save
        // path onto persistentDataPath and creates files there without making folders.
        Directory.CreateDirectory(savePath);
        Application.persistentDataPath = savePath;
        Engine.Build(makeAssets);
        SceneManager.Register("title", title);
        SceneManager.Register("main", main);
        // "prolog" gets an empty builder, so loading it gives a scene with nothing made here.
        SceneManager.Register("prolog", () => { });
        SceneManager.Register("game", game);
        SceneManager.LoadScene("title");
        // An empty line has no words, so this presses nothing and only runs the frames, returning
        // what the title printed and its report.
        return Tap(string.Empty);
    }

    /// <summary>Runs one line of taps and a second of frames; returns what was printed.</summary>
    public static string Tap(string line) {
        // Everything the game writes to the console while pressing and running frames goes into
        // output; the finally block restores the real console even when a pressed method throws.
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try {
            // Lines with fewer than two words, such as a blank line or a lone name, press nothing
            // but still run the frames.
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length >= 2)
                press(words);
            for (int i = 0; i < 50; i++)
                Engine.Frame(frameTime);
        } finally {
            Console.SetOut(console);
        }
        // The StringWriter's text is what was printed, followed by the state after the last frame.
        return output + Report();
    }

    static void press(string[] words) {
        // For "slide bgmSlider 0.5" the object is words[1] and the value words[2]; otherwise
        // words[0] is the object, words[1] the method and the rest its arguments.
        bool slide = words[0] == "slide";
        string name = slide ? words[1] : words[0];
        // GameObject.Find sees only active objects; the second try finds copies made by
        // Instantiate, which Unity names with "(Clone)" appended, such as
        // "stageInfoDialog(Clone)".
        GameObject g = GameObject.Find(name) ?? GameObject.Find(name + "(Clone)");
        if (g == null) {
            Console.WriteLine("no active object " + name);
        } else if (g.GetComponent<Button>() && !g.GetComponent<Button>().interactable) {
            Console.WriteLine(name + " is locked");
        } else if (slide) {
            // Parsed with the invariant culture, so "0.5" reads as one half whatever the machine's
            // locale.
            g.GetComponent<Slider>().value = float.Parse(words[2], CultureInfo.InvariantCulture);
        } else {
            // Components are tried in their order on the object; the first public instance method
            // with that name and exactly as many parameters as given arguments is invoked, and the
            // rest are skipped.
            foreach (Component c in g.GetComponents<Component>()) {
                MethodInfo m = c.GetType().GetMethod(words[1], BindingFlags.Instance | BindingFlags.Public);
                if (m == null || m.GetParameters().Length != words.Length - 2)
                    continue;
                // Each word is converted to its parameter's type: "stageInfoDialog(Clone)
                // setStepAndStarNum 12 3" calls setStepAndStarNum(12, 3) with both strings turned
                // into int.
                object[] args = m.GetParameters().Select((p, i) => Convert.ChangeType(words[i + 2], p.ParameterType, CultureInfo.InvariantCulture)).ToArray();
                m.Invoke(c, args);
                return;
            }
            // Reached when no component has a matching method, including a name that exists only
            // with a different argument count.
            Console.WriteLine(name + " has no method " + words[1]);
        }
    }

    /// <summary>The active scene, and each active object that shows a text or a slider.</summary>
    public static string Report() {
        // Empty texts are left out and line breaks become spaces so each entry stays on one line;
        // sliders are always listed.
        StringBuilder s = new StringBuilder("[" + SceneManager.GetActiveScene().name + "]\n");
        foreach (Text t in Object.FindObjectsOfType<Text>())
            if (t.text != string.Empty)
                s.Append("  " + path(t.transform) + ": " + t.text.Replace('\n', ' ') + "\n");
        foreach (Slider sl in Object.FindObjectsOfType<Slider>())
            s.Append("  " + path(sl.transform) + ": " + sl.value.ToString(CultureInfo.InvariantCulture) + "\n");
        return s.ToString();
    }

    /// <summary>
    /// Only one parent level is shown, enough to tell apart same-named children such as
    /// "heartDialog/message" and "confirmationDialog/message".
    /// </summary>
    static string path(Transform t) {
        return t.parent == null ? t.name : t.parent.name + "/" + t.name;
    }

    static void makeAssets() {
        sm = ScriptableObject.CreateInstance<scoreManager>();
        sd = ScriptableObject.CreateInstance<stepDatas>();
        pm = ScriptableObject.CreateInstance<prefabManager>();
        mi = ScriptableObject.CreateInstance<messengerIcon>();
        mi.icons = new Texture[] { new Texture2D { name = "icon0" }, new Texture2D { name = "icon1" } };
        // Two icons and two names, so a fromWho of 0 or 1 is valid; messageButton passes both.
        mi.names = new string[] { "ミカ", "レン" };
        bgmClips = clips("bgm", 1);
        // One BGM clip and six sounds, so playBGM takes only 0 and playSound 0 to 5;
        // effectController's default sound number 4 falls inside that range.
        soundClips = clips("sound", 6);

        // Index 0 is left null; 1 is a plain floor, 2 a wall tagged "wall" with a collider, 3 a
        // goal without one. Object index 1 is the block.
        pm.floorTilePrefab = new GameObject[] { null, tile("floor", null), tile("wall", "wall"), tile("goal", null) };
        pm.objectPrefab = new GameObject[] { null, piece("block", false) };
        pm.playerPrefab = piece("player", true);
    }

    static AudioClip[] clips(string name, int count) {
        // Each clip holds one sample on one channel at 44100 Hz, named by prefix and index, such
        // as "sound0" to "sound5".
        return Enumerable.Range(0, count).Select(i => AudioClip.Create(name + i, 1, 1, 44100, false)).ToArray();
    }

    static GameObject tile(string name, string tag) {
        // Kept across scene loads so the game scene can still copy it after the title and main
        // scenes have been replaced.
        GameObject g = prefab(name);
        Object.DontDestroyOnLoad(g);
        child("sprite", g).AddComponent<SpriteRenderer>();
        if (tag != null) {
            g.tag = tag;
            // Only tagged tiles get a 0.75 by 0.75 collider; floor and goal tiles have none.
            g.AddComponent<BoxCollider2D>().size = new Vector2(.75f, .75f);
        }
        return g;
    }

    static GameObject piece(string name, bool isPlayer) {
        // Pieces go through tile, so the player is tagged "Player" and a block "object", both with
        // a collider.
        GameObject g = tile(name, isPlayer ? "Player" : "object");
        // Twelve sprites, named by the piece name and 0 to 11, are registered under the piece
        // name.
        Resources.Register(name, Enumerable.Range(0, 12).Select(i => new Sprite { name = name + i }).ToArray());
        objectController oc = g.AddComponent<objectController>();
        if (isPlayer) {
            oc.isPlayer = true;
            g.AddComponent<playerController>().animator = child("animation", g).AddComponent<Animator>();
        } else {
            GameObject effect = child("effect", g);
            // The effect starts hidden; its Text appears in the report only once something
            // activates it.
            effect.SetActive(false);
            effect.AddComponent<effectController>().thisAnimator = effect.AddComponent<Animator>();
            effect.AddComponent<Text>().text = "★ on goal";
            set(oc, "effect", effect);
        }
        return g;
    }

    static void title() {
        new GameObject("ES2Init").AddComponent<ES2Init>();
        GameObject audio = new GameObject("audioManager");
        // The sources and clips go in through set because they are private serialized fields.
        audioManager am = audio.AddComponent<audioManager>();
        set(am, "bgmSource", audio.AddComponent<AudioSource>());
        set(am, "soundSource", audio.AddComponent<AudioSource>());
        set(am, "bgmClips", bgmClips);
        set(am, "soundClips", soundClips);
        new GameObject("admobManager").AddComponent<admobManager>();
        new GameObject("titleController").AddComponent<titleController>();
        new GameObject("decoration").AddComponent<rotation>();
    }

    static void main() {
        // The three canvases only group the menu's children; menuController receives them and
        // every other part through set.
        GameObject stageSelectCanvas = new GameObject("stageSelectCanvas");
        GameObject activeCanvas = new GameObject("activeCanvas");
        GameObject messageCanvas = new GameObject("messageCanvas");
        menuController mc = new GameObject("menuController").AddComponent<menuController>();
        set(mc, "stageSelectCanvas", stageSelectCanvas);
        set(mc, "activeCanvas", activeCanvas);
        set(mc, "messageCanvas", messageCanvas);
        set(mc, "sm", sm);
        set(mc, "pm", pm);
        set(mc, "sd", sd);
        set(mc, "totalStarNumText", text("totalStarNum", stageSelectCanvas, string.Empty));
        set(mc, "totalHeartNumText", text("totalHeartNum", stageSelectCanvas, string.Empty));

        GameObject buttonPanel = child("buttonPanel", stageSelectCanvas);
        buttonPanelController bp = buttonPanel.AddComponent<buttonPanelController>();
        bp.thisAnimator = buttonPanel.AddComponent<Animator>();
        set(mc, "buttonPanel", bp);

        GameObject[] stagePanel = new GameObject[5];
        // One panel per level 1 to 5, each starting inactive and shown again by its Animator's
        // fadeIn trigger through hiddenAtEnd.
        for (int lv = 1; lv <= 5; lv++) {
            stagePanel[lv - 1] = child("stagePanel" + lv, stageSelectCanvas);
            stagePanelController spc = stagePanel[lv - 1].AddComponent<stagePanelController>();
            spc.stageNum = lv;
            spc.thisAnimator = hiddenAtEnd(stagePanel[lv - 1]);
            stagePanel[lv - 1].SetActive(false);
            GameObject content = child("content", stagePanel[lv - 1]);
            // One button per stageDB row of that level; all of them share the name "stageButton".
            foreach (stageDBRow row in stageDB.Instance.Rows.Where(r => r._stageLv == lv)) {
                GameObject button = child("stageButton", content);
                stageButtonController sb = button.AddComponent<stageButtonController>();
                sb.stageText = text("number", button, string.Empty);
                set(sb, "sd", sd);
                set(sb, "stars", stars(button));
            }
        }
        set(mc, "stagePanel", stagePanel);

        // A prefab rather than a scene child, so it appears in the scene only once copied;
        // closeDialog destroys that copy.
        GameObject dialog = prefab("stageInfoDialog");
        dialogController dc = dialog.AddComponent<dialogController>();
        set(dc, "stageNameText", text("stageName", dialog, string.Empty));
        set(dc, "infoText", text("info", dialog, string.Empty));
        set(dc, "stepText", text("step", dialog, string.Empty));
        set(dc, "stars", stars(dialog));
        set(mc, "stageInfoDialog", dialog);
        set(mc, "settingDialog", settingDialog("settingDialog", true));
        set(mc, "confirmationDialog", settingDialog("confirmationDialog", false));

        // Unlike the chat and stage panels, the messenger's Animator is plain, so its triggers do
        // not change whether it is active.
        GameObject messenger = child("messengerPanel", activeCanvas);
        messengerPanelController mp = messenger.AddComponent<messengerPanelController>();
        mp.thisAnimator = messenger.AddComponent<Animator>();
        set(mc, "messengerPanel", mp);
        GameObject list = child("newMessage", messenger);
        set(mc, "newMessage", list.transform);
        // A heart message first: its tag counts from chat0, the star messages' from chat1.
        messageButton<mbcHeartVer>(list, "message0", "heartNumToUnlock", 1, 1, null,
            new Bubble { chat = "ハートありがとう！", isReceived = true }, new Bubble { chat = "どういたしまして", isReceived = false });
        messageButton<messengerButtonController>(list, "message1", "starNumToUnlock", 0, 0, "4/1",
            new Bubble { chat = "はじめまして！", isReceived = true }, new Bubble { chat = "ブロックを押してゴールに運んでね", isReceived = true });
        messageButton<messengerButtonController>(list, "message2", "starNumToUnlock", 3, 0, "4/2",
            new Bubble { chat = "星が3つになったね", isReceived = true }, new Bubble { chat = "うん、がんばった", isReceived = false });

        // Starts inactive; fadeInPanel's trigger activates it and fadeOutPanel's or hidePanel's
        // deactivates it.
        GameObject chat = child("chatPanel", activeCanvas);
        chatPanelController cp = chat.AddComponent<chatPanelController>();
        cp.thisAnimator = hiddenAtEnd(chat);
        chat.SetActive(false);
        set(cp, "mi", mi);
        set(cp, "content", child("content", chat).transform);
        set(cp, "receivedBubble", bubble("receivedBubble", true));
        set(cp, "sentBubble", bubble("sentBubble", false));
        set(mc, "chatPanel", cp);

        // The badge Text and its badgeController share one object, so setBadgeNum(0) hides the
        // number together with the badge.
        Text badge = text("badge", activeCanvas, string.Empty);
        set(badge.gameObject.AddComponent<badgeController>(), "badgeNumText", badge);
        set(mc, "badge", badge.GetComponent<badgeController>());

        set(mc, "tutorial1", tutorial("tutorial1", "矢印でキャラクターを動かそう", messageCanvas));
        set(mc, "tutorial2", tutorial("tutorial2", "星を集めるとメッセージが届くよ", messageCanvas));

        // Starts inactive, so neither the report nor press sees it until something activates it.
        GameObject secret = text("secretMessage", activeCanvas, "ひみつのメッセージ").gameObject;
        secret.SetActive(false);
        set(mc, "secretMessage", secret);
    }

    static GameObject settingDialog(string name, bool withSliders) {
        GameObject g = prefab(name);
        settingPanelController sp = g.AddComponent<settingPanelController>();
        // Only the setting dialog gets sliders; the confirmation dialog gets a question text
        // instead.
        if (withSliders) {
            Slider bgm = child("bgmSlider", g).AddComponent<Slider>();
            Slider sound = child("soundSlider", g).AddComponent<Slider>();
            // Each reported change first stores the value in the panel and then calls its changed
            // method.
            bgm.onValueChanged = v => { sp.setBgmValue(v); sp.bgmValueChanged(); };
            sound.onValueChanged = v => { sp.setSoundValue(v); sp.soundValueChanged(); };
            set(sp, "bgmSlider", bgm);
            set(sp, "soundSlider", sound);
        } else {
            text("message", g, "データをすべて消去しますか？");
        }
        return g;
    }

    /// <summary>
    /// unlockField names the field that differs by controller type, heartNumToUnlock on mbcHeartVer
    /// and starNumToUnlock on messengerButtonController; unlockNum goes into it.
    /// </summary>
    static void messageButton<T>(GameObject list, string name, string unlockField, int unlockNum, int fromWho, string date, params Bubble[] chats) where T : Component {
        GameObject g = child(name, list);
        T button = g.AddComponent<T>();
        set(button, "messageText", text("message", g, string.Empty));
        set(button, "nameText", text("name", g, string.Empty));
        // Only buttons given a date get a date Text and value; the heart message has neither.
        if (date != null) {
            set(button, "dateText", text("date", g, string.Empty));
            set(button, "date", date);
        }
        set(button, "iconRawImage", child("icon", g).AddComponent<RawImage>());
        set(button, unlockField, unlockNum);
        set(button, "thisButton", g.AddComponent<Button>());
        // One Text object serves as both the lock panel and the count shown on it, so hiding the
        // panel hides the count too.
        Text unlockNumText = text("lock", g, string.Empty);
        set(button, "lockPanel", unlockNumText.gameObject);
        set(button, "unlockNumText", unlockNumText);
        GameObject newIcon = text("new", g, "NEW").gameObject;
        newIcon.SetActive(false);
        set(button, "newIconImage", newIcon);
        set(button, "mi", mi);
        set(button, "fromWho", fromWho);
        set(button, "messageLength", 12);
        set(button, "chats", chats);
    }

    /// <summary>
    /// The received bubble's child "sender" carries both the RawImage and the Text, because
    /// setChats finds the RawImage among the children and then takes the Text from that same
    /// object; the root Text holds the chat.
    /// </summary>
    static GameObject bubble(string name, bool received) {
        GameObject g = prefab(name);
        g.AddComponent<Text>();
        if (received) {
            GameObject icon = child("sender", g);
            icon.AddComponent<RawImage>();
            icon.AddComponent<Text>();
        }
        return g;
    }

    static GameObject tutorial(string name, string message, GameObject messageCanvas) {
        GameObject g = prefab(name);
        g.AddComponent<tutorialDialog>().messageCanvas = messageCanvas.transform;
        g.AddComponent<Text>().text = message;
        return g;
    }

    static void game() {
        GameObject canvas = new GameObject("gameCanvas");
        stageController sc = new GameObject("stageController").AddComponent<stageController>();
        set(sc, "sm", sm);
        set(sc, "pm", pm);
        set(sc, "sd", sd);
        set(sc, "stepText", text("step", canvas, string.Empty));

        GameObject clear = child("clearDialog", canvas);
        clear.SetActive(false);
        text("title", clear, "CLEAR!");
        set(sc, "clearDialog", clear);
        set(sc, "clearStepText", text("steps", clear, string.Empty));
        set(sc, "clearStars", stars(clear));
        set(sc, "newRecord", text("newRecord", clear, "NEW RECORD").gameObject);

        GameObject heart = child("heartDialog", canvas);
        heart.SetActive(false);
        text("message", heart, "ハートを1つ手に入れた！");
        set(sc, "heartDialog", heart);
    }

    /// <summary>An Animator whose fadeOut and hide end with the object hidden, fadeIn and show
    /// with it shown, as the animation clips do.</summary>
    static Animator hiddenAtEnd(GameObject g) {
        Animator a = g.AddComponent<Animator>();
        // Any trigger other than fadeIn or show, such as fadeOut or hide, deactivates the object.
        a.onTrigger = t => g.SetActive(t == "fadeIn" || t == "show");
        return a;
    }

    static GameObject[] stars(GameObject parent) {
        // Three "★" texts named star1 to star3, all shown at first; setStepAndStarNum(12, 2)
        // leaves star1 and star2 active and hides star3.
        return Enumerable.Range(1, 3).Select(i => text("star" + i, parent, "★").gameObject).ToArray();
    }

    static GameObject prefab(string name) {
        return new GameObject(name).MakePrefab();
    }

    static GameObject child(string name, GameObject parent) {
        GameObject g = new GameObject(name);
        // false keeps the child's local position, rotation and scale instead of its world ones.
        g.transform.SetParent(parent.transform, false);
        return g;
    }

    static Text text(string name, GameObject parent, string value) {
        // With a null parent the Text goes on a new root object.
        Text t = (parent == null ? new GameObject(name) : child(name, parent)).AddComponent<Text>();
        t.text = value;
        return t;
    }

    /// <summary>Sets a field as the scene's serialized data does, private ones too.</summary>
    static void set(object target, string field, object value) {
        // A field name that does not match exactly makes GetField return null, so SetValue throws;
        // private fields declared on a base class are not found either.
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
    }
}
