/*
 * Shared inspector settings for the tween components: Reserve flips the direction and toweenTime,
 * from 0 to 1, sets the duration.
 */
using DG.Tweening;
using UnityEngine;

public class UiDotweenBase : MonoBehaviour
{
    [Tooltip("运动倒转")]
    public bool Reserve = false;
    [Range(0, 1)]
    public float toweenTime = .5f;

    public virtual void End()
    {

    }
}
