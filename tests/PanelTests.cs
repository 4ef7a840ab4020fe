/*
 * Tests drive the panels through the host's text commands, "click" on a canvas path and "wait" for
 * game seconds, then read the resulting UI and scene state through the TestGame helpers. Each test
 * gets a fresh game from the TestGame constructor. Most of them first open a panel over a held
 * single-player game that has scored two points.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PanelTests : TestGame
{

    /// <summary>A single-player game with two points, held still, and a panel opened over it.</summary>
    static void OpenOverGame(string panel)
    {
        HeldGame();
        Manager.AddScore();
        Manager.AddScore();
        Sington<ViewController>.Instance.OpenUi(panel);
        Engine.Frame();
    }

    [Fact]
    public void ReLifeCountsDownThenRelifePlaysOn()
    {
        OpenOverGame(GameConst.UiRelife);
        // The countdown starts at "6". After 3.2 seconds it shows "3", and the fill circle stands
        // near half.
        Assert.Equal("6", UiText("ReLife/time"));
        Run("wait 3.2");
        Assert.Equal("3", UiText("ReLife/time"));
        Assert.InRange(Ui("ReLife/bgcricle").GetComponent<Image>().fillAmount, 0.45f, 0.55f);
        // The close button stays hidden until the countdown reaches zero.
        Assert.False(Ui("ReLife/close").gameObject.activeSelf);
        Run("wait 3.2");
        Assert.Equal("0", UiText("ReLife/time"));
        Assert.True(Ui("ReLife/close").gameObject.activeSelf);

        Actor bird = GameObject.Find("actor01(Clone)").GetComponent<Actor>();
        // The bird is moved off the origin, so the zero position asserted after relife shows that
        // relife put it back.
        bird.transform.position = new Vector3(2, 2, 0);
        Run("click ReLife/relife", "wait 0.1");
        Assert.Null(Ui("ReLife"));
        Assert.True(bird.islive);
        Assert.Equal(Vector3.zero, bird.transform.position);
        Assert.NotNull(Scene("OnePlayGame/Battle"));
    }

    [Fact]
    public void ReLifeCloseShowsBattleWhoseButtonsLeadOn()
    {
        OpenOverGame(GameConst.UiRelife);
        // 6.5 seconds passes the six-second countdown, so close is visible by the time it is
        // clicked.
        Run("wait 6.5", "click ReLife/close", "wait 0.1");
        Assert.Null(Scene("OnePlayGame"));
        // "2" is the two AddScore calls made in OpenOverGame.
        Assert.Equal("2", UiText("Battle/GameOver/Result/Text"));
        Assert.NotNull(Ui("Result"));
        Run("click Battle/GameOver/Share");
        Assert.NotNull(Ui("Battle"));
        Run("click Battle/GameOver/Result/Honor", "wait 0.1");
        Assert.Null(Ui("Battle"));
        Assert.NotNull(Ui("Achieve"));

        // Achieve replaced Battle, so Battle is reopened directly to reach its Rank button.
        Sington<ViewController>.Instance.CloseUi(GameConst.UiAchieve);
        Sington<ViewController>.Instance.OpenUi(GameConst.UiBattle);
        Run("wait 0.1", "click Battle/GameOver/Result/Rank", "wait 0.1");
        Assert.NotNull(Ui("Rank"));
    }

    [Fact]
    public void BattlePlayAgainstEndsAnOpenGameAndAdvertCloses()
    {
        OpenOverGame(GameConst.UiBattle);
        Run("click Battle/GameOver/PlayAgainst", "wait 0.1");
        Assert.Null(Scene("OnePlayGame"));
        Assert.Null(Ui("Battle"));
        Assert.NotNull(Ui("Main"));

        Sington<ViewController>.Instance.OpenUi(GameConst.UiAdvert);
        Run("wait 0.1", "click Advert/close", "wait 0.1");
        Assert.Null(Ui("Advert"));
    }

    [Fact]
    public void MenuImageBlinksAndResultOverlayFadesThenLetsClicksThrough()
    {
        Image begin = Ui("Main/Begin").GetComponent<Image>();
        Image mask = Ui("Result/Mask").GetComponent<Image>();
        Assert.True(mask.raycastTarget);
        // At 0.7 seconds the Begin image has faded to nearly transparent, and the mask is fully
        // faded and no longer catches clicks. Another 0.7 seconds brings Begin back to nearly
        // opaque.
        Run("wait 0.7");
        Assert.InRange(begin.color.a, 0f, 0.05f);
        Assert.False(mask.raycastTarget);
        Assert.Equal(0f, mask.color.a);
        Run("wait 0.7");
        Assert.InRange(begin.color.a, 0.95f, 1f);
    }

    [Fact]
    public void TextSpacingMovesEachCharacterByItsPlace()
    {
        Text text = Ui("Result/Sweetnum").GetComponent<Text>();
        float spacing = text.GetComponent<TextSpacing>()._textSpacing;
        var spaced = text.vertices;
        // Disabling the effect yields the unspaced mesh to compare against.
        text.GetComponent<TextSpacing>().enabled = false;
        var plain = text.vertices;
        // Twelve vertices are three characters of four corners each. i / 4 is the character index,
        // so character 2 shifts by 2 × spacing.
        Assert.Equal(12, spaced.Count);
        for (int i = 0; i < spaced.Count; i++)
        {
            Assert.Equal(plain[i].position.x + spacing * (i / 4), spaced[i].position.x, 3);
            Assert.Equal(plain[i].position.y, spaced[i].position.y);
        }
    }
}
