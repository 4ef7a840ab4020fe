/*
 * A UI mesh effect that widens the gaps between characters: each character after the first is
 * shifted right by _textSpacing times its index. It reads the mesh as a stream of six vertices per
 * character quad (two triangles) but writes back through VertexHelper's four stored vertices per
 * quad, so stream indices are mapped to stored ones.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

[AddComponentMenu("UI/Effects/TextSpacing")]
public class TextSpacing : BaseMeshEffect
{
    public float _textSpacing = 1.0f;

    public override void ModifyMesh(VertexHelper vh)
    {
        if (!IsActive() || vh.currentVertCount == 0)
        {
            return;
        }

        List<UIVertex> vertexList = new List<UIVertex>();
        vh.GetUIVertexStream(vertexList);

        int count = vh.currentIndexCount;


        UIVertex vt;


        // Starting at 6 leaves the first character in place.
        for (int i = 6; i < count; i += 1)
        {
            vt = vertexList[i];
            vt.position += new Vector3(_textSpacing * (i / 6), 0, 0);
            vertexList[i] = vt;

            // Stream positions 0 to 2 and 4 of each quad map to stored vertices 0 to 3; positions
            // 3 and 5 repeat vertices already written. Example: i = 10 is character 1, position 4,
            // which is stored vertex 1×4+3 = 7.
            if (i % 6 <= 2)
            {
                vh.SetUIVertex(vt, (i / 6) * 4 + i % 6);
            }

            if (i % 6 == 4)
            {
                vh.SetUIVertex(vt, (i / 6) * 4 + i % 6 - 1);
            }
        }
    }
}
