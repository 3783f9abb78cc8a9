using UnityEngine;
using Xunit;

public class StartTests : GameTest
{
    [Fact]
    public void StartUpNotice_LoadsMainMenuAfterThreeAndAHalfSeconds()
    {
        Engine.Add<AdvisorScript>("Advisor");
        Engine.Run(3.4f);
        Assert.Null(SceneName);
        Engine.Run(0.2f);
        Assert.Equal("MainMenu", SceneName);
    }
}
