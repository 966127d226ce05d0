/*
 * Rebuilds a UI graphic's mesh on each pass. A single six-vertex quad that straddles the fold
 * height is first split into two quads at that height. Then every vertex on one side of the fold
 * is rotated about the X axis, through the fold line, by `rot` degrees. When `isFrom` is true the
 * side above halfY is rotated, otherwise the side below.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.UI;

/// <summary>
/// A secondary animation in certain folding transitions, rotating the vertices on one side of the fold line.
/// </summary>
public class FoldVertexEffect : MojoVertexEffect {
    // Half of the object's full size
  public float halfY;

  // Rotation to apply
  public float rot;

  // Whether or not this effect is a `From` animation
  public bool isFrom;

  private List<UIVertex> origVertices = new List<UIVertex>();
  private List<UIVertex> vertices = new List<UIVertex>();

  public override void ModifyMesh(VertexHelper vh) {
    Vector3 origin = TransformToLocalSpace(new Vector3(0f, halfY, 0f));

    origVertices.Clear();
    vh.GetUIVertexStream(origVertices);

    // Only a standard quad is split along the fold line
    if (origVertices.Count == 6) {
      // Split only when vertex 0 lies below the fold and vertex 2 lies above it; otherwise the
      // mesh is rotated unsplit.
      if (origVertices[0].position.y < origin.y && origVertices[2].position.y > origin.y) {
        var v1 = origVertices[1];
        v1.color = origVertices[0].color;
        v1.normal = origVertices[0].normal;
        v1.tangent = origVertices[0].tangent;
        // Fraction of the way from vertex 0 to vertex 1: with y 0 and 100 and the fold at 40, uv
        // is taken at 0.4.
        v1.uv0 = Vector2.Lerp(origVertices[0].uv0, origVertices[1].uv0, (origin.y - origVertices[0].position.y) / (origVertices[1].position.y - origVertices[0].position.y));
        v1.uv1 = Vector2.Lerp(origVertices[0].uv1, origVertices[1].uv1, (origin.y - origVertices[0].position.y) / (origVertices[1].position.y - origVertices[0].position.y));
        v1.position = new Vector3(origVertices[0].position.x, origin.y, origVertices[0].position.z);

        var v2 = origVertices[2];
        v2.color = origVertices[4].color;
        v2.normal = origVertices[4].normal;
        v2.tangent = origVertices[4].tangent;
        // Reuses v1's interpolated vertical uv so both new fold vertices share one texture row.
        v2.uv0 = new Vector2(origVertices[4].uv0.x, v1.uv0.y);
        v2.uv1 = new Vector2(origVertices[4].uv1.x, v1.uv1.y);
        v2.position = new Vector3(origVertices[4].position.x, origin.y, origVertices[4].position.z);

        // Six vertices below the fold (0, v1, v2, 4) and six above (v1, 1, 2, v2), two triangles
        // each.
        vertices = new List<UIVertex>(12);
        vertices.Add(origVertices[0]);
        vertices.Add(v1);
        vertices.Add(v2);
        vertices.Add(v2);
        vertices.Add(origVertices[4]);
        vertices.Add(origVertices[0]);
        vertices.Add(v1);
        vertices.Add(origVertices[1]);
        vertices.Add(origVertices[2]);
        vertices.Add(origVertices[2]);
        vertices.Add(v2);
        vertices.Add(v1);

        // Store new vertices for processing
        origVertices = new List<UIVertex>(vertices);
      }
    }

    vertices.Clear();
    // The copy keeps indices aligned with origVertices, so rotated vertices are written back by
    // index.
    vertices.AddRange(origVertices);

    for (int i = 0; i < origVertices.Count; i++) {
      UIVertex uiVertex = origVertices[i];
      Vector3 pos = TransformToEffectSpace(uiVertex.position);
      bool predicate = isFrom ? pos.y > halfY : pos.y < halfY;

      if (predicate) {
        // Shift so the fold line passes through the origin, rotate, then shift back.
        pos.y -= halfY;

        var quat = Quaternion.AngleAxis(-rot, Vector3.right);
        pos = quat * pos;

        pos.y += halfY;

        uiVertex.position = TransformToLocalSpace(pos);
        vertices[i] = uiVertex;
      }
    }

    vh.Clear();
    vh.AddUIVertexTriangleStream(vertices);
  }
}
