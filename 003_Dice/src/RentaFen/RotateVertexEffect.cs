using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace RentaFen {
    /// <summary>
    /// Turns a graphic's vertices by rot degrees about axis through rotateOrigin, both given in
    /// effect space; used by WipeAnimation.
    /// </summary>
    public class RotateVertexEffect : MojoVertexEffect {
        public Vector3 rotateOrigin;
        public Vector3 axis;
        public float rot;

        private List<UIVertex> vertices = new List<UIVertex>();

        public override void ModifyMesh(VertexHelper vh) {
            vertices.Clear();
            vh.GetUIVertexStream(vertices);

            Quaternion quat = Quaternion.AngleAxis(rot, axis);
            for (int i = 0; i < vertices.Count; i++) {
                UIVertex uiVertex = vertices[i];
                Vector3 pos = TransformToEffectSpace(uiVertex.position);
                pos = quat * (pos - rotateOrigin) + rotateOrigin;
                uiVertex.position = TransformToLocalSpace(pos);
                vertices[i] = uiVertex;
            }

            vh.Clear();
            vh.AddUIVertexTriangleStream(vertices);
        }
    }
}
