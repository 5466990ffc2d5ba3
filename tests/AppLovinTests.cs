/*
 * Tests the AppLovin ad provider's video and interstitial paths. Every Host.Boot registers new
 * providers, so Provider takes the last one with id "applovin", and both casts refer to that one
 * object. The callbacks set nullable flags, so a null result means the callback was never called,
 * unlike false.
 */
using System.Linq;
using BRIBEVEL.Modules.AdsModule;
using Xunit;

public class AppLovinTests
{
    /// <summary>The provider registered by this boot (every boot registers new ones).</summary>
    private static IProvider Provider()
    {
        return Ads.Providers.Last(p => p.Id == "applovin");
    }

    [Fact]
    public void AppLovinShowsVideoAndInterstitialAndResolvesTrue()
    {
        Host.Boot();
        var video = (IVideo)Provider();
        var interstitial = (IInterstitial)Provider();
        Assert.True(Host.Logged("AppLovin: SDK initialized with key APPLOVIN_SDK_KEY_PLACEHOLDER_ANDROID"));
        Assert.True(video.IsReady());
        bool? watched = null;
        video.Show("shop", ok => watched = ok);
        Assert.True(watched);
        Assert.True(Host.Logged("Analytics: AdVideo {event=View, provider=applovin, placement=shop}"));
        Assert.True(Host.Logged("Analytics: AdVideo {event=Close, provider=applovin, placement=shop}"));
        Assert.True(video.IsReady());
        // The interstitial is ready only after Cache, and is ready again after it is shown.
        Assert.False(interstitial.IsReady());
        interstitial.Cache();
        Assert.True(interstitial.IsReady());
        bool? shown = null;
        interstitial.Show("level_end", ok => shown = ok);
        Assert.True(shown);
        Assert.True(Host.Logged("Analytics: AdInterstitial {event=View, provider=applovin, placement=level_end}"));
        Assert.True(Host.Logged("Analytics: AdInterstitial {event=Close, provider=applovin, placement=level_end}"));
        Assert.True(interstitial.IsReady());
    }

    [Fact]
    public void AppLovinInterstitialNotLoadedResolvesFalse()
    {
        Host.Boot();
        bool? shown = null;
        ((IInterstitial)Provider()).Show("menu", ok => shown = ok);
        Assert.False(shown);
        // A failed show is logged without a placement.
        Assert.True(Host.Logged("Analytics: AdInterstitial {event=Fail, provider=applovin}"));
    }
}
