/*
 * Checks boot and the menu: the language argument, the ad flag read from prefs, the banner request
 * and the timed switch to Menu. Also covers the logo chosen by language, the help button and
 * panel, and Play resetting level and theme before the level select.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class StartAndMenuTests
{
    [Fact]
    public void BootMergesChineseRequestsTheBannerAndOpensTheMenuAfterAFewTenths()
    {
        // "ChineseTraditional" becomes "Chinese". The flag saved right after start is read within
        // 0.2 s, the banner load is logged, and Menu opens by 0.4 s while the StartScript object
        // stays.
        TestGame.Start("--lang", "ChineseTraditional");
        PlayerPrefs.SetInt("AdsWorkFlag", 7);
        Player.Wait(0.2f);
        Assert.Equal(GameScenes.First, EnginePlayer.sceneName);
        Assert.Equal("Chinese", StartScript.Langauge);
        Assert.Equal(7, StartScript.AdsWorkFlag);
        Assert.Contains("HandleAdLoaded event received.", TestGame.Output.ToString());
        Player.Wait(0.2f);
        Assert.Equal("Menu", EnginePlayer.sceneName);
        Assert.NotNull(GameObject.Find("StartScript").GetComponent<StartScript>());
    }

    [Fact]
    public void MenuShowsTheTitleByLanguageAndHelpClosesOnTheNextTap()
    {
        // Simplified Chinese shows the zh logo, and Japanese shows the en logo.
        TestGame.Start("--lang", "ChineseSimplified");
        Player.Wait(1);
        Assert.True(TestGame.Active("Menu_Dialog_en/mainmenu_logo_zh"));
        Assert.False(TestGame.Active("Menu_Dialog_en/mainmenu_logo_en"));

        TestGame.Start("--lang", "Japanese");
        Player.Wait(1);
        Assert.True(TestGame.Active("Menu_Dialog_en/mainmenu_logo_en"));
        Assert.False(TestGame.Active("help"));
        // A tap swaps x0 for x1. After 0.3 s x0 returns and help shows, and a later click anywhere
        // closes help without leaving Menu.
        Player.Tap("pb_fun_x0");
        Assert.False(TestGame.Active("Menu_Dialog_en/pb_fun_x0"));
        Assert.True(TestGame.Active("Menu_Dialog_en/pb_fun_x1"));
        Player.Wait(0.3f);
        Assert.True(TestGame.Active("Menu_Dialog_en/pb_fun_x0"));
        Assert.True(TestGame.Active("help"));
        Player.Wait(0.5f);
        Player.Click(new Vector2(10, 10));
        Assert.False(TestGame.Active("help"));
        Assert.Equal("Menu", EnginePlayer.sceneName);
    }

    [Fact]
    public void PlayResetsLevelAndThemeAndOpensTheLevelSelect()
    {
        TestGame.Start();
        // The saved CurrentLevel 5 is loaded into SelLevel. Play resets both SelLevel and
        // SelThemes to 0.
        PlayerPrefs.SetInt("CurrentLevel", 5);
        PlayerPrefs.SetInt("CurrentThemes", 2);
        Player.Wait(1);
        Assert.Equal(5, MenuScript.SelLevel);
        Player.Tap("pb_fun_a0");
        Player.Wait(0.5f);
        Assert.Equal("LevelChanllenge", EnginePlayer.sceneName);
        Assert.Equal(0, MenuScript.SelLevel);
        Assert.Equal(0, MenuScript.SelThemes);
    }
}
