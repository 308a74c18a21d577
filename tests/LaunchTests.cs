/*
 * Checks that launch shows the intro, then after three seconds the menu with the top score from
 * prefs. It then rewrites the prefs file, relaunches, and expects the stored 45m.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class LaunchTests : GameTest
{
    [Fact]
    public void IntroForThreeSecondsThenMenuWithTheSavedTopScore()
    {
        Assert.Contains("panel: Intro", Run("wait 1"));
        Assert.Contains("panel: Menu\nTopScore: 0m\n", Run("wait 3"));
        Assert.True(GameManager.Instance.removeAdsBtn.activeSelf);
        var colors = GameManager.Instance.colorSets.Select(c => c.cameraColor);
        Assert.Contains(Camera.main.backgroundColor, colors);

        File.WriteAllText(prefs, "highscore=45\n");
        Launch();
        Assert.Contains("TopScore: 45m", Run("wait 4"));
    }
}
