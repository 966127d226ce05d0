using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace RentaFen {
    /// <summary>
    /// Leans a graphic sideways like a braking car: each vertex moves along x in proportion to its
    /// height above rootBottom, by up to a fourth of the root height times inclination. The view
    /// going out (isFrom) leans the other way.
    /// </summary>
    public class ScreechVertexEffect : MojoVertexEffect {
        public float rootTop;
        public float rootBottom;
        public float rootHeight;
        public float rootHeightFourth;
        public bool isFrom;
        public float inclination;

        private List<UIVertex> vertices = new List<UIVertex>();

        public override void ModifyMesh(VertexHelper vh) {
            vertices.Clear();
            vh.GetUIVertexStream(vertices);

            float lean = (isFrom ? -inclination : inclination) * rootHeightFourth;
            for (int i = 0; i < vertices.Count; i++) {
                UIVertex uiVertex = vertices[i];
                Vector3 pos = TransformToEffectSpace(uiVertex.position);
                // Example: root height 200, inclination 0.5 moves the top by 25 and the bottom not.
                pos.x += lean * (pos.y - rootBottom) / rootHeight;
                uiVertex.position = TransformToLocalSpace(pos);
                vertices[i] = uiVertex;
            }

            vh.Clear();
            vh.AddUIVertexTriangleStream(vertices);
        }
    }
}
