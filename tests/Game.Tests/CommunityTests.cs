using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Sign-in, voting, winners and leaderboard, feedback: the community jobs against the stand-in game server.
public class CommunityTests : GameTest
{
    /// <summary>
    /// Reads a whole file the game saved in the persistent data folder, e.g. GameProgress.txt.
    /// </summary>
    static string DataFile(string name) { return File.ReadAllText(Path.Combine(Application.persistentDataPath, name)); }

    /// <summary>
    /// Gives false when no PopUp is found; otherwise it reads the named public field by reflection
    /// as a GameObject, so a misspelt field name makes GetField return null and the call throw.
    /// </summary>
    static bool PanelShown(string popupField)
    {
        var popup = (PopUp)Player.Find("PopUp");
        return popup != null && ((GameObject)typeof(PopUp).GetField(popupField).GetValue(popup)).activeSelf;
    }

    // From the start to the main menu, with the server; signIn false: the intro shows no sign-in prompt.
    void ToMainMenu(bool signIn = true)
    {
        StartServer();
        // Both flags get the same value: true when signIn is false, which keeps the sign-in prompt
        // off the intro.
        RALVENIXGameConstants.inNBOProgram = RALVENIXGameConstants.dontShowGPGSignIn = !signIn;
        // Qualified with GameTest so the base version runs; an unqualified ToMainMenu() would bind
        // to this method through its default argument and call itself without end.
        GameTest.ToMainMenu();
    }

    // The vote list (list screen 2), voting unlocked with coins through the popup.
    void ToVoteList(bool signIn = true)
    {
        ToMainMenu(signIn);
        Player.Press("MainMenuScript", "onClickVote");
        Player.Wait(0.2f);
        // Unlocking the vote list takes 500 coins, which later balance checks count from 2500.
        Player.Press("PopUp", "onClickUnlockVote");
        Player.Wait(0.5f);
    }

    // The winners list (list screen 3): the main menu's start fetches the past events; winners unlock for 0 coins.
    void ToWinnersList()
    {
        ToMainMenu();
        Player.Press("MainMenuScript", "onClickWin");
        Player.Wait(0.2f);
        Player.Press("PopUp", "onClickUnlockWinner");
        Player.Wait(0.5f);
    }

    // The buttons of the vote or winners list, in list order.
    static T[] ListButtons<T>() where T : Component
    {
        // The vote and winners lists both fill contentHolderWinner, so its children in order are
        // the list's buttons; a child without T yields null.
        return OnlineEventsListsManager.instance.contentHolderWinner.transform.Cast<Transform>().Select(t => t.GetComponent<T>()).ToArray();
    }

    // A tap on a list button: its onClick, as the list wired it.
    static void Tap(Component button)
    {
        // Invokes the listener the list wired up, then waits half a second so a scene it loads can
        // start.
        button.GetComponent<Button>().onClick.Invoke();
        Player.Wait(0.5f);
    }

    // Rates every look on screen with `hearts` and goes on; the last one sends the votes.
    static void VoteAll(int hearts)
    {
        // The look count is read once, before the loop, so a change on the last look does not
        // alter the number of rounds; with 5 looks the press pair runs 5 times.
        for (int i = VotingDetail.instance.modelImageCount; i > 0; i--)
        {
            // The heart count goes to the handler as its string argument, e.g. "4".
            Player.Press("VotingDetail", "onVoteScoreClick", hearts.ToString());
            Player.Press("VotingDetail", "showNextImage");
        }
        Player.Wait(0.2f);
    }

    [Fact]
    public void SignInAtTheIntroRegistersThePlayerAndLoadsTheProgress()
    {
        StartServer();
        Start(2.5f);
        Assert.Equal("local_player", RALVENIXGameConstants.googlePlayerId);
        // The saved progress must hold the avatar address on the server, built from the player id.
        Assert.Contains("<player_image>" + GameServerApp.Url + "/uploads/avatars/local_player.png</player_image>", DataFile("GameProgress.txt"));
    }

    [Fact]
    public void NoRegistrationIsSentWithoutAPushRegistrationId()
    {
        StartServer();
        Start(2.5f);
        // Gives any request already sent time to reach the server before the empty check.
        System.Threading.Thread.Sleep(100);
        Assert.Empty(GameServerApp.State.Registrations);
    }

    [Fact]
    public void AchievementsSignInFirstThenShowTheDashboard()
    {
        ToMainMenu(signIn: false);
        Player.Press("MainMenuScript", "showAchievements");
        Player.Wait(0.2f);
        Assert.Equal("local_player", RALVENIXGameConstants.googlePlayerId);
        Assert.Contains("PlayGameServices: showAchievements", Logged(() => Player.Press("MainMenuScript", "showAchievements")));
    }

    [Fact]
    public void VotesOnTheLooksOfAContestReachTheServerAndPayTheReward()
    {
        ToVoteList();
        // The balance starts at 2500, and the vote unlock took 500.
        Assert.Equal(2500 - 500, RALVENIXGameConstants.coinBalance);
        Assert.Equal("OnlineEventsLists", ActiveScene);
        Tap(ListButtons<VoteButtonUtility>()[0]);
        Assert.Equal("Voting", ActiveScene);
        Assert.Equal(5, VotingDetail.instance.modelImageCount);
        VoteAll(4);
        // One vote per look, sent in image order 1 to 5, each with the player, the heart count and
        // game id "fd".
        Assert.Equal(new[] { "1", "2", "3", "4", "5" }, GameServerApp.State.Votes.Select(v => v["image_id"]));
        Assert.All(GameServerApp.State.Votes, v => Assert.Equal(("local_player", "4", "fd"), (v["user_id"], v["vote"], v["game_id"])));
        // The reward: the contest's 20 coins for each of the 5 looks.
        Assert.Equal(2000 + 100, RALVENIXGameConstants.coinBalance);
        Assert.True(VotingDetail.instance.voteEndScreen.activeSelf);
    }

    [Fact]
    public void ALookWithoutHeartsCannotBePassed()
    {
        ToVoteList();
        Tap(ListButtons<VoteButtonUtility>()[0]);
        Player.Press("VotingDetail", "showNextImage");
        Player.Wait(0.2f);
        Assert.True(PanelShown("voteAlertPanel"));
        Assert.Equal(1, VotingDetail.instance.currentModel);
        // Passing a look without hearts shows the alert and sends nothing.
        Assert.Empty(GameServerApp.State.Votes);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void VotesThatDoNotReachTheServerPayNothing(bool offline)
    {
        ToVoteList();
        Tap(ListButtons<VoteButtonUtility>()[0]);
        if (offline) Application.internetReachability = NetworkReachability.NotReachable;
        else Environment.SetEnvironmentVariable("GAME_SERVER", "http://127.0.0.1:9");
        VoteAll(3);
        Assert.Empty(GameServerApp.State.Votes);
        // 2000 is the 2500 start less the 500 unlock: no vote reward was paid.
        Assert.Equal(2000, RALVENIXGameConstants.coinBalance);
        Assert.False(VotingDetail.instance.voteEndScreen.activeSelf);
    }

    [Fact]
    public void VotingNeedsASignInThatThePopupStarts()
    {
        ToVoteList(signIn: false);
        Tap(ListButtons<VoteButtonUtility>()[0]);
        // Without sign-in the list button opens the sign-in panel instead of the voting screen.
        Assert.True(PanelShown("signInPanel"));
        Player.Press("PopUp", "signIn");
        Player.Wait(0.2f);
        Assert.Contains("<player_image>", DataFile("GameProgress.txt"));
        Tap(ListButtons<VoteButtonUtility>()[0]);
        Assert.Equal("Voting", ActiveScene);
    }

    [Fact]
    public void KeepVotingShowsTheNextPageUntilNoLookIsLeft()
    {
        ToVoteList();
        Tap(ListButtons<VoteButtonUtility>()[0]);
        // Two hearts for each of the first page's 5 looks; keepVoting then loads a page with one
        // look, image 6.
        VoteAll(2);
        Player.Press("VotingDetail", "keepVoting");
        Player.Wait(0.5f);
        Assert.Equal(1, VotingDetail.instance.modelImageCount);
        VoteAll(2);
        Assert.Equal("6", GameServerApp.State.Votes.Last()["image_id"]);
        Player.Press("VotingDetail", "keepVoting");
        Player.Wait(0.5f);
        // After image 6 no look is left, so keepVoting shows the empty panel instead of a page.
        Assert.True(PanelShown("NoImageToVotePanel"));
        Assert.Equal(1, RALVENIXGameConstants.pageNum);
    }

    [Fact]
    public void VoteNextEventOpensTheNextContestOfTheList()
    {
        ToVoteList();
        Tap(ListButtons<VoteButtonUtility>()[0]);
        VoteAll(5);
        Player.Press("VotingDetail", "voteNEXTEvents");
        Player.Wait(0.5f);
        Assert.Equal((102, "Beach Party", 3), (GameDatas.instance.contestId, VotingDetail.instance.eventName.text, VotingDetail.instance.modelImageCount));
        int coins = RALVENIXGameConstants.coinBalance;
        // The balance is read after the first contest's reward, so only this contest's 3 looks at
        // 10 coins each, 30, are added.
        VoteAll(1);
        // The first contest's 5 votes are skipped; the next three must be images 7 to 9.
        Assert.Equal(new[] { "7", "8", "9" }, GameServerApp.State.Votes.Skip(5).Select(v => v["image_id"]));
        // The next contest's reward: 10 coins for each of its 3 looks.
        Assert.Equal(coins + 30, RALVENIXGameConstants.coinBalance);
    }

    [Fact]
    public void WinnersOfAContestShowTheLeaderboard()
    {
        ToWinnersList();
        Assert.Equal("OnlineEventsLists", ActiveScene);
        // Locked because the server's thread uses the same state; the name with "<3" checks that
        // the text is shown unchanged.
        lock (GameServerApp.State) GameServerApp.State.Entries.First(e => e.PlayerName == "Emma").PlayerName = "Emma <3";
        Tap(ListButtons<WinnerButtonUtility>()[0]);
        Player.Wait(1f);
        Assert.Equal("Winner", ActiveScene);
        var rows = WinnerDetail.instance.winnerContentHolder.transform.Cast<Transform>().Select(t => t.GetComponent<WinnerBuilder>()).ToArray();
        // Seven rows, highest score first, from 42 down to 12.
        Assert.Equal(new[] { "Ava", "Chloe", "Sofia", "Player", "Emma <3", "Lucia", "Ana" }, rows.Select(r => r.playerName.text));
        Assert.Equal(new[] { "42", "37", "35", "30", "28", "21", "12" }, rows.Select(r => r.playerScore.text));
    }

    [Fact]
    public void AContestWithoutLooksHasNoWinnersToShow()
    {
        ToWinnersList();
        // The third contest has no looks, so the list stays open with its panel.
        Tap(ListButtons<WinnerButtonUtility>()[2]);
        Assert.Equal("OnlineEventsLists", ActiveScene);
        Assert.True(PanelShown("NoImageToWinPanel"));
        // Only the no-looks panel may show, not the no-contest, sign-in or offline panels.
        Assert.False(PanelShown("NoContestPanel") || PanelShown("signInPanel") || PanelShown("noInternetPanel"));
        // The back key closes the popup, then leaves the list for the main menu.
        for (int i = 0; i < 2; i++)
        {
            // Two presses of Escape: the first closes the popup, the second leaves the list.
            Input.PressKey(KeyCode.Escape);
            Player.Wait(0.2f);
        }
        Assert.Equal("MainMenu", ActiveScene);
    }

    [Fact]
    public void FeedbackFromThePopupReachesTheFeedbackServer()
    {
        // Not signed in: the player's won contests do not open their list over the menu.
        ToMainMenu(signIn: false);
        Player.Press("MainMenuScript", "openFeedBack");
        Player.Wait(0.2f);
        PopUp.instance.feedbackText.text = "Love the gowns";
        Player.Press("PopUp", "feedbacSubmitClick");
        Player.Wait(0.2f);
        var form = Assert.Single(GameServerApp.State.Feedback);
        // The popup's own form goes to the first host with game id "fashion_diva_android", gender
        // "X" and age group "NONE".
        Assert.Equal(("feedback-server.example", "fashion_diva_android", "Love the gowns", "X", "NONE"),
            (form["host"], form["game_id"], form["feedback"], form["gender"], form["age_group"]));
        // The popup is gone once the form is sent.
        Assert.Null(Player.Find("PopUp"));
    }

    [Fact]
    public void FeedbackFromTheFeedbackFormReachesItsOwnServer()
    {
        ToMainMenu();
        Player.Press("MainMenuScript", "openFeedBack");
        Player.Wait(0.2f);
        PopUp.instance.feedbackText.text = "More shoes";
        // Dropdown choice 1 is sent as gender "F".
        PopUp.instance.gender.value = 1;
        Player.Press("Feedback", "feedback");
        Player.Wait(0.2f);
        var form = Assert.Single(GameServerApp.State.Feedback);
        // The Feedback form posts to a different host with game id "ifs_android" and version
        // "2.4".
        Assert.Equal(("s01.feedback-server.example", "ifs_android", "More shoes", "F", "2.4"),
            (form["host"], form["game_id"], form["feedback"], form["gender"], form["v"]));
    }

    [Theory]
    [InlineData("", false)]
    [InlineData("   ", false)]
    [InlineData(" a", true)]
    public void FeedbackCanBeSubmittedOnlyWithSomeText(string text, bool allowed)
    {
        ToMainMenu();
        Player.Press("MainMenuScript", "openFeedBack");
        PopUp.instance.feedbackText.text = text;
        // The wait lets the popup react to the new text before the button is read.
        Player.Wait(0.1f);
        Assert.Equal(allowed, PopUp.instance.submitButton.interactable);
    }
}
