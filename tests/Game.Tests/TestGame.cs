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

    /// <summary>From the first scene to the level select, as a user gets there.</summary>
    public static void ToLevelSelect(params string[] args)
    {
        Start(args);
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
}
