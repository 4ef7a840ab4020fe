/*
 * Collects the string names used across the game: prefab names, UI names, sound clip names and
 * Resources subfolders. The fields are static but not const, so they can be reassigned at runtime.
 */
using UnityEngine;

public class GameConst
{

    /// <summary>
    /// Prefab names loaded from the PathGame folder.
    /// </summary>
    public static string OnePlayGamePrefab = "OnePlayGame";

    public static string TwoPlayGamePrefab = "TwoPlayGame";

    public static string CommonGamePrefab = "CommonBg";

    /// <summary>
    /// UI names passed to ViewController.OpenUi.
    /// </summary>
    public static string UiMain = "Main";
    public static string UiBattle = "Battle";
    public static string UiResult = "Result";
    public static string UiRank = "Rank";
    public static string UiShop = "Shop";
    public static string UiSkin = "Skin";
    public static string UiAchieve = "Achieve";
    public static string UiRelife = "ReLife";
    public static string UiTwoPre = "TwoPre";
    public static string UiTwoAga = "TwoAgain";
    public static string UiAdvert ="Advert";

    public static string FrameWork = "FrameWork";
    public static string SceneParent = "SceneParent";
    public static string Canvas = "Canvas";

    /// <summary>
    /// Clip names that AudioController looks up under PathVoice.
    /// </summary>
    public static string ButtonVoice = "button";
    public static string BuyVoice = "buy";
    public static string CandyVoice = "candy";
    public static string DeathVoice = "death";
    public static string JumpVoice = "jump";
    public static string PengVoice = "peng";
    public static string WinVoice = "win";
    public static string BgMusic = "bgmbrid";

    public static string ClickError = "error";
    /// <summary>
    /// Same text the Actor trigger test searches for in collider names.
    /// </summary>
    public static string Spike = "spike";

    /// <summary>
    /// Resources subfolders that ResourceController joins to asset names with "/".
    /// </summary>
    public static string PathActor = "Actor";
    public static string PathGame = "GameType";
    public static string PathSpike = "spikes";
    public static string PathUi = "UiPrefab";
    public static string PathVoice = "Voice";
    public static string PathSkin = "Skin";
    /// <summary>
    /// ResourcesAniController and ResourcesAnimation append "/Brid" plus the skin number to this
    /// folder.
    /// </summary>
    public static string PathAniCtr = "Controller";
    public static string PathAchieve = "Achieve";

    public static float uitowtime = 0.2f;


}
