using UnityEngine;

/// <summary>
/// The shop only offers a way back to the main menu.
/// </summary>
public class ShopUiManager : BaseUiManager {

    protected override void Start()
    {
        base.Start();
        FindButton(this.transform, "close").onClick.AddListener(OnClickClose);        
    }

    /// <summary>
    /// Unlike the other screens, this one does not reopen the result panel.
    /// </summary>
    void OnClickClose()
    {
        AudioController.Instance.PlayVoice(GameConst.ButtonVoice);
        Sington<ViewController>.Instance.CloseUi(GameConst.UiShop);
        Sington<ViewController>.Instance.OpenUi(GameConst.UiMain);
    }

    protected override void OnDisable()
    {
        FindButton(this.transform, "close").onClick.RemoveListener(OnClickClose);
    }
}
