/*
 * Checks the level-select frames: numbers, saved records and locks from PlayerPrefs. Also covers
 * the paging arrows with wrap-around, and the home button and Escape returning to the menu.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class LevelSelectTests
{
    [Fact]
    public void FramesShowSavedRecordsAndLocksPastTheHighestUnlockedLevel()
    {
        TestGame.ToLevelSelect(() =>
        {
            // These values are saved before the menu is left, so the frames read them. Level index
            // 1 shows on frame 2, where 75.4 s displays as "01:15" and 3 wins as "(3)". Frame 3 is
            // open and frame 4 is locked.
            PlayerPrefs.SetInt("RunMaxLevelC", 2);
            PlayerPrefs.SetFloat("RecordTimeC1", 75.4f);
            PlayerPrefs.SetInt("RecordCountC1", 3);
        });
        Assert.Equal("2", TestGame.Text("LevelOne:2/Canvas/TextNo"));
        Assert.Equal("01:15", TestGame.Text("LevelOne:2/Canvas/TextScore"));
        Assert.Equal("(3)", TestGame.Text("LevelOne:2/Canvas/TextWins"));
        Assert.Equal("", TestGame.Text("LevelOne:1/Canvas/TextScore"));
        Assert.False(TestGame.Active("LevelOne:3/level_lock"));
        Assert.True(TestGame.Active("LevelOne:4/level_lock"));

        // A locked frame leaves the scene unchanged. Frame 3 opens MainGame with the zero-based
        // SelLevel 2.
        Player.Tap("LevelOne:4");
        Player.Wait(0.2f);
        Assert.Equal("LevelChanllenge", EnginePlayer.sceneName);
        Player.Tap("LevelOne:3");
        Player.Wait(0.1f);
        Assert.Equal("MainGame", EnginePlayer.sceneName);
        Assert.Equal(2, MenuScript.SelLevel);
    }

    [Fact]
    public void ArrowsPageAndWrapAndHomeOrBackReturnToTheMenu()
    {
        TestGame.ToLevelSelect();
        // Left from the first page wraps to page 9, whose first frame is 181, so there are 20 per
        // page. Two rights go 9→0→1, and page 1 starts at 21.
        Player.Tap("level_left(Clone)");
        Player.Wait(0.5f);
        Assert.Equal(9, MenuScript.SelPage);
        Assert.Equal("181", TestGame.Text("LevelOne:1/Canvas/TextNo"));
        Player.Tap("level_right(Clone)");
        Player.Tap("level_right(Clone)");
        Player.Wait(0.5f);
        Assert.Equal(1, MenuScript.SelPage);
        Assert.Equal("21", TestGame.Text("LevelOne:1/Canvas/TextNo"));

        Player.Tap("level_home1(Clone)");
        Player.Wait(0.1f);
        Assert.Equal("Menu", EnginePlayer.sceneName);
        Player.Tap("pb_fun_a0");
        Player.Wait(1);
        // Escape in the level select goes back to Menu.
        Player.Key(KeyCode.Escape);
        Player.Wait(0.1f);
        Assert.Equal("Menu", EnginePlayer.sceneName);
    }
}
