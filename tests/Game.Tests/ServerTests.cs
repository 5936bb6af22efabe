using System.IO;
using System.Threading;
using UnityEngine;
using Xunit;

// The game's requests through the stand-in server (GAME_SERVER), as the README's start runs them.
public class ServerTests : GameTest
{
    static string Files { get { return Application.persistentDataPath; } }

    [Fact]
    public void WithTheServerTheContestSchedulesAndTheirImagesAreDownloaded()
    {
        StartServer();
        Start(1);
        Assert.Contains("<contest_id>101</contest_id>", File.ReadAllText(Files + "/onlineDetails.txt"));
        Assert.True(File.Exists(Files + "/online_images/promo/promo_101.png"));
        Assert.Contains(GameDatas.instance.OnlinelevelHeaderImageArr, header => header != null);
    }

    [Fact]
    public void WithTheServerTheTuningJsonIsLoadedOnline()
    {
        StartServer();
        RALVENIXGameConstants.isCoinageDataLoaded = false;
        Start(1);
        Assert.True(RALVENIXGameConstants.isCoinageDataLoaded);
        Assert.Contains("\"version\":\"77\"", LoadDynamicData.json_coin_multiplier);
        Assert.Equal(55, GameDatas.instance.coinMultiplier["1"]["coin_multiplier_per_level"].AsInt);
    }

    // A sign-in registers the player (a POST the server keeps); the next sign-in's player progress (a GET) returns the name.
    [Fact]
    public void TheRegistrationPostedAtSignInComesBackInTheNextProgress()
    {
        StartServer();
        RALVENIXGameConstants.PNSRegistrationID = "push-1";
        Start(3);
        Player.Press("GooglePlus", "SignIn");
        for (int i = 0; i < 100 && !Registered(); i++) Thread.Sleep(20);
        Assert.True(Registered());
        Player.Press("GooglePlus", "SignIn");
        Player.Wait(0.5f);
        Assert.Contains("<player_name>Player</player_name>", File.ReadAllText(Files + "/GameProgress.txt"));
    }

    static bool Registered()
    {
        lock (GameServerApp.State) return GameServerApp.State.Registrations.TryGetValue("local_player", out var r) && r["googleName"] == "Player";
    }
}
