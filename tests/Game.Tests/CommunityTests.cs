using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Sign-in, voting, winners and leaderboard, feedback: the community jobs against the stand-in game server.
public class CommunityTests : GameTest
{
    public CommunityTests()
    {
        // A fresh process: nobody signed in and no sign-in prompt shown yet.
        Prime31.PlayGameServices.signOut();
        RALVENIXGameConstants.isSignInCalled = false;
    }

    static string DataFile(string name) { return Path.Combine(Application.persistentDataPath, name); }

    // From the start to the main menu with the server, signed in at the intro.
    void ToMainMenu()
    {
        StartServer();
        Start(3);
        Player.Press("IntroScript", "onTapped");
        Player.Wait(0.5f);
    }

    // The vote list (screen 2): unlocks voting with coins through the popup.
    void ToVoteList()
    {
        ToMainMenu();
        Player.Press("MainMenuScript", "onClickVote");
        Player.Wait(0.2f);
        Player.Press("PopUp", "onClickUnlockVote");
        Player.Wait(0.5f);
    }

    // The buttons of the vote or winners list, in list order.
    static T[] ListButtons<T>() where T : Component
    {
        return OnlineEventsListsManager.instance.contentHolderWinner.transform.Cast<Transform>().Select(t => t.GetComponent<T>()).ToArray();
    }

    // A tap on a list button: its onClick, as the list wired it.
    static void Tap(Component button) { button.GetComponent<Button>().onClick.Invoke(); Player.Wait(0.5f); }

    [Fact]
    public void VoteOnTheLooksOfAContestPaysTheReward()
    {
        ToVoteList();
        Assert.Equal("OnlineEventsLists", ActiveScene);
        var buttons = ListButtons<VoteButtonUtility>();
        Assert.Equal(3, buttons.Length);
        Tap(buttons[0]);
        Assert.Equal("Voting", ActiveScene);
        for (int i = 0; i < 5; i++)
        {
            Player.Press("VotingDetail", "onVoteScoreClick", (i % 5 + 1).ToString());
            Player.Press("VotingDetail", "showNextImage");
        }
        Player.Wait(0.5f);
        Assert.Equal(5, GameServerApp.State.Votes.Count);
        Assert.Equal(2000 + 100, RALVENIXGameConstants.coinBalance);
    }
}
