/*
 * Advert panel: Start wires the close button, which asks the view controller to close the advert
 * UI, and OnDisable removes that listener.
 */
using UnityEngine;
using UnityEngine.UI;



public class AdvertUiManager : BaseUiManager
{
    protected override void Start()
    {
        base.Start();
        FindButton(transform, "close").onClick.AddListener(ClickClose);

        LoadingAdvert();
    }

    void ClickClose()
    {
        Sington<ViewController>.Instance.CloseUi(GameConst.UiAdvert);
    }

    void LoadingAdvert()
    {

    }

    protected override void OnDisable()
    {
        FindButton(transform, "close").onClick.RemoveListener(ClickClose);
    }

}
