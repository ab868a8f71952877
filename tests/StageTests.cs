/*
 * Plays stage 1-1 from the menu by tapping movePlayer with direction codes, then checks piece
 * cells, step counts, goal effects, the clear dialog and what the menu shows after it. cells
 * checks that every piece stands at its grid position and returns the cells in the order
 * FindObjectsOfType gives, which every expected array follows.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class StageTests : HostTest {

    // Stage 1-1: Right, Down, Right, Up, Up, Right, Down, Down pushes both blocks onto the goals.
    static readonly int[] solution = { 2, 3, 2, 0, 0, 2, 3, 3 };

    static string enterStage() {
        return Tap("titleController gotoMain", "menuController fadeInStagePanel 1", "0101Button showStageInfoDialog", "stageInfoDialog gotoStage");
    }

    static string play(params int[] directions) {
        // Each direction becomes its own movePlayer tap, all sent as one Tap call.
        return Tap(directions.Select(d => "stageController movePlayer " + d).ToArray());
    }

    /// <summary>The player's and the blocks' cells, each standing where its cell is.</summary>
    static (int, int)[] cells() {
        objectController[] pieces = Object.FindObjectsOfType<objectController>();
        foreach (objectController o in pieces)
            Assert.Equal(stageController.Instance.gridToPosition(o.gridX, o.gridY), o.transform.position);
        return pieces.Select(o => (o.gridX, o.gridY)).ToArray();
    }

    [Fact]
    public void PlayingAStageClearsItAndTheMenuShowsTheRecord() {
        enterStage();
        Assert.Equal(new[] { (1, 4), (3, 4), (4, 4) }, cells());
        // After the first five moves one block sits on a goal and shows one ★ effect.
        Assert.Equal(1, Count(play(2, 3, 2, 0, 0), "effect: ★ on goal"));
        play(2, 3);
        string cleared = play(3);
        // The last Down move puts the second block on its goal and clears the stage in 8 moves.
        Assert.Equal(new[] { (4, 5), (3, 2), (4, 6) }, cells());
        Assert.Equal(2, Count(cleared, "effect: ★ on goal"));
        Assert.Contains("clearDialog/steps: 8", cleared);
        Assert.Equal(3, Count(cleared, "clearDialog/star"));
        Assert.Contains("clearDialog/newRecord: NEW RECORD", cleared);

        // showInterstitial comes before backToMenu, and the menu then shows the new 3-star record
        // in both the panel and the total.
        string menu = Tap("stageController showInterstitial", "stageController backToMenu");
        Assert.Contains("[main]", menu);
        Assert.Equal(3, Count(menu, "0101Button/star"));
        Assert.Contains("totalStarNum: 3/360", menu);
    }

    [Fact]
    public void WallsAndTwoObjectsInARowBlockTheMove() {
        enterStage();
        // Moving 1 from the start hits a wall: no piece moves and the step stays 0.
        string wall = play(1);
        Assert.Contains("hit wall", wall);
        Assert.Contains("gameCanvas/step: 0", wall);
        Assert.Equal(new[] { (1, 4), (3, 4), (4, 4) }, cells());

        play(2);
        // The second Right would push the block at (3,4) into the one at (4,4), so the move is
        // refused and only the first step counts.
        string twoObjects = play(2);
        Assert.Contains("2 object", twoObjects);
        Assert.Contains("gameCanvas/step: 1", twoObjects);
        Assert.Equal(new[] { (2, 4), (3, 4), (4, 4) }, cells());
    }

    [Fact]
    public void UndoAndRestartBringBackPositionsStepsAndEffects() {
        enterStage();
        // Undo with no moves keeps step 0.
        Assert.Contains("gameCanvas/step: 0", Tap("stageController undo"));
        Assert.Equal(new[] { (1, 4), (3, 4), (4, 4) }, cells());

        Assert.Contains("effect", play(2, 3, 2, 0, 0));
        // Undoing the fifth move takes the block off its goal, so the effect goes with it.
        string undone = Tap("stageController undo");
        Assert.Contains("gameCanvas/step: 4", undone);
        Assert.DoesNotContain("effect", undone);
        Assert.Equal(new[] { (3, 4), (3, 3), (4, 4) }, cells());

        Assert.Contains("effect", play(0));
        string restarted = Tap("stageController restart");
        Assert.Contains("gameCanvas/step: 0", restarted);
        Assert.DoesNotContain("effect", restarted);
        Assert.Equal(new[] { (1, 4), (3, 4), (4, 4) }, cells());
        // Restart also clears the undo history, so an undo right after it stays at step 0.
        Assert.Contains("gameCanvas/step: 0", Tap("stageController undo"));
    }

    [Fact]
    public void ASecondClearWithMoreStepsKeepsTheBetterRecord() {
        enterStage();
        play(solution);
        Tap("stageController showInterstitial", "stageController backToMenu", "0101Button showStageInfoDialog", "stageInfoDialog gotoStage");

        // Up then Down cancel out, giving 10 steps, which earns only 2 stars and no new record.
        string second = play(new[] { 0, 3 }.Concat(solution).ToArray());
        Assert.Contains("clearDialog/steps: 10", second);
        Assert.Equal(2, Count(second, "clearDialog/star"));
        Assert.DoesNotContain("NEW RECORD", second);

        Tap("stageController showInterstitial", "stageController backToMenu");
        // The stored best stays at 8 steps.
        Assert.Contains("stageInfoDialog(Clone)/step: 8", Tap("0101Button showStageInfoDialog"));
    }

    [Fact]
    public void TheInterstitialsCloseGivesAHeartThatUnlocksAMessage() {
        enterStage();
        play(solution);
        // Closing the interstitial grants one heart, saved at once to heartData, and one heart is
        // enough to unlock message0.
        string ad = Tap("stageController showInterstitial");
        Assert.Contains("shown and closed", ad);
        Assert.Contains("heartDialog/message", ad);
        Assert.Equal(1, ES2.Load<int>("heartData"));

        string menu = Tap("stageController backToMenu");
        Assert.Contains("totalHeartNum: 1", menu);
        Assert.DoesNotContain("message0/lock", menu);
        Assert.Contains("message0/new: NEW", menu);
    }
}
