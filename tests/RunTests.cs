/*
 * Exercises a run's mechanics: a swiped piece landing, the camera and lava rising, edge sprites
 * picked from neighbours, drop snapping and the prince's path. DropAt and Path relaunch for each
 * case because the engine state is static. They then call Engine.Frame directly for frame-exact
 * control.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class RunTests : GameTest
{
    [Fact]
    public void ASwipedPieceLandsOnTheTerrainThenTheCameraAndLavaRise()
    {
        Assert.Contains("panel: Game", Run("wait 4", "press UiPanel_Menu.OnButtonStartNewGame", "wait 1"));
        Assert.Equal(-4, Game.cameraPlatform.position.y);

        var screen = Run("swipe", "wait 2");
        Assert.Contains("sound: HitGround", output.ToString());
        var landed = Game.levelContainer.Cast<Transform>().ToList();
        Assert.NotEmpty(landed);
        Assert.All(landed, t => Assert.Equal(Scene.BlockLayer, t.gameObject.layer));
        Assert.True(Game.lavaPivot.position.y > -7);
        Assert.Contains("=", screen);

        // The camera rises at the progression speed in units a second, whatever the frame rate.
        var (y, speed) = (Game.cameraPlatform.position.y, PogressionManager.Instance.currentCameraPlatformSpeed);
        Run("wait 4");
        Assert.Equal(y + 4 * (speed + PogressionManager.Instance.currentCameraPlatformSpeed) / 2, Game.cameraPlatform.position.y, 0.01f);

        // A piece that sinks below the lava is discarded and the next one comes.
        var piece = Object.FindObjectOfType<Block>();
        Game.cameraPlatform.localPosition = new Vector3(0, 10, 0);
        Run("swipe", "wait 3");
        Assert.True(piece == null);
        Assert.NotNull(Object.FindObjectOfType<Block>());
        // The level keeps its count of landed blocks, so the discarded piece added none.
        Assert.Equal(landed.Count, Game.levelContainer.Cast<Transform>().Count());
    }

    [Fact]
    public void RefreshSkinPicksTheEdgeSpriteFromTheNeighbours()
    {
        string Skin(SubBlock block)
        {
            block.RefreshSkin();
            return block.renderer.sprite.name;
        }

        var lone = Place(-3, 0);
        Assert.Equal("Ground_SingleTopWithGround", Skin(lone));
        Assert.True(lone.decoManager.grass.activeSelf);

        Place(0, 0);
        Place(1, 0);
        // Blocks at 0 and 1 exist before each checked block is placed, so the new one at -1 has
        // only a right neighbour, the second at 0 has both, and the second at 1 only a left one.
        Assert.Equal("Ground_Left", Skin(Place(-1, 0)));
        Assert.Equal("Ground_Middle", Skin(Place(0, 0)));
        Assert.Equal("Ground_Right", Skin(Place(1, 0)));

        var covered = Place(3, 0);
        Place(3, 1);
        Assert.False(covered.RefreshSkin());
        Assert.Equal("Ground_Solid", covered.renderer.sprite.name);
        Assert.False(covered.decoManager.grass.activeSelf);

        Assert.Equal("Ground_SingleTopNoGroundBelow", Skin(Place(-3, 3)));
        Place(2, 5);
        Assert.Equal("Ground_Solid_Both", Skin(Place(2, 4)));
    }

    [Fact]
    public void ADropSnapsToTheNearerCell()
    {
        float DropAt(float offset)
        {
            Launch();
            Run("wait 4", "press UiPanel_Menu.OnButtonStartNewGame");
            var piece = Object.FindObjectOfType<Block>();
            // Frames run until local x first reaches the offset; the x read right after
            // OnSwipeDown shows the drop snaps at once, 0.2 to cell 0 and 0.7 to cell 1.
            while (piece.transform.localPosition.x < offset)
                Engine.Frame();
            piece.OnSwipeDown();
            return piece.transform.position.x;
        }

        Assert.Equal(0, DropAt(0.2f));
        Assert.Equal(1, DropAt(0.7f));
    }

    [Fact]
    public void ThePrinceWalksClimbsFallsAndTurnsAtTheEdgeAndAtAWall()
    {
        List<(int, int)> Path(float seconds, params (int x, int y)[] blocks)
        {
            Launch();
            Run("wait 4", "press UiPanel_Menu.OnButtonStartNewGame");
            foreach (var (x, y) in blocks)
                Place(x, y);
            var path = new List<(int, int)>();
            for (int frame = 0; frame < seconds * 60; frame++)
            {
                Engine.Frame();
                var p = PlayerController.Instance.transform.position;
                // Program.Cell maps each coordinate to a cell, and a cell is added only when it
                // differs from the last, so the path lists each cell change.
                var cell = (Program.Cell(p.x), Program.Cell(p.y));
                if (path.Count == 0 || path[^1] != cell)
                    path.Add(cell);
            }
            return path;
        }

        // With one block at (2, 0) he climbs it, walks on, drops to (4, 0), turns at the edge and
        // climbs back; the two-high wall below turns him at (1, 0).
        Assert.Equal(new[] { (0, 0), (1, 0), (1, 1), (2, 1), (3, 1), (3, 0), (4, 0), (3, 0), (3, 1), (2, 1) }, Path(4, (2, 0)).Take(10));
        Assert.Contains("Score: 1m", Program.Screen());
        Assert.Equal(new[] { (0, 0), (1, 0), (0, 0), (-1, 0) }, Path(2, (2, 0), (2, 1)).Take(4));
    }
}
