/*
 * Shows the image at 0.8 alpha, fades it to 0 over toweenTime, then turns off raycastTarget so
 * clicks pass through it.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class FadeImage_Ui : UiDotweenBase
{
    Image image;

    void Awake()
    {
        image = GetComponent<Image>();
        Color color = image.color;
        image.color = new Color(color.r, color.g, color.b, 0.8f);
        image.DOFade(0, toweenTime).OnComplete(() => image.raycastTarget = false);
    }

}
