/*
 * Plays the one-player game: a run that scores on a wall and dies on a spike, how many spikes a
 * wall gets as the score rises, where spikes may be placed, candy pick-up with its rising effect,
 * and the colour change on every third point. Some tests drive a held GameManager directly,
 * calling AddScore and SetSprike and stepping with Engine.Frame instead of flying the bird.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class OnePlayTests : TestGame
{
    static string ScoreText { get { return Scene("OnePlayGame/Battle/score").GetComponent<TextMesh>().text; } }
    static Transform Bird { get { return GameObject.Find("actor01(Clone)").transform; } }
    static List<Transform> Spikes { get { return Scene("Spike").Cast<Transform>().ToList(); } }

    [Fact]
    public void GameScoresOnAWallAndEndsOnASpikeBackToTheMenu()
    {
        Run("click Main/Begin", "wait 0.1");
        Assert.Null(Ui("Main"));
        // Without any tap the bird reaches a wall and scores point 1 before RunUntil's limit of 3.
        Assert.True(RunUntil(() => ScoreText == "1", 3));
        Assert.NotEmpty(Spikes);
        // After that point every spike stands at negative x.
        Assert.All(Spikes, s => Assert.True(s.position.x < 0));
        Assert.Equal("鸟1", Bird.Find("Actorlife").GetComponent<SpriteRenderer>().sprite.name);

        Engine.Frame();
        Transform spike = Spikes.First();
        // Placing a spike 0.3 to the bird's left makes their boxes overlap on the next physics
        // step, which ends the game.
        spike.position = Bird.position + new Vector3(-0.3f, 0, 0);
        Assert.True(RunUntil(() => Ui("Main") != null, 2));
        Engine.Frame();
        // Back at the menu the result shows best score 1 and the play count raised from 20 to 21,
        // and the game over has called the Android bridge for an ad.
        Assert.Equal("历史最高分：1", UiText("Result/HighScore"));
        Assert.Equal("游戏次数：21", UiText("Result/PlayNum"));
        Assert.Contains(AndroidJavaObject.Calls, c => c.EndsWith("currentActivity.WacthAD()"));
        Assert.Null(GameObject.Find("actor01(Clone)"));

        Run("click Main/Begin", "wait 0.5");
        Assert.Equal("0", ScoreText);
        Assert.NotNull(GameObject.Find("actor01(Clone)"));
    }

    /// <summary>
    /// Scores add up across calls within one test, and SetSprike is run 60 times so that each spike
    /// count the random draw can give at that score is likely seen; only the distinct counts come
    /// back, sorted.
    /// </summary>
    static List<int> SpikeCounts(GameManager game, int points)
    {
        for (int i = 0; i < points; i++) game.AddScore();
        var counts = new List<int>();
        for (int i = 0; i < 60; i++)
        {
            game.SetSprike(SpikeDir.Left, 0);
            Engine.Frame();
            counts.Add(Spikes.Count);
        }
        return counts.Distinct().OrderBy(c => c).ToList();
    }

    [Fact]
    public void SpikeCountFollowsLevelAndScoreUpToSeven()
    {
        GameManager game = HeldGame();
        // At scores 0, 4, 12 and 35.
        Assert.Equal(new List<int> { 1, 2 }, SpikeCounts(game, 0));
        Assert.Equal(new List<int> { 2, 3 }, SpikeCounts(game, 4));
        Assert.Equal(new List<int> { 3, 4, 5 }, SpikeCounts(game, 8));
        Assert.Equal(new List<int> { 7 }, SpikeCounts(game, 23));
    }

    [Fact]
    public void SpikesKeepTheirSpacingOrGiveUpOutsideTheView()
    {
        GameManager game = HeldGame();
        for (int i = 0; i < 35; i++) game.AddScore();
        bool gaveUp = false;
        for (int i = 0; i < 20; i++)
        {
            game.SetSprike(SpikeDir.Right, 0);
            Engine.Frame();
            List<float> ys = Spikes.Select(s => s.position.y).ToList();
            Assert.Equal(7, ys.Count);
            // A y of exactly 10 marks a spike parked out of view; each placed one lies between
            // -3.3 and 4.5, and the count of 1 means no other placed spike is within 1 unit of it.
            List<float> placed = ys.Where(y => y != 10).ToList();
            gaveUp |= placed.Count < 7;
            Assert.All(placed, y => Assert.InRange(y, -3.3f, 4.5f));
            Assert.All(placed, y => Assert.True(placed.Count(o => System.Math.Abs(o - y) <= 1) == 1));
        }
        // At score 35 with seven spikes, at least one of the 20 walls must have parked a spike.
        Assert.True(gaveUp);
    }

    [Fact]
    public void CandyAddsOneAndShowsTheRisingEffect()
    {
        GameManager game = HeldGame();
        while (GameObject.Find("SweetObj") == null) game.CreateSweet();
        GameObject.Find("SweetObj").transform.position = Bird.position;
        // GameBegin is set so the candy overlap is handled; one frame adds 1 to the starting 100.
        Manager.GameBegin = true;
        Engine.Frame();
        Assert.Equal(101, GameDate.Instance.GetSweetScore());
        // The next frame has removed the candy and left the Jiayi effect, which rises over half a
        // second and is gone after 1.1.
        Engine.Frame();
        Assert.Null(GameObject.Find("SweetObj"));
        Transform effect = GameObject.Find("Jiayi").transform;
        float y = effect.position.y;
        Run("wait 0.5");
        Assert.True(effect.position.y > y);
        Run("wait 0.6");
        Assert.Null(GameObject.Find("Jiayi"));
    }

    [Fact]
    public void ColoursChangeOnEveryThirdPoint()
    {
        GameManager game = HeldGame();
        SpriteRenderer bg = Scene("bg").GetComponent<SpriteRenderer>();
        var colors = new ColorManager();
        for (int point = 1; point <= 3; point++)
        {
            Color before = bg.color;
            game.AddScore();
            int index = game.ChangeBgColor();
            game.GameInterChange(index);
            Assert.Equal(point.ToString(), ScoreText);
            // Points 1 and 2 keep the old colours; point 3 applies entry index of both
            // ColorManager tables to the background, its child, the camera and the score text.
            if (point < 3)
            {
                Assert.Equal(before, bg.color);
            }
            else
            {
                Assert.Equal(colors.allbgcolor[index], bg.color);
                Assert.Equal(colors.allbgcolor[index], Scene("bg/bgchild").GetComponent<SpriteRenderer>().color);
                Assert.Equal(colors.allcolor[index], Camera.main.backgroundColor);
                Assert.Equal(colors.allcolor[index], Scene("OnePlayGame/Battle/score").GetComponent<TextMesh>().color);
            }
        }
    }
}
