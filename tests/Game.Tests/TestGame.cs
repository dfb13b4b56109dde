using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as examples/Player does, each test as a fresh run: the scripts' static fields
/// go back to the values they had before the first test, and the output is kept.
/// </summary>
public static class TestGame
{
    static Dictionary<FieldInfo, object> initial;
    public static StringWriter Output;

    public static void Start(params string[] args)
    {
        var fields = typeof(MakeCube).Assembly.GetTypes().Where(t => !t.IsGenericTypeDefinition)
            .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
            .Where(f => !f.IsLiteral && !f.IsInitOnly);
        if (initial == null)
            initial = fields.ToDictionary(f => f, f => Copy(f.GetValue(null)));
        else
            foreach (var kv in initial) kv.Key.SetValue(null, Copy(kv.Value));
        Output = new StringWriter();
        Console.SetOut(Output);
        Player.Start(args);
    }

    static object Copy(object value)
    {
        var array = value as Array;
        return array == null ? value : array.Clone();
    }

    /// <summary>From the first scene to the level select, as a user gets there, with what was
    /// saved before the start.</summary>
    public static void ToLevelSelect(Action saved = null)
    {
        Start();
        if (saved != null) saved();
        Player.Wait(1);
        Player.Tap("pb_fun_a0");
        Player.Wait(1);
    }

    public static string Text(string path)
    {
        GameObject go = GameObject.Find(path);
        var tm = go.GetComponent<TextMesh>();
        return tm != null ? tm.text : go.GetComponent<UnityEngine.UI.Text>().text;
    }

    public static bool Active(string path)
    {
        return GameObject.Find(path) != null;
    }

    public static T Get<T>(object target, string field)
    {
        return (T)target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);
    }

    public static void Set(object target, string field, object value)
    {
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
    }

    public static MakeCube Cube { get { return GameObject.Find("Scripts").GetComponent<MakeCube>(); } }

    /// <summary>From the level select into MainGame at that level (1-based), dealt and running.</summary>
    public static void Play(int level, Action saved = null)
    {
        ToLevelSelect(saved);
        Player.Tap("LevelOne:" + level);
        Player.Wait(4);
    }

    /// <summary>The tile in that cell, by the name MakeCube gives it ("MJ:index:x:y").</summary>
    public static GameObject Tile(int x, int y)
    {
        return Tiles().FirstOrDefault(g => Cell(g)[0] == x && Cell(g)[1] == y);
    }

    public static List<GameObject> Tiles()
    {
        return UnityEngine.SceneManagement.EnginePlayer.activeObjects.Where(g => g.name.StartsWith("MJ:")).ToList();
    }

    public static int[] Cell(GameObject tile)
    {
        string[] f = tile.name.Split(':');
        return new[] { int.Parse(f[2]), int.Parse(f[3]) };
    }

    public static string Art(GameObject go)
    {
        return go.GetComponent<Renderer>().material.name;
    }

    /// <summary>Taps the first pair that MakeCube counted as takeable.</summary>
    public static void TapCountedPair()
    {
        MakeCube cube = Cube;
        GameObject a = Tile(Get<int>(cube, "enPairHitX1"), Get<int>(cube, "enPairHitY1"));
        GameObject b = Tile(Get<int>(cube, "enPairHitX2"), Get<int>(cube, "enPairHitY2"));
        Player.Tap(a.name);
        Player.Wait(0.15f);
        Player.Tap(b.name);
        Player.Wait(0.6f);
    }

    public static void ClearBoard()
    {
        for (int guard = 0; PlayScript.CardAmount > 0 && guard < 300; guard++)
        {
            if (PlayScript.enPairAmounmt == 0) Player.Wait(0.5f);
            else TapCountedPair();
        }
        Player.Wait(4);
    }

    /// <summary>Presses the GUI button drawn with that art in the last frame.</summary>
    public static void Press(string art)
    {
        var item = UnityEngine.SceneManagement.EnginePlayer.lastDrawn.First(i => i.button && i.style.normal.background.name == art);
        Player.Click(new Vector2(item.rect.x + item.rect.width / 2, Screen.height - item.rect.y - item.rect.height / 2));
    }
}
