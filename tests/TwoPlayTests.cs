/*
 * Tests the two-player mode, where the lower bird actor01 and the upper bird actorot play rounds
 * and each round won adds a star to one side. It covers a three-round match lost by the lower
 * side, closing the pre-match screen with no game, which half of the screen a tap jumps, and when
 * a death scores.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class TwoPlayTests : TestGame
{
    static Actor Lower { get { return GameObject.Find("actor01(Clone)").GetComponent<Actor>(); } }
    static Actor Upper { get { return GameObject.Find("actorot(Clone)").GetComponent<Actor>(); } }

    static void OpenTwoPlay()
    {
        Run("click Main/TwoPlay", "wait 0.1");
    }

    /// <summary>
    /// Counts the stars shown in a row as its active children.
    /// </summary>
    static int Stars(string row) { return Ui(row).Cast<Transform>().Count(s => s.gameObject.activeSelf); }

    [Fact]
    public void LowerSideLosingThreeRoundsGivesBlueTheWin()
    {
        OpenTwoPlay();
        Assert.Equal(0, Stars("TwoPre/allxing/Up") + Stars("TwoPre/allxing/Down"));
        float? firstStart = null;
        for (int round = 1; round <= 3; round++)
        {
            Run("click TwoPre/begin");
            // Every round starts the lower bird where the first did, one unit down.
            firstStart = firstStart ?? Lower.transform.position.y;
            Assert.Equal(firstStart.Value, Lower.transform.position.y, 2);
            // Only the upper bird is kept flying; the lower one falls to the floor.
            for (int i = 0; i < 40 && Ui("TwoPre") == null && Ui("TwoAgain") == null; i++)
            {
                // A tap at screen y 1000 is in the upper half, so only the upper bird jumps; the
                // loop stops once a pre-match or result screen opens, or after 40 tries.
                Run("tap 360 1000", "wait 0.4");
            }
            if (round < 3)
            {
                Engine.Frame();
                // After round r the upper side holds r stars and the lower side none.
                Assert.Equal(round, Stars("TwoPre/allxing/Up"));
                Assert.Equal(0, Stars("TwoPre/allxing/Down"));
            }
        }
        Run("wait 0.1");
        // Three upper wins end the match as a blue win with three blue stars; the Wait panel is
        // hidden at first, and its begin button, clicked after a second, returns to the menu with
        // the two-player scene and birds gone.
        Assert.Equal("蓝方胜利", UiText("TwoAgain/Result/2"));
        Assert.Equal(3, Stars("TwoAgain/resuit/resuitlan"));
        Assert.Equal(0, Stars("TwoAgain/resuit/resuithon"));
        Assert.False(Ui("TwoAgain/Wait").gameObject.activeSelf);
        Run("wait 1", "click TwoAgain/Wait/begin", "wait 0.1");
        Assert.NotNull(Ui("Main"));
        Assert.NotNull(Ui("Result"));
        Assert.Null(Scene("TwoPlayGame"));
        Assert.Null(GameObject.Find("actor01(Clone)"));
    }

    [Fact]
    public void PreMatchScreenWithNoGameClosesBackToTheMenu()
    {
        // The menu's way in, without the scene.
        Sington<ViewController>.Instance.CloseUi(GameConst.UiMain);
        Sington<ViewController>.Instance.CloseUi(GameConst.UiResult);
        Sington<ViewController>.Instance.OpenUi(GameConst.UiTwoPre);
        Run("wait 0.1", "click TwoPre/close", "wait 0.1");
        Assert.Null(Ui("TwoPre"));
        Assert.NotNull(Ui("Main"));
        Assert.NotNull(Ui("Result"));
    }

    [Fact]
    public void TouchesJumpTheBirdOfTheirHalfOutsideTheMiddleBand()
    {
        OpenTwoPlay();
        Run("click TwoPre/begin");
        (string tap, bool lower, bool upper)[] cases =
        {
            ("tap 360 500", true, false),
            ("tap 360 640", false, false),
            ("tap 360 800", false, true),
            ("tap 360 500 360 800", true, true),
        };
        foreach (var c in cases)
        {
            // Both birds are put back for each case so earlier jumps do not carry over.
            Lower.transform.position = new Vector3(0, -1, 0);
            Upper.transform.position = new Vector3(0, 1.434f, 0);
            Run(c.tap);
            // A jump shows as adddown set to jumpHigh: y 500 jumps the lower bird, 800 the upper,
            // 640 is in the dead band, and two touches jump both.
            Assert.Equal(c.lower, Lower.adddown == Lower.jumpHigh);
            Assert.Equal(c.upper, Upper.adddown == Upper.jumpHigh);
        }
    }

    [Fact]
    public void DeathScoresForItsSideOnlyWhileTheOtherBirdFlies()
    {
        OpenTwoPlay();
        Run("click TwoPre/begin");
        // A point is due only when exactly one bird is dead: both alive gives false, lower dead
        // true, both dead false, only upper dead true.
        Assert.False(Manager.AddScoreCheck());
        Lower.islive = false;
        Assert.True(Manager.AddScoreCheck());
        Upper.islive = false;
        Assert.False(Manager.AddScoreCheck());
        Lower.islive = true;
        Assert.True(Manager.AddScoreCheck());
    }
}
