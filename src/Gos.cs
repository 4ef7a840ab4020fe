/*
 * One trail puff: tints its child "One", fades it out and shrinks the whole object to 0.8 scale,
 * both linearly over 0.7 s, then destroys itself when that time ends.
 */
using UnityEngine;
using DG.Tweening;
public class Gos : MonoBehaviour {

	float lifttime=0.7f;

    public void Init(Color colorgos)
    {
        transform.Find("One").GetComponent<SpriteRenderer>().color = colorgos;
        // Invoke finds the method by its name string, so renaming Destory stops the
        // self-destruction without a compile error.
        Invoke("Destory", lifttime);
       transform.Find("One").GetComponent<SpriteRenderer>().DOFade (0, lifttime).SetEase(Ease.Linear);
		transform.DOScale (0.8f, lifttime).SetEase(Ease.Linear);  
    }

    void Destory()
    {
        Destroy(this.gameObject);
    }


}
