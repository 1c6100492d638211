/*
 * Widens text by shifting each character right by _textSpacing times its index; the first
 * character stays put.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

[AddComponentMenu("UI/Effects/TextSpacing")]
public class TextSpacing : BaseMeshEffect
{
    public float _textSpacing = 1;
    public override void ModifyMesh(VertexHelper vh)
    {
        if (!IsActive() || vh.currentVertCount == 0)
        {
            return;
        }
        List<UIVertex> vertexList = new List<UIVertex>();
        vh.GetUIVertexStream(vertexList);

        int count = vh.currentIndexCount;

        UIVertex uiVertex;

        // The stream has 6 vertices per character and the helper 4; stream slots 0, 1, 2, 4 map to
        // helper vertices 0 to 3. Example: i = 10 is character 1, slot 4, written to helper index
        // 7.
        for (int i = 6; i < count; i++)
        {
            uiVertex = vertexList[i];

            uiVertex.position = uiVertex.position + new Vector3(_textSpacing * (i / 6), 0, 0);

            vertexList[i] = uiVertex;

            if (i % 6 <= 2)
            {

                vh.SetUIVertex(uiVertex, i / 6 * 4 + i % 6);

            }
            if (i % 6 == 4)

            {
                vh.SetUIVertex(uiVertex, i / 6 * 4 + i % 6 - 1);
            }
        }
    }

}
