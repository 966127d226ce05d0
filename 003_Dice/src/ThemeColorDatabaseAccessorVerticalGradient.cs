/*
 * Themes the top and bottom colours of a UIVerticalGradientEffect through its nullable override
 * properties, each from its own key. Awake caches the effect and records its ColorTop and
 * ColorBottom as originals. OnEnable then applies the themed overrides, relying on Unity running
 * Awake before OnEnable. Disabling clears both overrides so the effect falls back to its own
 * colours. OnBuild applies everything and then removes the component.
 */
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
[RequireComponent( typeof( UIVerticalGradientEffect ) )]
public class ThemeColorDatabaseAccessorVerticalGradient : TaskOnBuild
{
    [SerializeField]
    protected Color _originalTopColorValue;
    [SerializeField]
    protected Color _topColorValue;
    [SerializeField]
    protected Color _originalBottomColorValue;
    [SerializeField]
    protected Color _bottomColorValue;
    [Header( "Database" )]
    [SerializeField]
    protected ColorDatabase _activeDatabase;

    protected UIVerticalGradientEffect _verticalGradient;
    protected ColorDatabaseEntry _topColorEntry;
    protected ColorDatabaseEntry _bottomColorEntry;
    private bool _isBuilding;

    [Header( "Top" )]
    [SerializeField]
    protected string _topColorKey = string.Empty;
    [Header( "Bottom" )]
    [SerializeField]
    protected string _bottomColorKey = string.Empty;

    public override void OnBuild()
    {
        Awake();
        OnEnable();
        // Set after applying and before destroying: DestroyImmediate disables the component, and
        // OnDisable must not clear the overrides just written.
        _isBuilding = true;
        DestroyImmediate( this, true );
    }

    void OnEnable()
    {
        // Unlike the other accessors, this update does not call ForceInit, so it uses whatever
        // Awake cached.
        ForceUpdateColor();
    }

    void OnDisable()
    {
        if ( _isBuilding ) return;
        _verticalGradient.ColorTopOverride = null;
        _verticalGradient.ColorBottomOverride = null;
    }

    [ExecuteInEditMode]
    void Awake()
    {
        ForceInit();
    }

    [ContextMenu( "Reset Graphic Color" )]
    public override void ResetGraphicColor()
    {
        if ( _verticalGradient != null )
        {
            // Reset sets the overrides to the recorded originals rather than to null, so they stay
            // overridden.
            _verticalGradient.ColorTopOverride = _originalTopColorValue;
            _verticalGradient.ColorBottomOverride = _originalBottomColorValue;
        }
    }

    [ContextMenu( "Force Update Graphic Color" )]
    public override void ForceUpdateColor()
    {
        if ( _activeDatabase != null )
        {
            _topColorEntry = _activeDatabase.GetEntry( _topColorKey );
            _bottomColorEntry = _activeDatabase.GetEntry( _bottomColorKey );

            if ( _verticalGradient != null )
            {
                if ( _topColorEntry != null )
                {
                    _topColorValue = _topColorEntry.colorValue;
                    // Takes RGB from the entry and alpha from ColorTop; for example, entry
                    // (0,1,0,1) with a ColorTop alpha of 0.5 gives (0,1,0,0.5).
                    _verticalGradient.ColorTopOverride = new Color( _topColorValue.r, _topColorValue.g, _topColorValue.b, _verticalGradient.ColorTop.a );
                }
                if ( _bottomColorEntry != null )
                {
                    _bottomColorValue = _bottomColorEntry.colorValue;
                    _verticalGradient.ColorBottomOverride = new Color( _bottomColorValue.r, _bottomColorValue.g, _bottomColorValue.b, _verticalGradient.ColorBottom.a );
                }
            }
        }
    }

    public virtual void ForceInit()
    {
        _activeDatabase = ActiveColorDatabase.Instance.ColorDatabase;

        if ( _activeDatabase == null )
        {
            Debug.LogWarning( gameObject.name + ":No active ColorDatabase found, this component will be inoperable", this );
        }

        _verticalGradient = gameObject.GetComponent<UIVerticalGradientEffect>();

        if ( _verticalGradient == null )
        {
            Debug.LogWarning( gameObject.name + ":There is no graphic on this ColorDatabaseAccessor, it will be inoperable", this );
        }
        else
        {
            // The originals are read on every init, with no already-themed check.
            _originalTopColorValue = _verticalGradient.ColorTop;
            _originalBottomColorValue = _verticalGradient.ColorBottom;
        }
    }

}
