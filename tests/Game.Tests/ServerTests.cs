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

    // Four Style Diary levels turn push on; the next sign-in registers the player with the push registration id
    // (a POST the server keeps), and the player progress read after it returns the name.
    [Fact]
    public void AfterFourLevelsTheSignInRegistersThePlayerWithThePushIdAndTheProgressHasTheName()
    {
        StartServer();
        ToMainMenu();
        Player.Press("MainMenuScript", "onClickStyleDiary");
        Player.Press("EventButtonUtility@0", "clickedButton");
        for (int level = 0; level < 4; level++)
        {
            if (level > 0) Player.Press("ScoreHandlerScript", "onClickNext");
            Player.Press("InGameScript", "onClickSendToClient");
            Player.Wait(0.2f);
        }
        Assert.Equal(1, PNSManager.PNSActivated);
        Player.Press("GooglePlus", "SignIn");
        for (int i = 0; i < 100 && !Registered(); i++) Thread.Sleep(20);
        Assert.True(Registered());
        Assert.Equal(RALVENIXGameConstants.PNSRegistrationID, GameServerApp.State.Registrations["local_player"]["registration_id"]);
        Player.Press("GooglePlus", "SignIn");
        Player.Wait(0.5f);
        Assert.Contains("<player_name>Player</player_name>", File.ReadAllText(Files + "/GameProgress.txt"));
    }

    static bool Registered()
    {
        lock (GameServerApp.State) return GameServerApp.State.Registrations.TryGetValue("local_player", out var r) && r["googleName"] == "Player";
    }
}
