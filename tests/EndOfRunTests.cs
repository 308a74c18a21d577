/*
 * Plays runs to their end and checks what follows: lava burning a placed block, the game-over path
 * when no rewarded video is ready, and the revive after a watched ad. LavaOnThePrince raises the
 * camera platform by the prince's height above the lava pivot. Each test then reads the printed
 * sound and popup lines, the screen that Run returns, and the prefs file.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class EndOfRunTests : GameTest
{
    static void LavaOnThePrince() =>
        Game.cameraPlatform.position += Vector3.up * (PlayerController.Instance.transform.position.y - Game.lavaPivot.position.y);

    [Fact]
    public void LavaBurnsTheBlocksItReaches()
    {
        Run("wait 4", "press UiPanel_Menu.OnButtonStartNewGame");
        var burning = Place(-3, 3);
        var above = Place(-3, 4);
        // Its skin is set here while the block below still stands; after the burn the test expects
        // the no-ground-below sprite.
        above.RefreshSkin();

        // With the lava pivot at y 2.5, the block in row 3 burns and the one in row 4 survives.
        Game.lavaPivot.position = new Vector3(0, 2.5f, 0);
        Run("wait 0.1");
        Assert.True(burning == null);
        Assert.Contains("sound: Lava1", output.ToString());
        Assert.Contains(Object.FindObjectsOfType<ParticleSystem>(), fx => fx.name == "BurnFx(Clone)");
        Assert.Equal("Ground_SingleTopNoGroundBelow", above.renderer.sprite.name);
    }

    [Fact]
    public void GameOverWithNoVideoStoresTheTopScoreAndHomeShowsIt()
    {
        Advertisement.videosReady = false;
        Run("wait 4", "press UiPanel_Menu.OnButtonStartNewGame");
        // A block at (2, 0) gives the prince one step to climb, which yields the 1m score checked
        // below.
        Place(2, 0);
        Run("wait 0.9");
        LavaOnThePrince();
        Assert.Contains("popup: Revive_Popup", Run("wait 1.1"));
        Assert.Contains("sound: GameOver", output.ToString());

        // With videosReady false, the ad offer fails with a tooltip and falls through to the
        // game-over popup.
        var screen = Run("press Revive_Popup.OnButtonWatchAd");
        Assert.Contains("Tooltip: Try again later.", screen);
        Assert.Contains("popup: GameOver_Popup\n", screen);
        Assert.Contains("RunScore: 1m\nRunTopScore: 1m\n", screen);
        // The stubbed prefs rewrite the file on every SetInt, so the new top score is already on
        // disk.
        Assert.Contains("highscore=1", File.ReadAllText(prefs));
        Assert.Contains("TopScore: 1m", Run("press GameOver_Popup.OnButtonHome", "wait 0.1"));

        // A lower score leaves the top score alone.
        Run("press UiPanel_Menu.OnButtonStartNewGame", "wait 0.1");
        LavaOnThePrince();
        Assert.Contains("RunScore: 0m\nRunTopScore: 1m\n", Run("wait 1.1", "key Escape"));
    }

    [Fact]
    public void WatchingTheAdClearsAboveTheBestHeightAndPlacesTheRevivePiece()
    {
        Run("wait 4", "press UiPanel_Menu.OnButtonStartNewGame");
        Place(2, 0);
        Place(3, 0);
        Place(3, 1);
        // With the stack at x 3 the prince reaches height 2; this lone block sits at that height
        // and must be gone after the revive.
        var cleared = Place(-3, 2);
        Run("wait 2.5");
        Assert.Equal(2, PlayerController.Instance.maxYPosition);
        Assert.Equal(new Vector3(4, 0), PlayerController.Instance.transform.position);
        LavaOnThePrince();

        Run("wait 1.1", "press Revive_Popup.OnButtonWatchAd");
        Assert.Contains("Overlay: READY?", Run("wait 0.6"));
        Assert.True(cleared == null);
        // The revive piece is the three blocks left in row 2, at x -1, 0 and 1.
        var revived = Game.levelContainer.Cast<Transform>().Where(t => t.position.y == 2).Select(t => t.position.x);
        Assert.Equal(new float[] { -1, 0, 1 }, revived.OrderBy(x => x));

        var screen = Run("wait 1.6");
        Assert.Contains("Overlay: GO!", screen);
        Assert.Equal(-3, Game.cameraPlatform.position.y);
        Assert.Equal(3, PlayerController.Instance.transform.position.y);
        Assert.Contains("=", screen);

        // The offer comes once a run.
        LavaOnThePrince();
        Assert.Contains("popup: GameOver_Popup", Run("wait 1.1"));
    }
}
