// Stands in for the Unity engine: UnityEngine.UI.BaseMeshEffect, VertexHelper and UIVertex; no mesh is ever drawn.
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>
    /// Enabling or disabling this effect never asks the graphic to rebuild its mesh here, unlike
    /// Unity.
    /// </summary>
    public abstract class BaseMeshEffect : UIBehaviour
    {
        protected Graphic graphic
        {
            get { return GetComponent<Graphic>(); }
        }

        public abstract void ModifyMesh(VertexHelper vh);
    }

    public class VertexHelper
    {
        private readonly List<UIVertex> _stream = new List<UIVertex>();

        public void Clear()
        {
            _stream.Clear();
        }

        public void GetUIVertexStream(List<UIVertex> stream)
        {
            stream.Clear();
            stream.AddRange(_stream);
        }

        public void AddUIVertexTriangleStream(List<UIVertex> verts)
        {
            _stream.AddRange(verts);
        }
    }

    public struct UIVertex
    {
        public Vector3 position;
        public Vector3 normal;
        public Vector4 tangent;
        public Color32 color;
        public Vector2 uv0;
        public Vector2 uv1;
    }
}
