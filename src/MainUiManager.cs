/*
 * Runs the main menu. Start wires eight buttons, shows the player bird bobbing at the origin with
 * its skin applied, hides the second bird, turns on diban, and sets the volume and sound icon from
 * the saved voice flag. The play buttons close the menu and result panels and open a one- or
 * two-player scene. The other panel buttons close the same two panels, open their own panel and
 * hide the bird. OnDisable removes every listener added in Start and turns diban off.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class MainUiManager : BaseUiManager
{
    /// <summary>
    /// The player bird under SceneParent, set by ShowBrid. The panel buttons deactivate it, so they
    /// need Start to have run first.
    /// </summary>
    GameObject niao;

    /// <summary>
    /// Listeners added here are removed in OnDisable.
    /// </summary>
    protected override void Start()
    {
        base.Start();
        FindButton(this.transform, "Begin").onClick.AddListener(GameOnePlay);
        FindButton(this.transform, "TwoPlay").onClick.AddListener(GameTwoPlay);
        FindButton(this.transform, "Rank").onClick.AddListener(OnClickRank);
        FindButton(this.transform, "Achieve").onClick.AddListener(OnClickAchieve);
        FindButton(this.transform, "Skin").onClick.AddListener(OnClickSkin);
        FindButton(this.transform, "SweetBuy").onClick.AddListener(OnClickShop);
        FindButton(this.transform, "Advert").onClick.AddListener(OnClickAdvert);
        FindButton(this.transform, "Voice").onClick.AddListener(OnClickVoice);

        // ShowBrid needs an active object named SceneParent with actor01 and actorot children,
        // because GameObject.Find and Transform.Find return null when they find nothing.
        ShowBrid();
        Sington<SceneController>.Instance.SceneParent.transform.Find("diban").gameObject.SetActive(true);

        // A true flag gives ChangeVlume(false) and shows the close icon. A false flag gives the
        // reverse pair.
        bool open = GameDate.Instance.GetVoice();
        if (open)
        {
            AudioController.Instance.ChangeVlume(false);
            FindTransform(this.transform, "Voice/close").gameObject.SetActive(true);
            FindTransform(this.transform, "Voice/open").gameObject.SetActive(false);
        }
        else
        {
            AudioController.Instance.ChangeVlume(true);
            FindTransform(this.transform, "Voice/close").gameObject.SetActive(false);
            FindTransform(this.transform, "Voice/open").gameObject.SetActive(true);
        }
    }

    void ShowBrid()
    {
        var SceneParent = GameObject.Find("SceneParent");
        niao = SceneParent.transform.Find("actor01").gameObject;
        // The bob left by an earlier visit or by the two-player screen is removed, so one
        // MoveDownUp_Obj moves the bird.
        Destroy(niao.GetComponent<MoveDownUp_Obj>());
        niao.AddComponent<MoveDownUp_Obj>();
        niao.gameObject.transform.position = Vector3.zero;
        niao.gameObject.SetActive(true);
        // UseSkin is added on first use and reused after that. Either way InitSkin(true) runs, so
        // the skin is applied again each time this runs.
        var life = niao.transform.Find("Actorlife").gameObject;
        if (life.GetComponent<UseSkin>() == null)
        {
            life.AddComponent<UseSkin>().InitSkin(true);
        }
        else
        {
            life.GetComponent<UseSkin>().InitSkin(true);
        }

        life.GetComponent<Animator>().Play("BridFly1");

        // The second player's bird, which the two-player panel shows, is hidden on the menu.
        var otherplayer = SceneParent.transform.Find("actorot").gameObject;
        otherplayer.gameObject.SetActive(false);
    }

    void GameOnePlay()
    {
        // Invoke finds EnterOneScene by its name string, so renaming that method without changing
        // this string breaks the button.
        Invoke("EnterOneScene", 0f);
    }

    void EnterOneScene()
    {
        AudioController.Instance.PlayVoice(GameConst.ButtonVoice);
        // Both the menu and the result panel are closed, because the other panels' close buttons
        // reopen them as a pair.
        Sington<ViewController>.Instance.CloseUi(GameConst.UiMain);
        Sington<ViewController>.Instance.CloseUi(GameConst.UiResult);
        Sington<SceneController>.Instance.OpenScene(GameConst.OnePlayGamePrefab);
    }

    void GameTwoPlay()
    {
        Invoke("EnterTwoScene", 0f);
    }
    void EnterTwoScene()
    {
        AudioController.Instance.PlayVoice(GameConst.ButtonVoice);
        Sington<ViewController>.Instance.CloseUi(GameConst.UiMain);
        Sington<ViewController>.Instance.CloseUi(GameConst.UiResult);
        // Unlike the one-player path, this opens a UiTwoPre panel before the two-player scene.
        Sington<ViewController>.Instance.OpenUi(GameConst.UiTwoPre);
        Sington<SceneController>.Instance.OpenScene(GameConst.TwoPlayGamePrefab);
    }

    void OnClickSkin()
    {
        AudioController.Instance.PlayVoice(GameConst.ButtonVoice);
        Sington<ViewController>.Instance.CloseUi(GameConst.UiMain);
        Sington<ViewController>.Instance.CloseUi(GameConst.UiResult);
        Sington<ViewController>.Instance.OpenUi(GameConst.UiSkin);
        // The bird stays hidden while the other panel is up. ShowBrid reactivates it and puts it
        // back at the origin when it next runs.
        niao.gameObject.SetActive(false);
    }

    void OnClickRank()
    {
        AudioController.Instance.PlayVoice(GameConst.ButtonVoice);
        Sington<ViewController>.Instance.CloseUi(GameConst.UiMain);
        Sington<ViewController>.Instance.CloseUi(GameConst.UiResult);
        Sington<ViewController>.Instance.OpenUi(GameConst.UiRank);
        niao.gameObject.SetActive(false);
    }

    void OnClickShop()
    {
        AudioController.Instance.PlayVoice(GameConst.ButtonVoice);
        Sington<ViewController>.Instance.CloseUi(GameConst.UiMain);
        Sington<ViewController>.Instance.CloseUi(GameConst.UiResult);
        Sington<ViewController>.Instance.OpenUi(GameConst.UiShop);
        niao.gameObject.SetActive(false);
    }

    void OnClickAchieve()
    {
        AudioController.Instance.PlayVoice(GameConst.ButtonVoice);
        Sington<ViewController>.Instance.CloseUi(GameConst.UiMain);
        Sington<ViewController>.Instance.CloseUi(GameConst.UiResult);
        Sington<ViewController>.Instance.OpenUi(GameConst.UiAchieve);
        niao.gameObject.SetActive(false);
    }

    void OnClickVoice()
    {
        // The branch is chosen from the flag as read before SetVoice. A true flag here applies
        // ChangeVlume(true) and the open icon, which is the pair Start uses for a false flag. Only
        // this branch plays the click sound, and it does so after the volume change.
        bool open = GameDate.Instance.GetVoice();
        if (open)
        {
            AudioController.Instance.ChangeVlume(true);
            AudioController.Instance.PlayVoice(GameConst.ButtonVoice);
            FindTransform(this.transform, "Voice/open").gameObject.SetActive(true);
            FindTransform(this.transform, "Voice/close").gameObject.SetActive(false);
        }
        else
        {
            AudioController.Instance.ChangeVlume(false);
            FindTransform(this.transform, "Voice/open").gameObject.SetActive(false);
            FindTransform(this.transform, "Voice/close").gameObject.SetActive(true);
        }
        GameDate.Instance.SetVoice();
    }

    void OnClickAdvert()
    {
        AudioController.Instance.PlayVoice(GameConst.ButtonVoice);
        // This button only logs one of two messages, picked from the advert flag as read before
        // SetAdvert, and then calls SetAdvert. No icon is switched.
        bool open = GameDate.Instance.GetAdvert();
        if (open)
        {
            Debug.LogError("打开广告功能，切换图片");
        }
        else
        {
            Debug.LogError("关闭广告功能，切换图片");
        }
        GameDate.Instance.SetAdvert();
    }
    protected override void OnDisable()
    {
        // SceneParent may already be gone when the menu is disabled, so diban is only turned off
        // while it still exists.
        if (Sington<SceneController>.Instance.SceneParent != null)
        {
            Sington<SceneController>.Instance.SceneParent.transform.Find("diban").gameObject.SetActive(false);
        }
        // Each removal names the same button and handler as in Start, so the button names here
        // must stay in step with those in Start.
        FindButton(this.transform, "Begin").onClick.RemoveListener(GameOnePlay);
        FindButton(this.transform, "TwoPlay").onClick.RemoveListener(GameTwoPlay);
        FindButton(this.transform, "Rank").onClick.RemoveListener(OnClickRank);
        FindButton(this.transform, "Achieve").onClick.RemoveListener(OnClickAchieve);
        FindButton(this.transform, "Skin").onClick.RemoveListener(OnClickSkin);
        FindButton(this.transform, "SweetBuy").onClick.RemoveListener(OnClickShop);
        FindButton(this.transform, "Advert").onClick.RemoveListener(OnClickAdvert);
        FindButton(this.transform, "Voice").onClick.RemoveListener(OnClickVoice);
    }

}
