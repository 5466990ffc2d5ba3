/*
 * Checks the ad provider registered under the id "chartboost" through the ads module after a fresh
 * boot. One test shows a video and an interstitial by placement name. One caches the cross-promo
 * variant and counts its cache-event handler. One shows without caching first. Each test finds the
 * providers again with Provider, and checks the results through the callback value and through the
 * lines the analytics layer writes to the engine log.
 */
using System.Linq;
using BRIBEVEL.Modules.AdsModule;
using Xunit;

public class ChartboostTests
{
    /// <summary>The providers registered by this boot (every boot registers new ones).</summary>
    private static IProvider Provider(bool crossPromo)
    {
        // Precedence makes this (p is ICrosspromo) == crossPromo, so false picks the plain
        // provider and true picks the cross-promo one. Last is used because each boot adds a new
        // set of providers, and the latest set belongs to the current boot.
        return Ads.Providers.Last(p => p.Id == "chartboost" && p is ICrosspromo == crossPromo);
    }

    [Fact]
    public void ShowsVideoAndInterstitialByLocationAndResolvesTrue()
    {
        Host.Boot();
        var video = (IVideo)Provider(false);
        // The same plain provider object is cast to both IVideo and IInterstitial. A video is
        // ready without an explicit Cache, but the interstitial is not ready until Cache runs.
        var interstitial = (IInterstitial)Provider(false);
        Assert.True(video.IsReady());
        bool? watched = null;
        video.Show("shop", ok => watched = ok);
        Assert.True(watched);
        Assert.True(Host.Logged("Analytics: AdVideo {event=Start, provider=chartboost, placement=shop}"));
        Assert.True(Host.Logged("Analytics: AdVideo {event=View, provider=chartboost, placement=shop}"));
        Assert.True(video.IsReady());
        Assert.False(interstitial.IsReady());
        interstitial.Cache();
        Assert.True(Host.Logged("Analytics: AdInterstitial {event=Request, provider=chartboost}"));
        Assert.True(Host.Logged("Analytics: AdInterstitial {event=Cache, provider=chartboost}"));
        bool? shown = null;
        interstitial.Show("level_end", ok => shown = ok);
        Assert.True(shown);
        Assert.True(Host.Logged("Analytics: AdInterstitial {event=Close, provider=chartboost, placement=level_end}"));
        Assert.True(interstitial.IsReady());
        // Everything above went through the plain provider, so no event may be logged under the
        // cross-promo id "xp".
        Assert.False(Host.Logged("provider=xp"));
    }

    [Fact]
    public void CrossPromoCacheHandlerRunsForItsOwnLocation()
    {
        Host.Boot();
        var promo = (IInterstitial)Provider(true);
        var cached = 0;
        ((ICrosspromo)promo).SetCacheEventHandler(() => cached++);
        ((IInterstitial)Provider(false)).Cache();
        // Caching the plain provider must not reach a handler set on the cross-promo one, even
        // though both share the id "chartboost".
        Assert.Equal(0, cached);
        promo.Cache();
        Assert.Equal(1, cached);
        Assert.True(Host.Logged("Analytics: AdInterstitial {event=Cache, provider=xp}"));
        bool? shown = null;
        promo.Show("menu", ok => shown = ok);
        Assert.True(shown);
        Assert.True(Host.Logged("Analytics: AdInterstitial {event=View, provider=xp, placement=menu}"));
        // Showing the cross-promo ad raises its cache event again, so the handler has now run
        // twice.
        Assert.Equal(2, cached);
        ((ICrosspromo)promo).SetCacheEventHandler(null);
    }

    [Fact]
    public void NoAdCachedLogsTheFailure()
    {
        Host.Boot();
        ((IInterstitial)Provider(false)).Show("menu", ok => { });
        // Show without an earlier Cache logs a Fail event for the provider.
        Assert.True(Host.Logged("Analytics: AdInterstitial {event=Fail, provider=chartboost}"));
    }
}
