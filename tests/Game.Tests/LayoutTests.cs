/*
 * Deals every level in MainGame and checks the grid limits, an even tile count that matches
 * CardAmount, and at least one takeable pair. It then checks that a header added to level 2's
 * layout string leaves its deal unchanged.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class LayoutTests
{
    [Fact]
    public void EveryLevelIsDealtWithinTheScreenWithAnEvenTileCountAndATakeablePair()
    {
        TestGame.Start();
        Player.Wait(0.5f);
        for (int level = 0; level < MenuScript.DefMaxLevelC; level++)
        {
            MenuScript.SelLevel = level;
            EnginePlayer.LoadScene("MainGame");
            Player.Wait(0.4f);
            // Tiles are counted by their "MJ:" name prefix. 136 is the upper bound on the count.
            int tiles = EnginePlayer.activeObjects.Count(g => g.name.StartsWith("MJ:"));
            Assert.True(MakeCube.DefMaxX <= 12 && MakeCube.DefMaxY <= 13, "level " + level);
            Assert.True(tiles > 0 && tiles <= 136 && tiles % 2 == 0, "level " + level);
            Assert.Equal(tiles, PlayScript.CardAmount);
            Assert.True(PlayScript.enPairAmounmt > 0, "level " + level);
        }

        // A header on a special layout is skipped: level 2 keeps its 14 tiles.
        LevelTableS.TabDef0[1] = "t001-" + LevelTableS.TabDef0[1];
        MenuScript.SelLevel = 1;
        EnginePlayer.LoadScene("MainGame");
        Player.Wait(0.4f);
        Assert.Equal(14, PlayScript.CardAmount);
    }
}
