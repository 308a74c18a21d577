/*
 * Covers the menu buttons against the stubbed services: remove-ads through the store, settings and
 * restore, leaderboard sign-in, cross-promotion and the quit prompt. Tests read both the screen
 * from Run and the printed log. Several relaunch on another platform to compare Android with
 * iPhone.
 */
using System.IO;
using System.Linq;
using AppStore;
using PribeNex;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
    string Printed() => output.ToString();

    [Fact]
    public void RemoveAdsFailsUnpaidAndWhenPaidMakesThePlayerProForGood()
    {
        Run("wait 4");
        Assert.Contains("banner: shown at the bottom", Printed());
        var screen = Run("press UiPanel_Menu.OnButtonRemoveAds");
        Assert.Contains("WaitingLabel: Loading\nTooltip: Try again later\n", screen);
        // An unpaid purchase shows the loading label and a retry tooltip and leaves no _pro entry
        // in prefs.
        Assert.DoesNotContain("_pro", File.ReadAllText(prefs));

        // Only this call makes the store stub answer paid for the remove-ads product.
        Store.paid.Add("lavaup_item_unlock");
        Assert.Contains("Tooltip: Goodbye Ads!", Run("wait 2", "press UiPanel_Menu.OnButtonRemoveAds"));
        Assert.Contains("_pro=1", File.ReadAllText(prefs));
        Assert.False(GameManager.Instance.removeAdsBtn.activeSelf);
        Assert.Contains("banner: hidden\nbanner: destroyed", Printed());

        // Once the store is cleared and the game relaunched, only the _pro=1 line in prefs keeps
        // the player pro; otherwise the second return to the menu would bring an interstitial, as
        // in PauseAndLeaveTests.
        Store.paid.Clear();
        output.GetStringBuilder().Clear();
        Launch();
        Run("wait 4", "press UiPanel_Menu.OnButtonStartNewGame", "press UiPanel_Game.OnButtonCancel",
            "press UiPanel_Menu.OnButtonStartNewGame", "press UiPanel_Game.OnButtonCancel");
        Assert.Equal(1, GameManager.IS_PRO);
        Assert.False(GameManager.Instance.removeAdsBtn.activeSelf);
        Assert.DoesNotContain("banner: shown", Printed());
        Assert.DoesNotContain("ad: video", Printed());
    }

    [Fact]
    public void SettingsRestoreOnlyOffTheAndroidAndCloseByEscape()
    {
        Run("wait 4", "press UiPanel_Menu.OnButtonOpenSettings");
        Assert.False(Object.FindObjectOfType<Settings_Popup>().restorePurchaseButton.activeSelf);
        Assert.DoesNotContain("popup:", Run("key Escape"));

        Launch(RuntimePlatform.IPhonePlayer);
        Run("wait 4", "press UiPanel_Menu.OnButtonOpenSettings");
        Assert.True(Object.FindObjectOfType<Settings_Popup>().restorePurchaseButton.activeSelf);
        Assert.Contains("popup: Settings_Popup", Run("press Settings_Popup.OnButtonRestorePurchases"));
        Assert.DoesNotContain("popup:", Run("press Settings_Popup.OnButtonClose"));
    }

    [Fact]
    public void TheLeaderboardOfThisPlatformOpensAfterSigningIn()
    {
        Run("wait 4", "press UiPanel_Menu.OnButtonOpenLeaderboard");
        Assert.True(Social.localUser.authenticated);
        Assert.Contains("leaderboard: " + GPGSIds.leaderboard_top_players, Printed());
    }

    [Fact]
    public void MoreGamesListsThisPlatformsOtherGamesAndOpensTheChosenOne()
    {
        var list = Run("wait 4", "press UiPanel_Menu.OnButtonMoreGames").Split('\n').Single(l => l.StartsWith("MoreGamesList"));
        // Each of the two entries is either the Android-only game or the both-platforms game.
        Assert.Matches("^MoreGamesList: 0: (Android Only|Both Platforms) Game \\| 1: (Android Only|Both Platforms) Game$", list);
        Assert.DoesNotContain("popup:", Run("press MoreGames_Popup.OnButtonOpenGame 0", "press MoreGames_Popup.OnButtonClose"));
        // The dot in details.id is a regex wildcard, matching the ? of the store URL.
        Assert.Matches("open url: https://play.google.com/store/apps/details.id=com.example.(androidonly|both)", Printed());

        string Games() => string.Join(", ", CrossPromotionManager.Instance.GetListOfAvailableGames(false).Select(g => g.name));
        Assert.Equal("Android Only Game, Both Platforms Game", Games());
        // Switching the platform without relaunching changes the list, so the list follows
        // Application.platform at each call.
        Application.platform = RuntimePlatform.IPhonePlayer;
        Assert.Equal("iOS Only Game, Both Platforms Game", Games());
    }

    [Fact]
    public void EscapeInTheAndroidMenuAsksToQuit()
    {
        bool quit = false;
        System.Action onQuit = () => quit = true;
        Application.quitting += onQuit;
        // After two Escapes exactly one Quit_Popup line stays on screen: the second Escape neither
        // closes it nor opens another.
        Assert.Single(Run("wait 4", "key Escape", "key Escape").Split('\n'), l => l == "popup: Quit_Popup");
        Assert.DoesNotContain("popup:", Run("press Quit_Popup.OnButtonNo"));
        Run("key Escape", "press Quit_Popup.OnButtonYes");
        // The handler is removed before asserting because the quitting event is static and
        // outlives this test.
        Application.quitting -= onQuit;
        Assert.True(quit);

        Launch(RuntimePlatform.IPhonePlayer);
        // On iPhone, Escape in the menu opens nothing.
        Assert.DoesNotContain("popup:", Run("wait 4", "key Escape"));
    }
}
