/*
 * Boots the game and tracks two Adjust events, expecting each one logged with the Android app
 * token and no "started" or "not tracked" line.
 */
using BRIBEVEL.Modules.AdjustModule;
using Xunit;

public class AdjustTests
{
    [Fact]
    public void StartsWithTheDataTokenAndTracksEvents()
    {
        Host.Boot();
        Adjust.LogEvent("lvl_up");
        Adjust.LogEvent("buy");
        Assert.True(Host.Logged("Adjust: tracked event lvl_up (app token ADJUST_TOKEN_PLACEHOLDER_ANDROID)"));
        Assert.True(Host.Logged("Adjust: tracked event buy (app token ADJUST_TOKEN_PLACEHOLDER_ANDROID)"));
        Assert.False(Host.Logged("Adjust: started"));
        Assert.False(Host.Logged("not tracked"));
    }
}
