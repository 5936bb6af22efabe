using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

// Every test plays the game in this process on the engine stand-in, one at a time, from a fresh start
// with its own data folder (PlayerPrefs and persistentDataPath).
[CollectionDefinition("game", DisableParallelization = true)]
public class GameCollection { }

[Collection("game")]
public abstract class GameTest : IDisposable
{
    // Without a server of its own, a test points the game at a closed loopback port: no request leaves this machine.
    const string NoServer = "http://127.0.0.1:9";

    Microsoft.AspNetCore.Builder.WebApplication server;

    // The game's static fields as a fresh process has them, restored before each test.
    static List<(FieldInfo field, object value)> freshStatics;

    static void RestoreStatics()
    {
        if (freshStatics != null)
        {
            foreach (var (field, value) in freshStatics) field.SetValue(null, value);
            return;
        }
        freshStatics = new List<(FieldInfo, object)>();
        foreach (Type type in typeof(GameDatas).Assembly.GetTypes())
        {
            if (type.ContainsGenericParameters || (type.Namespace ?? "").StartsWith("UnityEngine")) continue;
            RuntimeHelpers.RunClassConstructor(type.TypeHandle);
            foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                if (!field.IsInitOnly && !field.IsLiteral) freshStatics.Add((field, field.GetValue(null)));
        }
    }

    protected GameTest()
    {
        Runtime.Reset();
        Application.DataRoot = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
        RestoreStatics();
        Environment.SetEnvironmentVariable("GAME_SERVER", NoServer);
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
    }

    // Starts the stand-in game server on a free loopback port and points the game at it (GAME_SERVER).
    protected void StartServer()
    {
        server = GameServerApp.Start("http://127.0.0.1:0");
        Environment.SetEnvironmentVariable("GAME_SERVER", GameServerApp.Url);
    }

    public void Dispose()
    {
        server?.StopAsync().Wait();
        Environment.SetEnvironmentVariable("GAME_CLOCK_DAYS", null);
        Environment.SetEnvironmentVariable("GAME_SERVER", NoServer);
    }

    // Starts the game from the Preloader scene, as the README's start does, and plays `seconds` of it.
    protected static void Start(float seconds = 0)
    {
        Player.Start();
        if (seconds > 0) Player.Wait(seconds);
    }

    // From the start to the main menu by the intro's tap.
    protected static void ToMainMenu()
    {
        Start(2.2f);
        Player.Press("IntroScript", "onTapped");
        Player.Wait(0.2f);
    }

    // The game's log lines while `play` runs.
    protected static string Logged(Action play)
    {
        TextWriter console = Console.Out;
        var log = new StringWriter();
        Console.SetOut(TextWriter.Synchronized(log));
        try { play(); }
        finally { Console.SetOut(console); }
        return log.ToString();
    }

    protected static string ActiveScene { get { return UnityEngine.SceneManagement.SceneManager.GetActiveScene().name; } }
}
