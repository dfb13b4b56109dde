/*
 * Plays MainGame through TestGame.Play. Covers pair removal and the wrong-tap penalty, hints and
 * reshuffles, clearing the board with its final dialog and saved records, Next after the last
 * level, and running out of time into game over.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class PlayTests
{
    [Fact]
    public void ATakeablePairLeavesTheBoardAndAWrongSecondTapCostsFiveSeconds()
    {
        TestGame.Play(1);
        Assert.Equal("MainGame", EnginePlayer.sceneName);
        Assert.Equal("Level 1", TestGame.Text("LevelMess/Message1"));
        Assert.Equal(16, TestGame.Tiles().Count);
        Assert.Equal("1", TestGame.Text("Canvas/TextLevel"));
        // The tiles label reads "count(takeable pairs)".
        Assert.Equal("16(" + PlayScript.enPairAmounmt + ")", TestGame.Text("Canvas/TextTiles"));

        // Removing a pair drops CardAmount from 16 to 14 at once and scores 10. The tile objects
        // only disappear after the wait.
        TestGame.TapCountedPair();
        Assert.Equal(14, PlayScript.CardAmount);
        Assert.Equal(10, PlayScript.CurrentScore);
        Player.Wait(1);
        Assert.Equal(14, TestGame.Tiles().Count);
        Assert.StartsWith("14(", TestGame.Text("Canvas/TextTiles"));

        GameObject first = TestGame.Tiles()[0];
        // A second tap on a tile with different art costs 5 seconds, moves MJMask0 onto that tile
        // and removes nothing.
        GameObject other = TestGame.Tiles().First(t => TestGame.Art(t) != TestGame.Art(first));
        Player.Tap(first.name);
        Player.Wait(0.15f);
        Player.Tap(other.name);
        Assert.Equal(5f, PlayScript.DecProgressTime);
        Assert.Equal(other.transform.position.x, GameObject.Find("MJMask0").transform.position.x);
        Assert.Equal(14, PlayScript.CardAmount);
    }

    [Fact]
    public void AHintMarksATakeablePairAndItsPathAndCountsDown()
    {
        TestGame.Play(1);
        // A level starts with 5 hints, and one press leaves 4.
        Assert.Equal(5, MenuScript.HintCount);
        TestGame.Press("myGUI_Hint");
        Player.Wait(0.5f);
        Assert.Equal(4, MenuScript.HintCount);
        // The hint marks two cells with grid3 clones and enables the Scripts LineRenderer. Its
        // first point shares x with the first mark and its fourth shares z with the second.
        var marks = EnginePlayer.activeObjects.Where(g => g.name == "grid3(Clone)").Select(g => g.transform.position).ToList();
        Assert.Equal(2, marks.Count);
        var line = GameObject.Find("Scripts").GetComponent<LineRenderer>();
        Assert.True(line.enabled);
        Assert.Equal(marks[0].x, line.GetPosition(0).x);
        Assert.Equal(marks[1].z, line.GetPosition(3).z);

        GameObject a = TestGame.Tiles().First(t => t.transform.position == marks[0]);
        GameObject b = TestGame.Tiles().First(t => t.transform.position == marks[1]);
        // Both marked tiles share art, so tapping them removes the pair. After 6 s the path line
        // is switched off.
        Assert.Equal(TestGame.Art(a), TestGame.Art(b));
        Player.Tap(a.name);
        Player.Wait(0.15f);
        Player.Tap(b.name);
        Assert.Equal(14, PlayScript.CardAmount);
        Player.Wait(6);
        Assert.False(line.enabled);
    }

    [Fact]
    public void AReshuffleKeepsTheTilesAndCellsAndCountsDown()
    {
        TestGame.Play(1);
        // Orders tiles by index and pairs each tile's art with the rest of its name from the colon
        // after "MJ:". For example, "MJ:5:3:2" gives ":3:2", so the string records which art sits
        // in which cell.
        string Board() => string.Join(",", TestGame.Tiles().OrderBy(t => t.name.Split(':')[1]).Select(t => TestGame.Art(t) + t.name.Substring(t.name.IndexOf(':', 3))));
        string before = Board();
        var arts = TestGame.Tiles().Select(TestGame.Art).OrderBy(a => a).ToList();
        var cells = TestGame.Tiles().Select(t => string.Join(":", TestGame.Cell(t))).OrderBy(c => c).ToList();
        TestGame.Press("myGUI_Reshuffle");
        Player.Wait(2.5f);
        // After the reshuffle the count ends at 2. The same arts fill the same cells in a new
        // arrangement, and a takeable pair still exists.
        Assert.Equal(2, MenuScript.ReshuffleCount);
        Assert.Equal(arts, TestGame.Tiles().Select(TestGame.Art).OrderBy(a => a));
        Assert.Equal(cells, TestGame.Tiles().Select(t => string.Join(":", TestGame.Cell(t))).OrderBy(c => c));
        Assert.NotEqual(before, Board());
        Assert.True(PlayScript.enPairAmounmt > 0);
    }

    [Fact]
    public void ClearingTheBoardOpensTheFinalDialogSavesTheRecordsAndHomeNextOrAgainOpenTheRightLevel()
    {
        TestGame.Play(1);
        // Level 1's 16 tiles make 8 pairs at 10 each, giving 80. The first clear saves one win for
        // index 0, raises RunMaxLevelC to 1 and stores a time between 2 and 60 seconds.
        TestGame.ClearBoard();
        Assert.True(TestGame.Active("DialogFinal/pb_next"));
        Assert.Equal("80", TestGame.Text("DialogFinal/RecordText2"));
        Assert.Equal(1, PlayerPrefs.GetInt("RecordCountC0"));
        Assert.Equal(1, PlayerPrefs.GetInt("RunMaxLevelC"));
        float time = PlayerPrefs.GetFloat("RecordTimeC0");
        Assert.True(time > 2f && time < 60f);

        // Home leads to Menu. Replaying level 1 from the level select scores 80 again.
        TestGame.Press("myGUI_Home");
        Player.Wait(1);
        Assert.Equal("Menu", EnginePlayer.sceneName);
        Player.Tap("pb_fun_a0");
        Player.Wait(1);
        Player.Tap("LevelOne:1");
        Player.Wait(4);
        TestGame.ClearBoard();
        Assert.Equal("80", TestGame.Text("DialogFinal/RecordText2"));

        // Again replays index 0 and hides the dialog. A third clear brings the win count to 3, and
        // Next opens index 1, shown as "Level 2".
        Player.Tap("DialogFinal/pb_again");
        Player.Wait(2);
        Assert.Equal(0, PlayScript.SelLevel0);
        Assert.False(TestGame.Active("DialogFinal"));
        TestGame.ClearBoard();
        Assert.Equal(3, PlayerPrefs.GetInt("RecordCountC0"));
        Player.Tap("DialogFinal/pb_next");
        Player.Wait(2);
        Assert.Equal("MainGame", EnginePlayer.sceneName);
        Assert.Equal(1, PlayScript.SelLevel0);
        Assert.Equal("Level 2", TestGame.Text("LevelMess/Message1"));
    }

    [Fact]
    public void NextAfterTheLastLevelOpensTheLevelSelect()
    {
        // RunMaxLevelC 199 opens the last level. Left wraps to page 9, and frame 20 there is index
        // 199.
        TestGame.ToLevelSelect(() => PlayerPrefs.SetInt("RunMaxLevelC", 199));
        Player.Tap("level_left(Clone)");
        Player.Wait(0.5f);
        Player.Tap("LevelOne:20");
        Player.Wait(4);
        Assert.Equal(199, PlayScript.SelLevel0);
        TestGame.ClearBoard();
        // Next after the last level opens the level select with SelLevel reset to 0.
        Player.Tap("DialogFinal/pb_next");
        Player.Wait(1);
        Assert.Equal("LevelChanllenge", EnginePlayer.sceneName);
        Assert.Equal(0, MenuScript.SelLevel);
    }

    [Fact]
    public void TheTimeAllowanceRunsOutIntoGameOverAndAgainReplaysTheLevel()
    {
        TestGame.ToLevelSelect();
        // The allowance is set after start but before the level opens, so it applies to this play.
        PlayScript.DefAllRunTime = 4;
        Player.Tap("LevelOne:1");
        Player.Wait(3);
        // At 3 of 4 seconds the bar is part full and keeps its back's height.
        float share = GameObject.Find("Canvas/ProgressBar").transform.localScale.x;
        Assert.True(share > 0f && share < 1f);
        Assert.Equal(GameObject.Find("Canvas/ProgressBarBack").transform.localScale.y, GameObject.Find("Canvas/ProgressBar").transform.localScale.y);
        Assert.False(TestGame.Active("DialogGameOver"));
        // By 6 s the game-over dialog shows, the bar's width scale is 0, and a tile tap no longer
        // shows the mask.
        Player.Wait(3);
        Assert.True(TestGame.Active("DialogGameOver/pb_again"));
        Assert.Equal(0f, GameObject.Find("Canvas/ProgressBar").transform.localScale.x);
        Player.Tap(TestGame.Tiles()[0].name);
        Player.Wait(0.2f);
        Assert.False(TestGame.Active("MJMask0"));

        Player.Tap("DialogGameOver/pb_again");
        Player.Wait(1);
        Assert.Equal("MainGame", EnginePlayer.sceneName);
        Assert.Equal(0, PlayScript.SelLevel0);
        Assert.False(TestGame.Active("DialogGameOver"));
    }
}
