// The engine's part for this game: its scenes and prefabs as blank placeholders, holding only the
// objects and components that the scripts look up or that are set in a scene.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class GameScenes
{
    public const string First = "Start";

    public static void Register()
    {
        EnginePlayer.RegisterScene(First, () => new GameObject("StartScript", typeof(StartScript)));
        EnginePlayer.RegisterScene("Menu", BuildMenu);
        EnginePlayer.RegisterScene("LevelChanllenge", BuildLevelChallenge);
        EnginePlayer.RegisterScene("MainGame", BuildMainGame);

        GameObject levelOne = Art("Level/LevelOne");
        levelOne.AddComponent<LevelMessScript>();
        GameObject canvas = Child(levelOne, "Canvas", Vector3.zero);
        foreach (string text in new[] { "TextNo", "TextScore", "TextWins" })
            Child(canvas, text, Vector3.zero, typeof(Text));
        Art("Level/level_lock").transform.parent = levelOne.transform;
        foreach (string path in new[] { "Level/pblv_challenge", "Level/level_left", "Level/level_right", "Level/level_home1",
            "MjBox/MjboxMask", "MjBox/MjboxSpace", "Playing/grid1", "Playing/grid2", "Playing/grid3", "Playing/gold-star",
            "Playing/Particle/ring2_small", "Playing/Particle/MyShockwaveSmall", "Playing/Particle/glitter_21", "Main/fr_backframe" })
            EnginePlayer.RegisterPrefab(path, Art(path));
        EnginePlayer.RegisterPrefab("Level/LevelOne", levelOne);
        for (int i = 1; i <= 34; i++)
        {
            string path = string.Format("FruitBox/f_{0:D2}", i);
            GameObject tile = Art(path);
            tile.AddComponent<BoxCollider>().size = new Vector3(0.29f, 0.29f, 0.29f);
            EnginePlayer.RegisterPrefab(path, tile);
        }
    }

    /// <summary>A blank object whose renderer's art is named after the path's last part.</summary>
    static GameObject Art(string path)
    {
        string name = path.Substring(path.LastIndexOf('/') + 1);
        var go = new GameObject(name);
        go.AddComponent<Renderer>().material.name = name;
        return go;
    }

    static GameObject Child(GameObject parent, string name, Vector3 offset, params Type[] components)
    {
        var go = new GameObject(name, components);
        go.transform.position = parent.transform.position + offset;
        go.transform.parent = parent.transform;
        return go;
    }

    static GameObject Button(GameObject parent, string name, Vector3 offset, Vector3 size)
    {
        GameObject go = Child(parent, name, offset);
        go.AddComponent<BoxCollider>().size = size;
        return go;
    }

    static Camera MainCamera(Vector3 position, Vector3 euler, float size)
    {
        var go = new GameObject("Main Camera") { tag = "MainCamera" };
        go.transform.position = position;
        go.transform.eulerAngles = euler;
        Camera cam = go.AddComponent<Camera>();
        cam.orthographic = true;
        cam.orthographicSize = size;
        return cam;
    }

    static void BuildMenu()
    {
        Camera cam = MainCamera(new Vector3(0, 0, -10), Vector3.zero, 3.6f);
        new GameObject("MenuScript", typeof(MenuScript)).GetComponent<MenuScript>()._camPlayer = cam;
        new GameObject("help");
        var dialog = new GameObject("Menu_Dialog_en");
        Vector3 buttonSize = new Vector3(2f, 0.8f, 0.2f);
        Button(dialog, "pb_fun_a0", new Vector3(0, -0.5f, 0), buttonSize);
        Button(dialog, "pb_fun_x0", new Vector3(0, -1.5f, 0), buttonSize);
        Child(dialog, "pb_fun_a1", new Vector3(0, -0.5f, 0.1f));
        Child(dialog, "pb_fun_x1", new Vector3(0, -1.5f, 0.1f));
        Child(dialog, "mainmenu_logo_en", new Vector3(0, 1.5f, 0));
        Child(dialog, "mainmenu_logo_zh", new Vector3(0, 1.5f, 0));
    }

    static void BuildLevelChallenge()
    {
        MainCamera(new Vector3(0, 0.9f, -10), Vector3.zero, 3.6f);
        new GameObject("LevelChallengeScript", typeof(LevelChallengeScript));
    }

    static void BuildMainGame()
    {
        new GameObject("Scripts", typeof(MakeCube), typeof(DrawLineScript));
        Camera cam = MainCamera(new Vector3(0, 6.2f, 0), new Vector3(90, 0, 0), 2.7f);
        PlayScript play = cam.gameObject.AddComponent<PlayScript>();
        play._camPlayer = cam;
        foreach (var field in typeof(PlayScript).GetFields())
            if (field.FieldType == typeof(Texture2D))
                field.SetValue(play, new Texture2D(64, 64) { name = field.Name });
        new GameObject("BackFrameMast");
        new GameObject("MjMastObject");
        Vector3 buttonSize = new Vector3(0.8f, 0.2f, 0.4f);
        var final = new GameObject("DialogFinal");
        Child(final, "RecordText2", new Vector3(0, 0, 0.3f), typeof(TextMesh));
        Button(final, "pb_next", new Vector3(0.6f, 0, -0.5f), buttonSize);
        Button(final, "pb_again", new Vector3(-0.6f, 0, -0.5f), buttonSize);
        var gameOver = new GameObject("DialogGameOver");
        Button(gameOver, "pb_again", new Vector3(0, 0, -0.5f), buttonSize);
        var levelMess = new GameObject("LevelMess", typeof(PlayHintLevelMess));
        Child(levelMess, "Message1", Vector3.zero, typeof(TextMesh));
        Child(levelMess, "Message2", Vector3.zero, typeof(TextMesh));
        var canvas = new GameObject("Canvas", typeof(UI_Script));
        Child(canvas, "TitleImage", Vector3.zero);
        Child(canvas, "ProgressBarBack", Vector3.zero, typeof(RectTransform));
        Child(canvas, "ProgressBar", Vector3.zero, typeof(RectTransform));
        foreach (string text in new[] { "TextLevel", "TextTiles", "TextTime", "TextBest" })
            Child(canvas, text, Vector3.zero, typeof(Text));
    }
}
