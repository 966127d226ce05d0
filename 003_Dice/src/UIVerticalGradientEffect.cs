/*
 * Vertical gradient like UIGradientEffect, except that a non-null ColorTopOverride or
 * ColorBottomOverride replaces the inspector colour until it is set back to null.
 */
using UnityEngine;

/// <summary>
/// Top to bottom gradient whose colours a theme may override.
/// </summary>
public class UIVerticalGradientEffect : UIGradientFourCornersEffect
{
    public Color ColorTop = Color.white;
    public Color ColorBottom = Color.white;

    public Color? ColorTopOverride { get; set; }
    public Color? ColorBottomOverride { get; set; }

    protected override Color TopLeft { get { return ColorTopOverride ?? ColorTop; } }
    /// <summary>
    /// The right corners copy the left ones, so an override applies to the whole edge.
    /// </summary>
    protected override Color TopRight { get { return TopLeft; } }
    protected override Color BottomLeft { get { return ColorBottomOverride ?? ColorBottom; } }
    protected override Color BottomRight { get { return BottomLeft; } }
}
