using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void StartButtonLoadsTheRound()
    {
        Load("Level_01");
        Host.Click("StartBtn");
        Assert.Equal("MainScene", Scene);
        Assert.Contains("sound: DiJi", Printed.ToString());
    }
}
