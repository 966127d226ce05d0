/*
 * Themes a UIGradientFourCornersEffect as a left-to-right gradient: colour 1 goes to both left
 * corners and colour 2 to both right corners. Awake and OnBuild initialise and apply, and OnBuild
 * then removes the component. Originals are sampled from the two bottom corners, and reset writes
 * each one to its whole side.
 */
using UnityEngine;

[ExecuteInEditMode]
[RequireComponent( typeof( UIGradientFourCornersEffect ) )]
public class ThemeColorDatabaseGradientAccessor : TaskOnBuild
{
    [SerializeField]
    protected Color _originalColor1Value;
    [SerializeField]
    protected Color _originalColor2Value;
    [SerializeField]
    protected Color _color1Value;
    [SerializeField]
    protected Color _color2Value;
    [SerializeField]
    protected ColorDatabase _activeDatabase;

    protected UIGradientFourCornersEffect _gradient;
    protected ColorDatabaseEntry _color1Entry;
    protected ColorDatabaseEntry _color2Entry;

    [SerializeField]
    protected string _color1Key = string.Empty;
    [SerializeField]
    protected string _color2Key = string.Empty;

    public override void OnBuild()
    {
        Awake();
        // DestroyImmediate with true allows removal even when this component lives on an asset.
        DestroyImmediate( this, true );
    }

    [ExecuteInEditMode]
    void Awake()
    {
        ForceInit();
        ForceUpdateColor();
    }

    [ContextMenu( "Reset Graphic Color" )]
    public override void ResetGraphicColor()
    {
        if ( _gradient != null )
        {
            // Each side receives the colour sampled from its bottom corner, for both of its
            // corners.
            _gradient.ColorBottomLeft = _originalColor1Value;
            _gradient.ColorTopLeft = _originalColor1Value;
            _gradient.ColorBottomRight = _originalColor2Value;
            _gradient.ColorTopRight = _originalColor2Value;
        }
    }

    [ContextMenu( "Force Update Graphic Color" )]
    public override void ForceUpdateColor()
    {
        // ForceInit re-reads the originals first, unless the gradient already shows the themed
        // colours.
        ForceInit();

        if ( _activeDatabase != null )
        {
            _color1Entry = _activeDatabase.GetEntry( _color1Key );
            _color2Entry = _activeDatabase.GetEntry( _color2Key );

            // Both entries must exist; if either key is missing, no corner changes.
            if ( _gradient != null && _color1Entry != null && _color1Entry != null && _color2Entry != null && _color2Entry != null)
            {
                // Entry colours are used whole, alpha included, unlike the other accessors, which
                // keep the target's alpha.
                _color1Value = _color1Entry.colorValue;
                _color2Value = _color2Entry.colorValue;

                _gradient.ColorBottomLeft = _color1Value;
                _gradient.ColorTopLeft = _color1Value;
                _gradient.ColorBottomRight = _color2Value;
                _gradient.ColorTopRight = _color2Value;
            }
        }
    }

    public virtual void ForceInit()
    {
        // Replaces the serialized database with the singleton's on every init.
        _activeDatabase = ActiveColorDatabase.Instance.ColorDatabase;

        if ( _activeDatabase == null )
        {
            Debug.LogWarning( gameObject.name + ":No active ColorDatabase found, this component will be inoperable", this );
        }

        _gradient = gameObject.GetComponent<UIGradientFourCornersEffect>();

        if ( _gradient == null )
        {
            Debug.LogWarning( gameObject.name + ":There is no UIGradientFourCornersEffect on this ColorDatabaseGradientAccessor, it will be inoperable", this );
        }
        else
        {
            // Compares full colours, alpha included, against the last themed values. For example,
            // bottom-left already equal to colour 1 and bottom-right equal to colour 2 skips
            // capture, so the originals survive reapplying.
            if ( _gradient.ColorBottomLeft != _color1Value || _gradient.ColorBottomRight != _color2Value )
            {
                _originalColor1Value = _gradient.ColorBottomLeft;
                _originalColor2Value = _gradient.ColorBottomRight;
            }
        }
    }

}
