/*
 * Attaches a UI prefab, found by name, under the scene Canvas, and closes one by calling UiEvent
 * on the Canvas child with that name; closing a name that is not present does nothing.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class ViewController : Sington<ViewController>
{
    public Transform Canvas { get { return GameObject.Find(GameConst.Canvas).GetComponent<RectTransform>(); } }

    public void OpenUi(string uiname)
    {
        GameObject prefab = ResourceController.ResourcesPrefab(GameConst.PathUi, uiname);
        prefab.transform.SetParent(Canvas, false);
    }

    public void CloseUi(string uiname)
    {
        if (Canvas.Find(uiname) != null)
        {
            BaseUiManager ui = Canvas.Find(uiname).gameObject.GetComponent<BaseUiManager>();
            ui.UiEvent();
        }
    }
}
