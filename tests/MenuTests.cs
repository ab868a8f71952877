/*
 * Exercises the title screen and main menu through Tap, which takes space-separated "object method
 * args" commands and returns a text dump that the asserts search. Save keys are written with ES2
 * before a tap, and Host.Start(saves) starts again over the same saves folder, so a second check
 * shows what outlived the restart. Together the tests cover the title music, the tutorials, the
 * star and heart totals, the stage panel and info dialog, settings and reset, message unlocks and
 * ad requests.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : HostTest {

    static AudioSource[] sources() {
        return GameObject.Find("audioManager").GetComponents<AudioSource>();
    }

    /// <summary>
    /// Writes one rate per stage for a level, 24 of them, under a tag of the shared saveData file;
    /// level 2 gives the key "saveData?tag=stage2rateDatas".
    /// </summary>
    static void saveRates(int level, int rate) {
        ES2.Save(Enumerable.Repeat(rate, 24).ToArray(), "saveData?tag=stage" + level + "rateDatas");
    }

    [Fact]
    public void TitlePlaysItsBgmAndFadesToMainOrProlog() {
        Assert.True(sources()[0].isPlaying);
        Assert.Equal("bgm0", sources()[0].clip.name);
        Assert.Contains("[main]", Tap("titleController gotoMain"));
        Host.Start(saves);
        Assert.Contains("[prolog]", Tap("titleController gotoProlog"));
    }

    [Fact]
    public void FirstRunShowsTheTutorialsOneAfterTheOther() {
        Tap("titleController gotoMain");
        // Both tutorials open together, and the dump lists tutorial2 before tutorial1; closing
        // tutorial1 first leaves only tutorial2.
        Assert.Equal(new[] { "tutorial2(Clone)", "tutorial1(Clone)" }, Children("messageCanvas"));
        Tap("tutorial1 closeDialog");
        Assert.Equal(new[] { "tutorial2(Clone)" }, Children("messageCanvas"));
        Tap("tutorial2 closeDialog");
        Assert.Empty(Children("messageCanvas"));

        // After a restart over the same saves the tutorials stay closed, so having seen them is
        // stored and not only held in memory.
        Host.Start(saves);
        Tap("titleController gotoMain");
        Assert.Empty(Children("messageCanvas"));
    }

    [Fact]
    public void MenuShowsTheSavedTotalsAndTheSecretAtFullStars() {
        // Rate 3 for all 24 stages of level 1 gives 24 × 3 = 72 of the 360 stars.
        saveRates(1, 3);
        ES2.Save<int>(4, "heartData");
        string menu = Tap("titleController gotoMain");
        Assert.Contains("totalStarNum: 72/360", menu);
        Assert.Contains("totalHeartNum: 4", menu);
        Assert.DoesNotContain("secretMessage", menu);
        // getHeartManually adds one heart to the saved 4, and the new total of 5 shows at once.
        Assert.Contains("totalHeartNum: 5", Tap("menuController getHeartManually"));

        // With all five levels at rate 3 the total reaches 5 × 24 × 3 = 360, and only the full
        // count shows secretMessage.
        for (int lv = 2; lv <= 5; lv++)
            saveRates(lv, 3);
        Host.Start(saves);
        menu = Tap("titleController gotoMain");
        Assert.Contains("totalStarNum: 360/360", menu);
        Assert.Contains("secretMessage", menu);
    }

    [Fact]
    public void StagePanelShowsEachStageWithTheStarsOfItsBestSteps() {
        // Best steps 8 for stage 1 and 5 for stage 2; the other 22 stages stay 0.
        ES2.Save(new[] { 8, 5 }.Concat(new int[22]).ToArray(), "saveData?tag=stage1stepDatas");
        Tap("titleController gotoMain");
        // Stage level 0 is rejected with an error and no panel is built.
        Assert.Contains("Error: wrong stageNum", Tap("menuController fadeInStagePanel 0"));
        Assert.False(GameObject.Find("stagePanel1"));

        string panel = Tap("menuController fadeInStagePanel 1");
        Assert.Contains("0101Button/number: 01", panel);
        Assert.Contains("0102Button/number: 02", panel);
        Assert.Equal(3, Count(panel, "0101Button/star"));
        Assert.Equal(1, Count(panel, "0102Button/star"));
        // A level-1 panel holds no buttons for level 2, and fading it out removes every number
        // label.
        Assert.DoesNotContain("0201Button", panel);
        Assert.DoesNotContain("Button/number", Tap("menuController fadeOutStagePanel"));
    }

    [Fact]
    public void StageInfoDialogShowsTheStageAndPlaysIt() {
        // A best of 10 steps on stage 1-1 shows as 2 stars in the dialog, where 8 steps gave 3 on
        // the panel.
        ES2.Save(new[] { 10 }.Concat(new int[23]).ToArray(), "saveData?tag=stage1stepDatas");
        Tap("titleController gotoMain", "menuController fadeInStagePanel 1");
        string dialog = Tap("0101Button showStageInfoDialog");
        Assert.Contains("stageName: 01-01", dialog);
        Assert.Contains("info: ブロックをゴールに押そう。", dialog);
        Assert.Contains("stageInfoDialog(Clone)/step: 10", dialog);
        Assert.Equal(2, Count(dialog, "stageInfoDialog(Clone)/star"));
        string[] preview = Children("stageInfoDialog(Clone)");
        // The preview builds stage 1-1 inside the dialog with 36 walls, 2 blocks and 1 player.
        Assert.Equal((36, 2, 1), (preview.Count(n => n == "wall(Clone)"), preview.Count(n => n == "block(Clone)"), preview.Count(n => n == "player(Clone)")));

        Tap("stageInfoDialog closeDialog");
        Assert.False(GameObject.Find("stageInfoDialog(Clone)"));
        Tap("0102Button showStageInfoDialog", "stageInfoDialog closeDialog", "menuController fadeOutStagePanel");
        // sm is private to menuController, so reflection reads it; after the dialogs close and the
        // panel fades out, the chosen level, number and floor data are back to 0, 0 and empty.
        scoreManager sm = (scoreManager)typeof(menuController).GetField("sm", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(menuController.Instance);
        Assert.Equal((0, 0, string.Empty), (sm.stageLv, sm.stageNum, sm.stageFloorData));

        Assert.Contains("[game]", Tap("menuController fadeInStagePanel 1", "0101Button showStageInfoDialog", "stageInfoDialog gotoStage"));
        Assert.Equal((1, 1), (sm.stageLv, sm.stageNum));
        // Entering the stage sets the choice to 1-1 and builds three pieces, which matches the
        // player and the two blocks of the preview.
        Assert.Equal(3, Object.FindObjectsOfType<objectController>().Length);
    }

    [Fact]
    public void SettingsSaveTheVolumesAndResetDeletesEverySave() {
        Tap("titleController gotoMain");
        Assert.Contains("bgmSlider: 0.5", Tap("menuController showSettingDialog"));
        Tap("slide bgmSlider 0.8", "slide soundSlider 0.3");
        // The volumes are stored as one float array, BGM first and sound second, and each slider
        // change is saved at once.
        Assert.Equal(new[] { .8f, .3f }, ES2.LoadArray<float>("monsterWorksSettings"));
        // AudioSource 0 plays the BGM and AudioSource 1 the sounds.
        Assert.Equal((.8f, .3f), (sources()[0].volume, sources()[1].volume));

        Host.Start(saves);
        Assert.Equal((.8f, .3f), (sources()[0].volume, sources()[1].volume));
        Tap("titleController gotoMain");
        Assert.Contains("soundSlider: 0.3", Tap("menuController showSettingDialog"));

        // Taking a heart and opening message1 makes sure that heartData and flagData exist before
        // the reset, so the check after it proves they are deleted.
        Tap("settingDialog closeDialog", "menuController getHeartManually", "message1 buttonIsClicked", "menuController showConfirmationDialog");
        Assert.Contains("[title]", Tap("confirmationDialog resetSaveData"));
        Assert.False(ES2.Exists("heartData") || ES2.Exists("flagData") || ES2.Exists("tutorial"));
    }

    [Fact]
    public void MessagesUnlockByStarsOrHeartsAndOpenTheirChat() {
        string menu = Tap("titleController gotoMain");
        // message0 and message2 start locked with their thresholds; message1 is open and new, and
        // the badge counts the new messages.
        Assert.Contains("message0/lock: 1個で解放", menu);
        Assert.Contains("message2/lock: 3個で解放", menu);
        Assert.Contains("message1/new: NEW", menu);
        Assert.Contains("badge: 1", menu);
        Assert.Contains("message2 is locked", Tap("message2 buttonIsClicked"));

        // Rate 3 on stage 2-01 gives the 3 stars that message2 needs, and one heart opens
        // message0, so all three become new.
        ES2.Save(new[] { 3 }.Concat(new int[23]).ToArray(), "saveData?tag=stage2rateDatas");
        ES2.Save<int>(1, "heartData");
        Host.Start(saves);
        menu = Tap("titleController gotoMain");
        Assert.DoesNotContain("/lock", menu);
        Assert.Equal(3, Count(menu, "/new: NEW"));
        Assert.Contains("badge: 3", menu);

        // Opening message2 shows its chat, clears its NEW mark, lowers the badge to 2 and saves a
        // chat flag.
        string chat = Tap("message2 buttonIsClicked");
        Assert.Contains("content/receivedBubble(Clone): 星が3つになったね", chat);
        Assert.Contains("receivedBubble(Clone)/sender: ミカ", chat);
        Assert.Contains("content/sentBubble(Clone): うん、がんばった", chat);
        Assert.Contains("badge: 2", chat);
        Assert.DoesNotContain("message2/new", chat);
        Assert.True(ES2.Exists("flagData?tag=chat3"));

        chat = Tap("message1 buttonIsClicked");
        Assert.Contains("badge: 2", chat);
        // The chat content is rebuilt for message1 and holds only that chat's received and sent
        // bubble.
        Assert.Equal(new[] { "receivedBubble(Clone)", "sentBubble(Clone)" }, Children("content"));
    }

    [Fact]
    public void TitleRequestsItsBannerAtTheTopAndAnInterstitialOnce() {
        // started holds the dump from the first start; the banner is placed at the top, and each
        // ad is requested once.
        Assert.Equal(1, Count(started, "ad: banner YOUR_ADMOB_ANDROID_BANNER_UNIT_ID requested at Top"));
        Assert.Equal(1, Count(started, "ad: interstitial YOUR_ADMOB_ANDROID_INTERSTITIAL_UNIT_ID requested"));
        // Reaching the title again through reset requests no ad.
        string again = Tap("titleController gotoMain", "menuController showConfirmationDialog", "confirmationDialog resetSaveData");
        Assert.Contains("[title]", again);
        Assert.DoesNotContain("requested", again);
    }
}
