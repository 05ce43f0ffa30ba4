/*
 * UI mesh effect that widens the letter spacing of the sibling Text. It splits the text at
 * newlines, maps each line to its range in the six-vertex-per-character stream, and shifts the
 * k-th character of each line right by _textSpacing times k. The changed positions are then
 * written back into the quad vertices.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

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
        Text _text = GetComponent<Text>();
        if (_text == null)
        {
            Debug.LogError("Missing Text component");
            return;
        }
        List<UIVertex> vertexList = new List<UIVertex>();
        vh.GetUIVertexStream(vertexList);
        string[] strs = _text.text.Split('\n');
        Line[] _li = new Line[strs.Length];
        for (int i = 0; i < _li.Length; i++)
        {
            if (i == 0)
                _li[i] = new Line(0, strs[i].Length + 1);
            else if (i > 0 && i < _li.Length - 1)
                _li[i] = new Line(_li[i - 1].EndVertexIndex + 1, strs[i].Length + 1);
            else
                _li[i] = new Line(_li[i - 1].EndVertexIndex + 1, strs[i].Length);
        }
        for (int i = 0; i < _li.Length; i++)
        {
            // Starting six vertices in leaves the first character of each line where it is.
            for (int j = _li[i].StartVertexIndex + 6; j <= _li[i].EndVertexIndex; j++)
            {
                // Skips indices past the stream when the text produced fewer vertices than these
                // counts assume.
                if (j < 0 || j >= vertexList.Count)
                    continue;
                UIVertex uiVertex = vertexList[j];
                // Integer division gives the character's place in the line: j = start + 13 gives
                // 2, a shift of 2 * _textSpacing.
                uiVertex.position += new Vector3(_textSpacing * ((j - _li[i].StartVertexIndex) / 6), 0, 0);
                vertexList[j] = uiVertex;
                // The stream holds each quad as triangles 0-1-2 and 2-3-0. Stream positions 0-2
                // map to quad corners 0-2 and position 4 to corner 3, and the duplicates at
                // positions 3 and 5 are skipped.
                if (j % 6 <= 2)
                    vh.SetUIVertex(uiVertex, j / 6 * 4 + j % 6);
                if (j % 6 == 4)
                    vh.SetUIVertex(uiVertex, j / 6 * 4 + j % 6 - 1);
            }
        }
    }
}
public class Line
{
    private int _startVertexIndex;
    private int _endVertexIndex;
    private int _vertexCount;
    public Line(int startVertexIndex, int length)
    {
        _startVertexIndex = startVertexIndex;
        // Six stream vertices per character, so a 3-character line starting at 18 ends at 35.
        _endVertexIndex = length * 6 - 1 + startVertexIndex;
        _vertexCount = length * 6;
    }
    public int StartVertexIndex { get { return _startVertexIndex; } }
    public int EndVertexIndex { get { return _endVertexIndex; } }
    public int VertexCount { get { return _vertexCount; } }
}
