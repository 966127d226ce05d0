/*
 * Binds a Color[] to the UIGradientEffect on the same object. The first entry becomes the top
 * color and the second the bottom. A null or non-Color[] value resets both to white. A non-null
 * array needs at least two entries.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(UIGradientEffect))]
public class GradientEffectBinding : RentaFen.PropertyBinding
{
    private UIGradientEffect _effect;

    protected override void Start()
    {
        _effect = GetComponent<UIGradientEffect>();
        base.Start();
    }

    protected override void ReceiveValue(object val)
    {
        Color[] color = val as Color[];

        if (color == null)
        {
            _effect.ColorTop = Color.white;
            _effect.ColorBottom = Color.white;
        }
        else
        {
            _effect.ColorTop = color[0];
            _effect.ColorBottom = color[1];
        }

        // Marks the graphic's vertices dirty so its mesh is rebuilt with the new gradient colors.
        GetComponent<Graphic>().SetVerticesDirty();
    }
}
