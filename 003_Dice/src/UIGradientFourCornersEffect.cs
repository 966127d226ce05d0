/*
 * Mesh effect that multiplies each vertex colour by a bilinear blend of four corner colours,
 * measured over the mesh's own bounding box. Subclasses change the colours by overriding the four
 * corner properties instead of the public fields.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Tints a graphic with a colour per corner, blended across its vertices.
/// </summary>
public class UIGradientFourCornersEffect : BaseMeshEffect
{
    public Color ColorTopLeft = Color.white;
    public Color ColorTopRight = Color.white;
    public Color ColorBottomLeft = Color.white;
    public Color ColorBottomRight = Color.white;

    /// <summary>
    /// Reused across rebuilds so that no new list is allocated for each mesh.
    /// </summary>
    private readonly List<UIVertex> _vertices = new List<UIVertex>();

    /// <summary>
    /// Left to right gradient.
    /// </summary>
    public void SetGradient(Color left, Color right)
    {
        ColorTopLeft = ColorBottomLeft = left;
        ColorTopRight = ColorBottomRight = right;
        // Marks the vertices dirty so that ModifyMesh runs again with the new colours.
        graphic.SetVerticesDirty();
    }

    public override void ModifyMesh(VertexHelper vh)
    {
        _vertices.Clear();
        // Reads the mesh as a triangle stream, three vertices per triangle, which matches the
        // AddUIVertexTriangleStream call that writes it back.
        vh.GetUIVertexStream(_vertices);
        if (_vertices.Count == 0)
        {
            return;
        }

        // The bounds come from the vertices, not from the RectTransform.
        Vector2 min = _vertices[0].position, max = _vertices[0].position;
        foreach (var vertex in _vertices)
        {
            min = Vector2.Min(min, vertex.position);
            max = Vector2.Max(max, vertex.position);
        }

        for (int i = 0; i < _vertices.Count; i++)
        {
            var vertex = _vertices[i];
            // A zero width or height maps every vertex to 0 on that axis instead of dividing by
            // zero; x 25 within bounds 0 to 100 gives 0.25.
            float x = max.x > min.x ? (vertex.position.x - min.x) / (max.x - min.x) : 0f;
            float y = max.y > min.y ? (vertex.position.y - min.y) / (max.y - min.y) : 0f;
            Color top = Color.Lerp(TopLeft, TopRight, x);
            Color bottom = Color.Lerp(BottomLeft, BottomRight, x);
            // Multiplies rather than replaces, so the graphic's own colour still tints the result;
            // y 0 is the bottom and y 1 the top.
            vertex.color *= Color.Lerp(bottom, top, y);
            _vertices[i] = vertex;
        }

        vh.Clear();
        vh.AddUIVertexTriangleStream(_vertices);
    }

    protected virtual Color TopLeft { get { return ColorTopLeft; } }
    protected virtual Color TopRight { get { return ColorTopRight; } }
    protected virtual Color BottomLeft { get { return ColorBottomLeft; } }
    protected virtual Color BottomRight { get { return ColorBottomRight; } }
}
