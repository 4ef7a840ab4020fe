/*
 * Bobs the object vertically: each frame a PingPong offset between 0 and distance is subtracted
 * from its starting y when Reserve is set, or added to it otherwise.
 */
using DG.Tweening;
using UnityEngine;

public class MoveDownUp_Obj : UiDotweenBase
{
    [RangeAttribute(0f, 0.5f)]
    public float distance = 0.2f;

    private Vector3 ori;

    private Vector3 des;

    private float y;

    // Start is called before the first frame update
    void Start()
    {
        // The start height is cached once, so the motion always oscillates around the position the
        // object had at Start.
        y = this.transform.position.y;
        ori = transform.position;
        des = transform.position + Vector3.down * distance;
    }

    // Update is called once per frame
    void Update()
    {

        if (Reserve)
        {
            // ori and des lie exactly distance apart, so the offset ranges from 0 to distance at
            // 0.35 units per second.
            float offset = Mathf.PingPong(Time.time * 0.35f, Vector3.Distance(ori, des));
            transform.position = new Vector3(transform.position.x, y - offset,
                transform.position.z);
        }
        else
        {
            float offset = Mathf.PingPong(Time.time * 0.35f, Vector3.Distance(ori, des));
            transform.position = new Vector3(transform.position.x, y + offset,
                transform.position.z);
        }
    }

}
