/*
 * Checks pausing and leaving a run. The first test holds the piece and prince positions as a tuple
 * while paused and compares them after a second. The second test returns to the menu over and
 * over. It counts the printed video lines to find which returns brought an interstitial, and
 * checks on which return the rating prompt shows.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class PauseAndLeaveTests : GameTest
{
    [Fact]
    public void PauseHoldsThePieceAndThePrinceUntilResumed()
    {
        Run("wait 4", "press UiPanel_Menu.OnButtonStartNewGame", "wait 0.5");
        var piece = Object.FindObjectOfType<Block>().transform;
        var prince = PlayerController.Instance.transform;
        Assert.Contains("popup: Pause_Popup", Run("press UiPanel_Game.OnButtonPause"));
        // The tuple compares both positions at once; a second of paused frames must move neither.
        var held = (piece.position, prince.position);
        Run("wait 1");
        Assert.Equal(held, (piece.position, prince.position));

        // Escape resumes without leaving a popup, and half a second later both have moved.
        Assert.DoesNotContain("popup:", Run("key Escape", "wait 0.5"));
        Assert.NotEqual(held.Item1, piece.position);
        Assert.NotEqual(held.Item2, prince.position);

        // No pause once the game state is not active.
        GameManager.Instance.PrepeareForGameOver();
        Assert.DoesNotContain("popup:", Run("press UiPanel_Game.OnButtonPause"));
    }

    [Fact]
    public void ReturnsToTheMenuClearTheLevelAndBringTheRatingPromptOnceAndAnInterstitialEverySecond()
    {
        Run("wait 4", "press UiPanel_Menu.OnButtonStartNewGame");
        Place(-3, 0);
        Game.cameraPlatform.position = new Vector3(0, 2);
        // The camera was raised to 2; going home puts it back at -4, the start height RunTests
        // also expects.
        var screen = Run("key Escape", "press Pause_Popup.OnButtonHome", "wait 0.1");
        Assert.Contains("panel: Menu", screen);
        Assert.Empty(Game.levelContainer.Cast<Transform>());
        Assert.Equal(-4, Game.cameraPlatform.position.y);

        int Ads() => Regex.Matches(output.ToString(), "ad: video watched").Count;
        var interstitials = new List<int>();
        // The return above counts as the first, so the loop numbers returns from 2.
        for (int back = 2; back <= 16; back++)
        {
            int ads = Ads();
            screen = Run("press UiPanel_Menu.OnButtonStartNewGame", "press UiPanel_Game.OnButtonCancel", "wait 0.5");
            if (Ads() > ads)
                interstitials.Add(back);
            // The rating prompt appears only on the 15th return; rating it then keeps it away on
            // the 16th.
            Assert.Equal(back == 15, screen.Contains("popup: RateUs_Popup"));
            Assert.Empty(Object.FindObjectsOfType<WaitingScreen>());
            if (back == 15)
                Run("press RateUs_Popup.OnButtonRate");
        }
        Assert.Equal(new[] { 2, 4, 6, 8, 10, 12, 14 }, interstitials);
        Assert.Contains("open url: https://play.google.com/store/apps/details?id=" + MT_Settings.GAME_BUNDLE_ID, output.ToString());
        Assert.Contains("Rated=1", File.ReadAllText(prefs));
    }
}
