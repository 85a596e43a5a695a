using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine's state is static: the tests run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts on scene 0 with empty PlayerPrefs, joined as the player joins the game.</summary>
public abstract class GameTest
{
    readonly StringWriter log = new StringWriter();

    protected GameTest()
    {
        System.Console.SetOut(log);
        Scenes.Register();
        Engine.FrameTime = Engine.FixedTime;
        Engine.Start(clearPrefs: true);
        FacebookAdManager.adCount = 0;
    }

    protected static void Run(params string[] lines)
    {
        foreach (var line in lines) Player.Run(line);
    }

    protected static T Find<T>() where T : Object => Object.FindObjectOfType<T>();

    /// <summary>Opens the main menu again with these stored values.</summary>
    protected static MainMenuScripts Menu(params (string key, int value)[] prefs)
    {
        foreach (var (key, value) in prefs) PlayerPrefs.SetInt(key, value);
        SceneManager.LoadScene(0);
        Engine.Frame();
        return Find<MainMenuScripts>();
    }

    protected static PaperManager StartLevel(int level = 0)
    {
        Run("tap Level " + level, "tap LevelSelect", "wait 0.3", "tap StartMenu");
        return Find<PaperManager>();
    }

    /// <summary>How often the console said this.</summary>
    protected int Said(string text) => Regex.Matches(log.ToString(), Regex.Escape(text)).Count;
}
