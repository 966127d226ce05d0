/*
 * Recolours the UI Graphic on its GameObject from a keyed entry in the shared colour database, in
 * edit mode as well as in play. Awake initialises and applies. ForceUpdateColor re-runs ForceInit
 * itself, so any caller works with fresh references. ForceInit records the graphic's own colour
 * for ResetGraphicColor. OnBuild writes the themed colour into the graphic and then removes the
 * component.
 */
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
public class ThemeColorDatabaseAccessor : TaskOnBuild
{
    [SerializeField]
    protected Color _originalColorValue;
    [SerializeField]
    protected Color _colorValue;
    [SerializeField]
    protected ColorDatabase _activeDatabase;

    protected Graphic _graphic;
    protected ColorDatabaseEntry _colorEntry;

    [SerializeField]
    protected string _colorKey = string.Empty;

    public override void OnBuild()
    {
        // DestroyImmediate with true may also remove the component from an asset such as a prefab,
        // leaving only the applied colour.
        Awake();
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
        if ( _graphic != null )
        {
            _graphic.color = _originalColorValue;
        }
    }

    [ContextMenu( "Force Update Graphic Color" )]
    public override void ForceUpdateColor()
    {
        ForceInit();

        if ( _activeDatabase != null )
        {
            _colorEntry = _activeDatabase.GetEntry( _colorKey );

            if ( _graphic != null && _colorEntry != null )
            {
                _colorValue = _colorEntry.colorValue;
                // Only RGB comes from the theme; for example, theme (1,0,0,1) on a graphic at
                // alpha 0.4 gives (1,0,0,0.4).
                _graphic.color = new Color( _colorValue.r, _colorValue.g, _colorValue.b, _graphic.color.a );
            }
        }
    }

    public virtual void ForceInit()
    {
        // The serialized field is always replaced by the singleton's database here.
        _activeDatabase = ActiveColorDatabase.Instance.ColorDatabase;

        if ( _activeDatabase == null )
        {
            Debug.LogWarning( gameObject.name + ":No active ColorDatabase found, this component will be inoperable", this );
        }

        _graphic = gameObject.GetComponent<Graphic>();

        if ( _graphic == null )
        {
            Debug.LogWarning( gameObject.name + ":There is no graphic on this ColorDatabaseAccessor, it will be inoperable", this );
        }
        else
        {
            // Captured on every ForceInit, unless the graphic already shows the themed colour.
            if ( !ShowsThemedColor( _graphic.color, _colorValue ) )
            {
                _originalColorValue = _graphic.color;
            }
        }
    }
    
    public void SetKey(string key)
    {
        _colorKey = key;
        // An unknown key leaves the graphic and _colorValue as they were.
        ForceUpdateColor();
    }

    /// <summary>
    /// Whether a colour already shows the themed one, alpha aside. A themed colour still at its
    /// default (clear) has not been read yet, so it counts as not shown.
    /// </summary>
    public static bool ShowsThemedColor( Color current, Color themed )
    {
        // For example, themed (1,0,0,1) and current (1,0,0,0.3) compare as (1,0,0,0.3), so the
        // result is true; any RGB difference gives false.
        return themed != Color.clear && current == new Color( themed.r, themed.g, themed.b, current.a );
    }

    public Color GetOriginalColor()
    {
        return _originalColorValue;
    }

    public Color GetColorValue()
    {
        return _colorValue;
    }

}
