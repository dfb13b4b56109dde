/*
 * Checks MakeCube's rules. The private CaleMatch is called on a hand-filled grid, tiles above a
 * removed one fall in a shift level, and a board with no takeable pair reshuffles on its own.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class RuleTests
{
    /// <summary>
    /// Clears the grid and marks each "x,y" cell, single digits only, as 1. It then calls CaleMatch
    /// with its arguments in the order y2, x2, y1, x1.
    /// </summary>
    static int Match(MakeCube cube, int[,] idx, string tiles, int x1, int y1, int x2, int y2)
    {
        Array.Clear(idx, 0, idx.Length);
        foreach (string cell in tiles.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
            idx[cell[0] - '0', cell[2] - '0'] = 1;
        return (int)CaleMatch.Invoke(cube, new object[] { y2, x2, y1, x1 });
    }

    static readonly MethodInfo CaleMatch = typeof(MakeCube).GetMethod("CaleMatch", BindingFlags.Instance | BindingFlags.NonPublic);

    [Fact]
    public void CaleMatchJoinsPathsOfAtMostTwoTurnsThroughEmptyCellsAndTheRing()
    {
        TestGame.Start();
        var cube = new GameObject("rules").AddComponent<MakeCube>();
        int[,] idx = TestGame.Get<int[,]>(cube, "childCubeObjIdx");
        // An 8×8 grid. The results are 2 for neighbouring cells, 1 for a path through empty cells
        // or around blockers via the outer ring, and 0 when the pair is enclosed or needs more
        // turns.
        MakeCube.DefMaxX = 8;
        MakeCube.DefMaxY = 8;
        Assert.Equal(2, Match(cube, idx, "2,2 3,2", 2, 2, 3, 2));
        Assert.Equal(1, Match(cube, idx, "1,3 4,3", 1, 3, 4, 3));
        Assert.Equal(0, Match(cube, idx, "1,3 4,3 2,3 1,2 1,4 2,2 2,4 3,2 3,4 4,2 4,4 5,3", 1, 3, 4, 3));
        Assert.Equal(1, Match(cube, idx, "2,2 4,4", 2, 2, 4, 4));
        Assert.Equal(1, Match(cube, idx, "2,2 2,5 2,3 2,4", 2, 2, 2, 5));
        // The tiles at 1,4 and along column 2 block the direct route, so the result of 1 comes
        // from a path through column 0, the ring.
        Assert.Equal(1, Match(cube, idx, "1,3 1,5 1,4 2,3 2,4 2,5", 1, 3, 1, 5));
        Assert.Equal(0, Match(cube, idx, "2,2 3,3 3,2 2,3", 2, 2, 3, 3));
    }

    [Fact]
    public void InAShiftLevelTheTilesAboveARemovedOneFallDown()
    {
        // RunMaxLevelC 10 is saved before start so that level 11 can be opened.
        TestGame.Play(11, () => PlayerPrefs.SetInt("RunMaxLevelC", 10));
        MakeCube cube = TestGame.Cube;
        int x1 = TestGame.Get<int>(cube, "enPairHitX1"), y1 = TestGame.Get<int>(cube, "enPairHitY1");
        GameObject above = TestGame.Tile(x1, y1 + 1);
        TestGame.TapCountedPair();
        Player.Wait(1);
        Assert.Equal(14, TestGame.Tiles().Count);
        // After a pair leaves, each column holds rows 1..n with no gaps. The tile that sat above
        // the first removed one, if still in that column, is no higher than y1.
        foreach (var column in TestGame.Tiles().GroupBy(t => TestGame.Cell(t)[0]))
            Assert.Equal(Enumerable.Range(1, column.Count()), column.Select(t => TestGame.Cell(t)[1]).OrderBy(y => y));
        if (above != null && TestGame.Cell(above)[0] == x1)
            Assert.True(TestGame.Cell(above)[1] <= y1);
    }

    [Fact]
    public void ABoardWithNoPairLeftReshufflesByItself()
    {
        TestGame.Play(1);
        MakeCube cube = TestGame.Cube;
        int[,] idx = TestGame.Get<int[,]>(cube, "childCubeObjIdx");
        int[,] type = TestGame.Get<int[,]>(cube, "childCubeObjType");
        // Empties every cell outside the 2×2 corner. Types are set so that only diagonal tiles
        // match, which leaves no takeable pair.
        for (int x = 1; x <= 4; x++)
            for (int y = 1; y <= 4; y++)
                if (x > 2 || y > 2) idx[x, y] = -1;
        type[1, 1] = type[2, 2] = 1;
        type[2, 1] = type[1, 2] = 2;
        // Shortening the check delay forces an early recount, which finds 0 pairs. Within 2 s the
        // board reshuffles so that the corner tile matches a neighbour.
        TestGame.Set(cube, "StartCheckEnPairAmountTime", 0.01f);
        Player.Wait(0.1f);
        Assert.Equal(0, PlayScript.enPairAmounmt);
        Player.Wait(2);
        Assert.True(PlayScript.enPairAmounmt > 0);
        Assert.True(type[1, 1] == type[2, 1] || type[1, 1] == type[1, 2]);
    }
}
