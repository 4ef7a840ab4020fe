/*
 * Pulses the Image forever: it fades to 0 over 0.7 s and back to 1 over 0.7 s, repeating every 1.4
 * s.
 */
using System.Collections;
using UnityEngine;
using DG.Tweening;

public class SharkImage_Ui : UiDotweenBase
{
    void Awake()
    {
        StartCoroutine(SharkText());
    }


    IEnumerator SharkText()
    {
        while (true)
        {
            GetComponent<UnityEngine.UI.Image>().DOFade(0, 0.7f);
            yield return new WaitForSeconds(0.7f);
            GetComponent<UnityEngine.UI.Image>().DOFade(1, 0.7f);
            yield return new WaitForSeconds(0.7f);
        }

    }
}
