using UnityEngine.UI;

// meshes that have this monobehaviour are skipped during rendering.
public class SkipRendering : BaseMeshEffect 
{
    public override void ModifyMesh(VertexHelper vh) 
    {
        if (!enabled)
            return;

        // Clearing every vertex leaves no mesh, so the graphic draws nothing while its component
        // stays enabled.
        vh.Clear();
    }
}
