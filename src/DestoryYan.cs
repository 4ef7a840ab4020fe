/*
 * On start, floats its sprite up one unit and fades it to half alpha over one second with DOTween,
 * then destroys the object once that second is up.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class DestoryYan : MonoBehaviour {

	// Use this for initialization
	void Start () {

        StartCoroutine(Des());

        transform.DOMoveY(transform.position.y + 1, 1);
        transform.GetComponent<SpriteRenderer>().DOFade(0.5f, 1);
	}

    IEnumerator Des()
    {
        // The wait matches the one-second tween, so the object is destroyed just as it finishes.
        yield return new WaitForSeconds(1);
        Destroy(this.gameObject);

    }



}
