/*
 * Two scenarios on fixed setups. Seed 33 fixes the random choices, so the princess count rises in
 * known rounds. Three placed blocks plus single pieces only bring a dropped piece onto the
 * prince's head.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PrincessAndHeadTests : GameTest
{
    [Fact]
    public void ThePrinceRescuesAPrincessAndAnotherAppearsOnceSheIsGone()
    {
        Launch(seed: 33);
        Run("wait 4", "press UiPanel_Menu.OnButtonStartNewGame");
        var screens = Enumerable.Range(0, 4).Select(_ => Run("wait 0.5", "swipe", "wait 1")).ToList();
        Assert.Contains("Princesses: x0", screens[0]);
        Assert.Contains("*", screens[0]);
        Assert.Contains("Princesses: x1\nPrinceDialog: My princess!\nScoreFx: +1\n", screens[1]);
        Assert.Contains("Princesses: x2", screens[3]);
    }

    [Fact]
    public void APieceDroppedOnThePrincesHeadBreaksAndEndsHisJump()
    {
        // Single pieces only; he turns at the wall, then climbs leftwards under the dropped piece.
        Game.availableBlocks.RemoveRange(1, Game.availableBlocks.Count - 1);
        Place(1, 0);
        Place(1, 1);
        Place(-1, 0);
        Run("wait 4", "press UiPanel_Menu.OnButtonStartNewGame", "swipe");
        // Steps at most 60 frames, one second, stopping on the frame the break sound prints so the
        // checks see that moment.
        for (int frame = 0; frame < 60 && !output.ToString().Contains("sound: BreakBlock"); frame++)
            Engine.Frame();

        Assert.Equal(Vector3.zero, PlayerController.Instance.transform.position);
        Assert.True(Object.FindObjectOfType<Desrtuctor>().fx.isPlaying);
        Assert.True(Object.FindObjectOfType<Block>().subBlocks[0] == null);
    }
}
