using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Runs "GameScene" as the host does, with a fresh PlayerPrefs file; fails a test that logs an exception.</summary>
public abstract class GameTest : IDisposable
{
    readonly string prefs = Path.GetTempFileName();
    readonly StringWriter output = new StringWriter(), errors = new StringWriter();
    readonly TextWriter oldOut = Console.Out, oldErr = Console.Error;
    protected Session Game;

    protected GameTest()
    {
        Console.SetOut(output);
        Console.SetError(errors);
        PlayerPrefs.Open(prefs);
    }

    protected static GameProgress Progress => GameProgress.GetInstance();
    protected PlayerController Player => Game.Player;
    protected string Output => output.ToString();

    /// <summary>Starts the game as a new launch of the app: the game's static state goes, the prefs file stays.</summary>
    protected void Launch(SystemLanguage language = SystemLanguage.English)
    {
        SetStatic(typeof(GameConfig), "instance", null);
        SetStatic(typeof(StringTable), "_instance", null);
        SetStatic(typeof(IAPManager), "m_StoreController", null);
        GameProgress.Instance = null;
        Game = new Session(prefs, language);
    }

    /// <summary>Launches past the tutorial, onto the menu.</summary>
    protected void LaunchMenu(float coins = 0)
    {
        Progress.SetTutorialComplete();
        Progress.SetCurrentCoins(coins);
        Launch();
    }

    /// <summary>Launches onto the menu and starts a game with a tap on the empty play area.</summary>
    protected void LaunchPlaying()
    {
        LaunchMenu();
        Run("tap 270 480");
    }

    protected void Run(params string[] lines)
    {
        foreach (string line in lines) Game.Run(line);
    }

    static void SetStatic(Type type, string field, object value) =>
        type.GetField(field, BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, value);

    public void Dispose()
    {
        Console.SetOut(oldOut);
        Console.SetError(oldErr);
        File.Delete(prefs);
        Assert.Equal("", errors.ToString());
    }
}
