/*
 * Checks the menu side of the game by driving it through Run command strings such as click and
 * wait, then reading interface texts, scene objects and the ConfigManager and GameDate stores. It
 * covers the rank list, the menu bird's bob, the shop, buying and wearing a skin, claiming an
 * achievement and the saving of both across Restart, and the thresholds that unlock skins and
 * reach achievements. Several tests build on the starting values of a fresh game: 100 sweets, play
 * count 20 and only the first skin owned.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuScreenTests : TestGame
{
    /// <summary>
    /// Path prefixes of the skin and achievement scroll contents; the row names appended to them
    /// end in (Clone) because the rows are made from prefabs.
    /// </summary>
    const string Skins = "Skin/RankList/Viewport/Content/";
    const string Achieves = "Achieve/RankList/Viewport/Content/";
    static ConfigManager Config { get { return Sington<ConfigManager>.Instance; } }

    static string Text(Transform row, string child) { return row.Find(child).GetComponent<UnityEngine.UI.Text>().text; }

    /// <summary>
    /// Captures what the commands print, which is how the audio stub's [sound] lines are checked;
    /// the finally restores the real console even when a command throws, so later tests keep
    /// printing to it.
    /// </summary>
    static string Output(params string[] commands)
    {
        var output = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(output);
        try { Run(commands); }
        finally { Console.SetOut(console); }
        return output.ToString();
    }

    [Fact]
    public void RankListsTheTenHighestGameScoresHighestFirstNumbered()
    {
        // Eleven games of 1 to 11 points, the highest last, over the starting 0.
        for (int points = 1; points <= 11; points++)
        {
            GameManager game = HeldGame();
            for (int i = 0; i < points; i++) game.AddScore();
            game.GameOverFake();
            Run("wait 0.1");
        }
        Run("click Main/Rank");
        // Each shown row as "score@place"; the hidden rankcopy template is left out.
        var rows = Ui("Rank/RankList/Viewport/Content").Cast<Transform>().Where(r => r.gameObject.activeSelf)
            .Select(r => Text(r, "money") + "@" + Text(r, "lv"));
        // Only the ten highest of 1 to 11 stay, in falling order: place 1 shows 12 - 1 = 11, place
        // 10 shows 2, and both 1 and the starting 0 drop off.
        Assert.Equal(Enumerable.Range(1, 10).Select(place => (12 - place) + "@" + place), rows);
        Run("click Rank/close", "wait 0.1");
        Assert.NotNull(Ui("Main"));
        Assert.NotNull(Ui("Result"));
    }

    [Fact]
    public void MenuBirdBobsOnceAroundTheCentreAfterTheTwoPlayerScreen()
    {
        Run("click Main/TwoPlay", "wait 0.1", "click TwoPre/close", "wait 0.3");
        Transform bird = Scene("actor01");
        // The bird is read 0.3 after the two-player screen closes, mid-bob, between y 0 and 0.21.
        Assert.InRange(bird.position.y, 0f, 0.21f);
        // With its one bob gone the bird stands still.
        UnityEngine.Object.Destroy(bird.GetComponent<MoveDownUp_Obj>());
        // One short wait first, so y is sampled only after the removal has taken effect and any
        // last move is done.
        Run("wait 0.1");
        float y = bird.position.y;
        Run("wait 0.3");
        Assert.Equal(y, bird.position.y);
    }

    [Fact]
    public void ShopClosesBackToTheMenu()
    {
        Run("click Main/SweetBuy");
        Assert.Null(Ui("Main"));
        Run("click Shop/close", "wait 0.1");
        Assert.Null(Ui("Shop"));
        Assert.NotNull(Ui("Main"));
        Assert.NotNull(Ui("Result"));
    }

    [Fact]
    public void BoughtSkinIsWornAndAClaimedAchievementPaysOnceAndBothAreSaved()
    {
        Run("click Main/Skin");
        Assert.Equal("100", UiText("Skin/SweetNum"));
        // Row 2 of the skin table costs 50, so buying it takes the sweets from 100 to 50 and marks
        // it Geted.
        Run("click " + Skins + "ImageNoMoney(Clone)", "wait 0.3");
        Assert.Equal("50", UiText("Skin/SweetNum"));
        Assert.Equal(SkinState.Geted, Config.GetAllSkinData()[2].State);
        // A second click on the owned row wears it, which swaps the menu bird's sprite at once.
        Run("click " + Skins + "ImageNoMoney(Clone)", "wait 0.1");
        Assert.Equal("鸟2", Scene("actor01/Actorlife").GetComponent<SpriteRenderer>().sprite.name);
        Run("click Main/Begin", "wait 0.5");
        Actor bird = GameObject.Find("actor01(Clone)").GetComponent<Actor>();
        Assert.Equal("鸟2", bird.LifeBrid.GetComponent<SpriteRenderer>().sprite.name);
        // The worn skin's CoG of 152 becomes the green channel of the bird's gosColor: 152 / 255
        // is about 0.596, compared to three places.
        Assert.Equal(152 / 255f, bird.gosColor.g, 3);
        Manager.GameOverFake();

        Run("wait 0.1", "click Main/Achieve");
        Assert.Equal("换装达人", UiText(Achieves + "accept(Clone)/bigtxt"));
        // Claiming pays 20 sweets, 50 + 20 = 70, and removes the accept row; the progress row then
        // reads two of four skins owned.
        Run("click " + Achieves + "accept(Clone)", "wait 0.1");
        Assert.Equal("70", UiText("Achieve/Sweetnum"));
        Assert.Null(Ui(Achieves + "accept(Clone)"));
        Assert.Contains(Ui(Achieves.TrimEnd('/')).Cast<Transform>(), r => r.gameObject.activeSelf && Text(r, "jindu") == "(2/4)");

        // After quit and Restart only saved state remains, so skin 2 owned, achievement 5 claimed,
        // no accept row and 70 sweets show that the purchase and the single payment both survived.
        Run("quit");
        Restart();
        Assert.Equal(SkinState.Geted, Config.GetAllSkinData()[2].State);
        Assert.Equal(AchState.Getted, Config.GetAllAchiData()[5].State);
        Run("click Main/Achieve");
        Assert.Null(Ui(Achieves + "accept(Clone)"));
        Assert.Equal(70, GameDate.Instance.GetSweetScore());
    }

    [Fact]
    public void LockedSkinsUnlockOnlyWhenTheirThresholdIsMet()
    {
        // Spending 60 leaves 40 of the starting 100, below the 50 price; the play count stays at
        // 20 and achievement 1 is unclaimed, so each of the three locked rows plays the error
        // sound and nothing is bought.
        GameDate.Instance.UseSweetScore(60);
        Run("click Main/Skin");
        foreach (string row in new[] { "ImageNoMoney(Clone)", "ImageNoGameNum(Clone)", "ImageNoAchieve(Clone)" })
        {
            Assert.Contains("[sound] error", Output("click " + Skins + row));
        }
        Assert.Equal(1, Config.GetSkinNum());
        Assert.Equal(40, GameDate.Instance.GetSweetScore());

        // Adding 10 makes exactly 50, two plays take the count from 20 to 22 and achievement 1 is
        // marked claimed; now every row unlocks, four skins are owned and the money skin spends
        // all 50.
        GameDate.Instance.AddSweetScore(10);
        GameDate.Instance.SetPlayNum();
        GameDate.Instance.SetPlayNum();
        Config.GetAllAchiData()[1].State = AchState.Getted;
        foreach (string row in new[] { "ImageNoMoney(Clone)", "ImageNoGameNum(Clone)", "ImageNoAchieve(Clone)" })
        {
            Assert.DoesNotContain("[sound] error", Output("click " + Skins + row, "wait 0.3"));
        }
        Assert.Equal(4, Config.GetSkinNum());
        Assert.Equal(0, GameDate.Instance.GetSweetScore());
    }

    [Fact]
    public void AchievementsAreReachedAtTheirThresholdAndStayClaimed()
    {
        var all = Config.GetAllAchiData();
        // An interscore of 4 leaves achievement 1 NoOver; 5 reaches it as NoGeted, earned but not
        // yet claimed.
        GameDate.Instance.SetInterScorce(4);
        Assert.Equal(AchState.NoOver, all[1].State);
        GameDate.Instance.SetInterScorce(5);
        Assert.Equal(AchState.NoGeted, all[1].State);

        // Four plays leave achievement 3 NoOver and the fifth reaches it.
        for (int i = 0; i < 4; i++) GameDate.Instance.SetPlayNum();
        Assert.Equal(AchState.NoOver, all[3].State);
        GameDate.Instance.SetPlayNum();
        Assert.Equal(AchState.NoGeted, all[3].State);

        // Owning skin 2 and recounting reaches achievement 5 but leaves achievement 6 NoOver.
        Config.GetAllSkinData()[2].State = SkinState.Geted;
        Config.ChangeGetSkinNum();
        Assert.Equal(AchState.NoGeted, all[5].State);
        Assert.Equal(AchState.NoOver, all[6].State);

        // Once claimed, the three stay Getted when their counters rise again; a recheck does not
        // drop them back to NoGeted.
        all[1].State = all[3].State = all[5].State = AchState.Getted;
        GameDate.Instance.SetInterScorce(6);
        GameDate.Instance.SetPlayNum();
        Config.ChangeGetSkinNum();
        Assert.All(new[] { 1, 3, 5 }, id => Assert.Equal(AchState.Getted, all[id].State));
    }
}
