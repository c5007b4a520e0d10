using Xunit;

public class GameTests
{
    [Fact]
    public void NewGameStartsFromLoadingScreenWithStartingMoney()
    {
        using (Session s = new Session(enter: false))
        {
            Assert.Contains("loadui/processText: 100%", s.Do("wait 11", "show loadui"));
            Assert.Contains("funcUI/top/totalMoney: 金钱:52,025", s.Do("call loadui GoToGame", "show funcUI/top"));
        }
    }
}
