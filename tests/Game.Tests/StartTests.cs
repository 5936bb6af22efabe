/*
 * A fresh start stays on Preloader at one second, then reaches Intro with GameDatas set by 2.5.
 */
using Xunit;

public class StartTests : GameTest
{
    [Fact]
    public void PreloaderLoadsTheIntroAfterTwoSeconds()
    {
        Start(1);
        Assert.Equal("Preloader", ActiveScene);
        Player.Wait(1.5f);
        Assert.Equal("Intro", ActiveScene);
        Assert.NotNull(GameDatas.instance);
    }
}
