/*
 * A shop panel with only a close button, which plays the click sound, closes the shop and reopens
 * the main and result panels. OnDisable removes the listener that Start adds.
 */
using UnityEngine;

public class ShopUiManager : BaseUiManager {

    protected override void Start()
    {
        base.Start();
        FindButton(this.transform, "close").onClick.AddListener(OnClickClose);        
    }

    void OnClickClose()
    {
        AudioController.Instance.PlayVoice(GameConst.ButtonVoice);
        Sington<ViewController>.Instance.CloseUi(GameConst.UiShop);
        Sington<ViewController>.Instance.OpenUi(GameConst.UiMain);
        Sington<ViewController>.Instance.OpenUi(GameConst.UiResult);
    }

    protected override void OnDisable()
    {
        FindButton(this.transform, "close").onClick.RemoveListener(OnClickClose);
    }
}
