using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Base of the mesh effects that bend a graphic's vertices in the space of another rect, the
/// effect parent (the graphic's own space when there is none).
/// </summary>
public abstract class MojoVertexEffect : BaseMeshEffect
{
    public RectTransform effectParent;

    protected Vector3 TransformToEffectSpace(Vector3 localPos)
    {
        return effectParent == null ? localPos : effectParent.InverseTransformPoint(transform.TransformPoint(localPos));
    }

    protected Vector3 TransformToLocalSpace(Vector3 effectPos)
    {
        return effectParent == null ? effectPos : transform.InverseTransformPoint(effectParent.TransformPoint(effectPos));
    }
}
