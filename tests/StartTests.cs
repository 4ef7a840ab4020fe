/*
 * Checks what a start gives: the default menu and result values, the typed contents of the loaded
 * tables and the saved copy that later starts read, the voice and advert toggles kept across
 * Restart, and an AudioController whose object already has a child.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class StartTests : TestGame
{
    [Fact]
    public void FreshStartOpensMenuAndResultWithDefaults()
    {
        Assert.Equal("100", UiText("Result/Sweetnum"));
        Assert.Equal("历史最高分：0", UiText("Result/HighScore"));
        // Of the voice pair only the open icon is shown at first.
        Assert.Equal("游戏次数：20", UiText("Result/PlayNum"));
        foreach (string button in new[] { "Begin", "TwoPlay", "Rank", "Achieve", "Skin", "SweetBuy", "Advert", "Voice/open" })
        {
            Assert.True(Ui("Main/" + button).gameObject.activeInHierarchy, button);
        }
        Assert.False(Ui("Main/Voice/close").gameObject.activeSelf);
        Assert.Equal("鸟1", Scene("actor01/Actorlife").GetComponent<SpriteRenderer>().sprite.name);
    }

    [Fact]
    public void TablesLoadTypedAndLaterStartsReadTheSavedCopy()
    {
        var config = Sington<ConfigManager>.Instance;
        SkinDate skin = config.GetAllSkinData()[2];
        // Row 2 of the skin table is bird 2, bought with 50 sweets, not owned, with CoG 152; row 1
        // is owned from the start.
        Assert.Equal(("鸟2", 50, SkinGetType.Money, SkinState.NoGet, 152), (skin.SkinName, skin.Money, skin.GetType, skin.State, skin.CoG));
        Assert.Equal(SkinState.Geted, config.GetAllSkinData()[1].State);
        Assert.Equal(AchType.SkinGetNum, config.GetAllAchiData()[5].Type);
        Assert.Equal(AchState.NoOver, config.GetAllAchiData()[5].State);
        Assert.Equal("鸟1", config.GetGameDatas().SkinName);
        Assert.False(config.GetGameDatas().VoiceOff);
        Assert.Equal(3, config.GetAllRankData().Count);

        // Editing the saved SkinDate.xml under dataPath and restarting shows the tables are then
        // read from this copy, so the price becomes 7.
        string copy = Path.Combine(dataPath, "SkinDate.xml");
        File.WriteAllText(copy, File.ReadAllText(copy).Replace("Money=\"50\"", "Money=\"7\""));
        Restart();
        Assert.Equal(7, Sington<ConfigManager>.Instance.GetAllSkinData()[2].Money);
    }

    [Fact]
    public void VoiceAndAdvertTogglesAreKeptAcrossStarts()
    {
        // The voice click turns sound off, which GetVoice reports as true, and Advert turns ads
        // off; after Restart the close icon, the open icon and the disabled music source all
        // agree.
        Run("click Main/Voice", "click Main/Advert");
        Assert.True(Ui("Main/Voice/close").gameObject.activeSelf);
        Assert.True(GameDate.Instance.GetVoice());
        Assert.False(GameDate.Instance.GetAdvert());
        Restart();
        Assert.True(Ui("Main/Voice/close").gameObject.activeSelf);
        Assert.False(Ui("Main/Voice/open").gameObject.activeSelf);
        Assert.False(AudioController.Instance.GetComponent<AudioSource>().enabled);
    }

    [Fact]
    public void AudioControllerThatAlreadyHasAChildStillGetsItsMusicSource()
    {
        // The existing child named icon must not be taken for the music player: a bgplayer child
        // with its own AudioSource is still made and then muted.
        var go = new GameObject("AudioController");
        new GameObject("icon").transform.SetParent(go.transform);
        AudioController audio = go.AddComponent<AudioController>();
        audio.PlayMusic(GameConst.BgMusic);
        audio.ChangeVlume(false);
        Assert.False(go.transform.Find("bgplayer").GetComponent<AudioSource>().enabled);
    }
}
