/*
 * Exercises the A/B test module end to end: each test writes a remote config file next to the test
 * binaries, boots the game, and checks the analytics and remote-config lines in the engine log.
 * Relaunch reboots through Engine.Boot rather than Host.Boot, so tests cached in PlayerPrefs carry
 * over and a test can check what a second start sends before any fetch. Dispose deletes the file
 * after each test.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using BRIBEVEL.Modules;
using UnityEngine;
using Xunit;

public class ABTestTests : IDisposable
{
    /// <summary>
    /// The file the remote config fetch reads; Serve overwrites it, so the last Serve before a boot
    /// or ForceUpdate decides what is fetched.
    /// </summary>
    private static readonly string Server = Path.Combine(AppContext.BaseDirectory, "RemoteConfig.json");

    public void Dispose()
    {
        File.Delete(Server);
    }

    private static void Serve(params string[] tests)
    {
        // Wraps the given test objects under TFGABTests.tests; with no arguments it serves an
        // empty tests array.
        File.WriteAllText(Server, "{\"TFGABTests\":{\"tests\":[" + string.Join(",", tests) + "]}}");
    }

    private static string Test(string name, string group, int version, string state)
    {
        // Plain concatenation with no escaping, so names and groups must not hold quotes;
        // Test("shop", "B", 2, "running") gives
        // {"name":"shop","group":"B","version":2,"state":"running"}.
        return "{\"name\":\"" + name + "\",\"group\":\"" + group + "\",\"version\":" + version + ",\"state\":\"" + state + "\"}";
    }

    /// <summary>The player starts the game again: PlayerPrefs stay.</summary>
    private static void Relaunch()
    {
        Engine.Boot(typeof(App).Assembly, "Test");
    }

    private static int Count(string text)
    {
        // Matches text anywhere in a line, so a prefix such as "name=shop," counts every
        // attribution for that test whatever follows.
        return Engine.Log.Count(line => line.Contains(text));
    }

    [Fact]
    public void TestsFromRemoteConfigAreCachedSentBackAndBurntWhenDisabled()
    {
        Serve(Test("shop", "B", 2, "running"));
        Host.Boot();
        Assert.True(Host.Logged("Analytics: ABTestAttribution {name=shop, version=2, group=B}"));
        Assert.True(Host.Logged("RemoteConfig: custom parameters {abt[shop]=2}"));
        Relaunch();
        // The cached parameter is the very first log line after the relaunch, so the cache must be
        // applied before any fetch.
        Assert.Equal("[Log] RemoteConfig: custom parameters {abt[shop]=2}", Engine.Log[0]);
        Serve(Test("shop", "A", 3, "running"), Test("bonus", "", 1, "running"));
        // With new tests disabled, the unseen "bonus" test is expected with version -1 and group
        // (undef), while the known "shop" test still takes its new version 3 and group A.
        BRIBEVEL.Modules.ABTest.DisableNewTests();
        RemoteConfig.ForceUpdate();
        Assert.True(Host.Logged("Analytics: ABTestAttribution {name=shop, version=3, group=A}"));
        Assert.True(Host.Logged("Analytics: ABTestAttribution {name=bonus, version=-1, group=(undef)}"));
        Assert.True(Host.Logged("RemoteConfig: custom parameters {abt[shop]=3, abt[bonus]=-1}"));
        // Three fetches: the first boot, the relaunch and the forced update.
        Assert.Equal(3, Count("RemoteConfig: fetched"));
    }

    [Fact]
    public void AttributionIsLoggedOncePerDeviceAndFinishedTestsAreNotSent()
    {
        Serve(Test("shop", "B", 2, "running"), Test("old", "A", 1, "finished"), Test("quiet", "A", 4, "noanalytics"));
        Host.Boot();
        // Only the running test is attributed: the finished and noanalytics tests add no
        // attribution line.
        Assert.Equal(1, Count("Analytics: ABTestAttribution {name=shop,"));
        Assert.Equal(1, Count("Analytics: ABTestAttribution"));
        // A noanalytics test is still sent in the custom parameters.
        Assert.True(Host.Logged("abt[quiet]="));
        Relaunch();
        Relaunch();
        // Two relaunches add no attribution, since each test is attributed once per device.
        Assert.Equal(0, Count("Analytics: ABTestAttribution"));
        Assert.True(Host.Logged("abt[shop]="));
        // A finished test never reaches the custom parameters.
        Assert.False(Host.Logged("abt[old]"));
    }

    /// <summary>
    /// Keeps the default logger's once-per-device rule: once given, it stays for the tests that follow.
    /// </summary>
    private class Recorder : BRIBEVEL.Modules.ABTest.IAnalyticsLogger
    {
        public int Events;

        public void LogEvent(string eventId, Dictionary<string, object> parameters)
        {
            // Counts every call, including the ones the flag below then skips.
            Events++;
            // The key joins the event id with the parameter values, so a repeat of the same event
            // with the same values is skipped across relaunches.
            var flag = "Recorder" + eventId + string.Concat(parameters.Values);
            if (PlayerPrefs.HasKey(flag))
                return;
            PlayerPrefs.SetInt(flag, 1);
            Analytics.LogEvent(eventId, parameters);
        }
    }

    [Fact]
    public void AGivenLoggerIsKeptWhenTheAutomaticStartRunsAgain()
    {
        Serve(Test("shop", "B", 2, "running"));
        Host.Boot();
        var logger = new Recorder();
        BRIBEVEL.Modules.ABTest.Initialize(loggerCustom: logger);
        Relaunch();
        // Read after the relaunch: the recorder must have received exactly one event across
        // Initialize and the automatic start that follows.
        Assert.Equal(1, logger.Events);
    }

    [Fact]
    public void DamagedCacheIsDroppedAndRebuilt()
    {
        Serve(Test("shop", "B", 2, "running"));
        Host.Boot();
        // Writes truncated JSON under the cache key; the relaunch must drop it without an error
        // line, start with empty custom parameters and rebuild the cache from the fetched shop
        // test.
        PlayerPrefs.SetString("ABTest.KnowTests", "{\"tests\":[{broken");
        PlayerPrefs.Save();
        Relaunch();
        Assert.Equal("[Log] RemoteConfig: custom parameters {}", Engine.Log[0]);
        Assert.False(Host.Logged("[Error]"));
        Assert.Contains("shop", PlayerPrefs.GetString("ABTest.KnowTests", ""));
    }

    [Fact]
    public void ServerWithoutTheTestsKeyStartsWithNoError()
    {
        // Valid JSON without the TFGABTests key: the fetch still reports one changed value and no
        // error.
        File.WriteAllText(Server, "{\"Other\":1}");
        Host.Boot();
        Assert.True(Host.Logged("RemoteConfig: fetched 1 values, changed"));
        Assert.False(Host.Logged("[Error]"));
    }
}
