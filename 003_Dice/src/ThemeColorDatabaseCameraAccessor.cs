/*
 * Themes a Camera's background colour from one key in the shared colour database, keeping the
 * current alpha. Awake and OnBuild run ForceValues, which calls ForceInit and then
 * ForceUpdateColor; ForceUpdateColor re-runs ForceInit itself. OnBuild then removes the component.
 * ForceInit warns when the camera does not clear to a solid colour. It captures the original
 * background only when the camera does and the background is not already themed.
 */
using UnityEngine;

[ExecuteInEditMode]
public class ThemeColorDatabaseCameraAccessor : TaskOnBuild
{
    [SerializeField]
    protected Color _originalColorValue;
    [SerializeField]
    protected Color _colorValue;
    [SerializeField]
    protected ColorDatabase _activeDatabase;

    protected ColorDatabaseEntry _colorEntry;
    protected Camera _camera;

    [SerializeField]
    protected string _colorKey = string.Empty;

    public override void OnBuild()
    {
        ForceValues();
        DestroyImmediate( this, true );
    }

    void Awake()
    {
        ForceValues();
    }

    void ForceValues()
    {
        ForceInit();
        ForceUpdateColor();
    }

    public virtual void ForceInit()
    {
        _activeDatabase = ActiveColorDatabase.Instance.ColorDatabase;

        if ( _activeDatabase == null )
        {
            Debug.LogWarning( gameObject.name + " : No active ColorDatabase found, this component will be inoperable", this );
        }

        _camera = gameObject.GetComponent<Camera>();

        if ( _camera == null )
        {
            Debug.LogWarning( gameObject.name + " : There is no camera on this ThemeColorDatabaseCameraAccessor, it will be inoperable", this );
        }
        else if (_camera.clearFlags != CameraClearFlags.SolidColor && _camera.clearFlags != CameraClearFlags.SolidColor)
        {
            Debug.LogWarning( gameObject.name + " : The camera on this ThemeColorDatabaseCameraAccessor does not clear to a color, it will be inoperable", this );
        }
        else
        {
            if ( !ThemeColorDatabaseAccessor.ShowsThemedColor( _camera.backgroundColor, _colorValue ) )
            {
                _originalColorValue = _camera.backgroundColor;
            }
        }
    }

    [ContextMenu( "Force Update Color" )]
    public override void ForceUpdateColor()
    {
        ForceInit();

        // Requires only a database and a camera; the clear mode is not checked again here.
        if ( _activeDatabase != null && _camera != null )
        {
            _colorEntry = _activeDatabase.GetEntry( _colorKey );

            if ( _colorEntry != null )
            {
                _colorValue = _colorEntry.colorValue;
                // For example, entry (0.2,0.2,0.2,1) over a background with alpha 0 gives
                // (0.2,0.2,0.2,0).
                _camera.backgroundColor = new Color( _colorValue.r, _colorValue.g, _colorValue.b, _camera.backgroundColor.a );
            }
        }
    }

    [ContextMenu( "Reset Color" )]
    public override void ResetGraphicColor()
    {
        if ( _camera != null )
        {
            _camera.backgroundColor = _originalColorValue;
        }
    }

    public void SetKey( string key )
    {
        _colorKey = key;
        // Applies at once; an unknown key leaves the background unchanged.
        ForceUpdateColor();
    }

    /// <summary>
    /// Returns the captured original, serialized with the component.
    /// </summary>
    public Color GetOriginalColor()
    {
        return _originalColorValue;
    }

}
