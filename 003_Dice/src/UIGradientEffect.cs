/*
 * Vertical two-colour gradient on top of the four-corner effect: both top corners return ColorTop
 * and both bottom corners ColorBottom, so the inherited corner fields are not used.
 */
using UnityEngine;

/// <summary>
/// Top to bottom gradient.
/// </summary>
public class UIGradientEffect : UIGradientFourCornersEffect
{
    public Color ColorTop = Color.white;
    public Color ColorBottom = Color.white;

    protected override Color TopLeft { get { return ColorTop; } }
    protected override Color TopRight { get { return ColorTop; } }
    protected override Color BottomLeft { get { return ColorBottom; } }
    protected override Color BottomRight { get { return ColorBottom; } }
}
