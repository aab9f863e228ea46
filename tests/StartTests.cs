using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void FirstStartLoadsTablesAndShowsHome()
    {
        Play.Start();
        Assert.Equal("500", Play.Find("GoldPanel/GoldText").GetComponent<UnityEngine.UI.Text>().text);
    }
}
