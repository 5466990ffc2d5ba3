/*
 * Tests how PlayerProfileResolver keeps a menu Control's screens and the profile's tab selector in
 * step. Boot builds the whole tree under the resolver, wires each part into its private field by
 * name, and then runs one frame so Start runs. Shown and Selected check that exactly one screen is
 * active and exactly one tab is selected.
 */
using System.Collections.Generic;
using Menu;
using Player.Info.UI;
using UnityEngine;
using Xunit;

public class PlayerProfileResolverTests
{
    /// <summary>
    /// These maps are shared by all tests. Boot overwrites each entry by name, so they always hold
    /// the parts of the latest boot.
    /// </summary>
    private static readonly Dictionary<string, UITab> Tabs = new Dictionary<string, UITab>();
    private static readonly Dictionary<string, Menu.Screen> Screens = new Dictionary<string, Menu.Screen>();
    private static PlayerProfileResolver _resolver;
    private static Control _control;
    private static ClanDetailsWindow _details;
    private static UIButton _rankJoin;

    /// <summary>
    /// Builds a child under the resolver, sets it active or inactive, and wires it into the
    /// resolver field of the same name.
    /// </summary>
    private static T Part<T>(string field, bool active = true) where T : Component
    {
        var part = Host.Make<T>(field, _resolver);
        part.gameObject.SetActive(active);
        Engine.Set(_resolver, field, part);
        return part;
    }

    /// <summary>The menu control with the profile under it: tabs, hidden screens and views; then its Start.</summary>
    private static PlayerProfile Boot()
    {
        Host.Boot();
        _control = Host.Make<Control>();
        _control.gameObject.SetActive(true);
        _resolver = Host.Make<PlayerProfileResolver>(null, _control);
        var profile = Part<PlayerProfile>("_playerProfie");
        Part<ProfilePlayerInfo>("_playerInfo");
        Part<ClanProfilePlayerInfoView>("_clanPlayerInfo");
        _rankJoin = Part<UIButton>("_clanPvpRankJoinSquadButton");
        Part<UIButton>("_clanTournamentRankJoinSquadButton");
        foreach (var name in new[] { "PlayerInfo", "CreateSquad", "FindSquad", "SquadDetails", "ClanChat" })
        {
            Tabs[name] = Part<UITab>("_tab" + name);
            Screens[name] = Part<Menu.Screen>("_screen" + name, false);
        }
        // The details window is a child of the squad-details screen and is listed in its Windows,
        // which the test relies on for IsPlayerClan.
        _details = Host.Make<ClanDetailsWindow>("Details", Screens["SquadDetails"]);
        Screens["SquadDetails"].Windows.Add(_details);
        _resolver.gameObject.SetActive(true);
        // The resolver is activated last, and this frame runs its Start once every field is set.
        Host.Frames(1);
        return profile;
    }

    private static void Shown(string screen)
    {
        Assert.Same(Screens[screen], _control.CurrentScreen);
        foreach (var pair in Screens)
        {
            Assert.Equal(pair.Key == screen, pair.Value.gameObject.activeSelf);
        }
    }

    private static void Selected(PlayerProfile profile, string tab)
    {
        Assert.Same(Tabs[tab], profile.TabSelector.CurrentTab);
        foreach (var pair in Tabs)
        {
            Assert.Equal(pair.Key == tab, pair.Value.IsSelected);
        }
    }

    [Fact]
    public void EachTabShowsItsScreenAndTheScreensSelectTheirTabs()
    {
        var profile = Boot();
        foreach (var name in new[] { "PlayerInfo", "CreateSquad", "FindSquad" })
        {
            Host.Click(Tabs[name]);
            Shown(name);
            Selected(profile, name);
        }
        // The chat tab shows its screen but leaves the tab selector on FindSquad.
        Host.Click(Tabs["ClanChat"]);
        Shown("ClanChat");
        Selected(profile, "FindSquad");

        // The rank join-squad button leads to the FindSquad screen.
        Host.Click(_rankJoin);
        Shown("FindSquad");
        // Showing a screen through the control, not through a tab click, still selects the
        // matching tab.
        _control.ShowScreen(Screens["CreateSquad"]);
        Selected(profile, "CreateSquad");
    }

    [Fact]
    public void SquadDetailsTabShowsThePlayersClanAndSelectsItself()
    {
        var profile = Boot();
        Host.Click(Tabs["PlayerInfo"]);
        Host.Click(Tabs["SquadDetails"]);
        Shown("SquadDetails");
        Selected(profile, "SquadDetails");

        // A second click on the already selected tab keeps the screen and selection and marks the
        // details window as showing the player's own clan.
        Host.Click(Tabs["SquadDetails"]);
        Assert.True(_details.IsPlayerClan);
        Shown("SquadDetails");
        Selected(profile, "SquadDetails");
    }
}
