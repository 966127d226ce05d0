/*
 * Themes a button: the idle colour of the Graphic on this GameObject and the pressed colour held
 * by its PressedGraphicColorer, each from its own key. Awake and OnBuild both go through
 * ForceValues, which runs ForceInit then ForceUpdateColor. ForceUpdateColor calls ForceInit again,
 * so it also works from the context menu. ForceInit keeps originals for ResetGraphicColor,
 * skipping capture when a colour already shows its themed value. OnBuild writes the colours and
 * then removes the component.
 */
using Dice.Client;
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
[RequireComponent( typeof( PressedGraphicColorer ) )]
public class ThemeColorDatabaseButtonAccessor : TaskOnBuild
{
    [SerializeField]
    protected Color _originalIdleColorValue;
    [SerializeField]
    protected Color _idleColorValue;
    [SerializeField]
    protected Color _originalPressedColorValue;
    [SerializeField]
    protected Color _pressedColorValue;
    [Header( "Database" )]
    [SerializeField]
    protected ColorDatabase _activeDatabase;

    protected Graphic _graphic;
    protected ColorDatabaseEntry _idleColorEntry;
    protected ColorDatabaseEntry _pressedColorEntry;
    protected PressedGraphicColorer _colorer;

    [Header( "Idle" )]
    [SerializeField]
    protected string _idleColorKey = string.Empty;
    [Header( "Pressed" )]
    [SerializeField]
    protected string _pressedColorKey = string.Empty;

    public override void OnBuild()
    {
        ForceValues();
        // Removes the component, including from assets, once the colours are written.
        DestroyImmediate( this, true );
    }

    public virtual void ForceInit()
    {
        _activeDatabase = ActiveColorDatabase.Instance.ColorDatabase;
        if ( _activeDatabase == null )
        {
            Debug.LogWarning( gameObject.name + " : No active ColorDatabase found, this component will be inoperable", this );
        }

        _graphic = gameObject.GetComponent<Graphic>();
        if ( _graphic == null )
        {
            Debug.LogWarning( gameObject.name + " : There is no graphic on this ThemeColorDatabaseButtonAccessor, it will be inoperable", this );
        }
        else
        {
            // Re-read on every init, unless the graphic already shows the themed colour.
            if ( !ThemeColorDatabaseAccessor.ShowsThemedColor( _graphic.color, _idleColorValue ) )
            {
                _originalIdleColorValue = _graphic.color;
            }
        }

        _colorer = GetComponent<PressedGraphicColorer>();
        if ( _colorer == null )
        {
            Debug.LogWarning( gameObject.name + ": There is no PressedGraphicColorer on this ThemeColorDatabaseButtonAccessor, it will be inoperable", this );
        }
        else
        {
            if ( !ThemeColorDatabaseAccessor.ShowsThemedColor( _colorer.PressedColor, _pressedColorValue ) )
            {
                _originalPressedColorValue = _colorer.PressedColor;
            }
        }
    }

    [ContextMenu( "Force Update Color" )]
    public override void ForceUpdateColor()
    {
        ForceInit();

        // Nothing is applied without both a database and a graphic. Each key is then applied on
        // its own, so a missing key leaves only its colour untouched.
        if ( _activeDatabase != null && _graphic != null )
        {
            _idleColorEntry = _activeDatabase.GetEntry( _idleColorKey );
            if ( _idleColorEntry != null )
            {
                _idleColorValue = _idleColorEntry.colorValue;
                _graphic.color = new Color( _idleColorValue.r, _idleColorValue.g, _idleColorValue.b, _graphic.color.a );
            }

            _pressedColorEntry = _activeDatabase.GetEntry( _pressedColorKey );
            if ( _pressedColorEntry != null )
            {
                _pressedColorValue = _pressedColorEntry.colorValue;
                // Pressed alpha comes from the graphic after the idle colour is set; for example,
                // idle alpha 0.8 and pressed entry (0,0,1,1) give (0,0,1,0.8).
                _colorer.UpdatePressedColor( new Color( _pressedColorValue.r, _pressedColorValue.g, _pressedColorValue.b, _graphic.color.a ) );
            }

            Button button = GetComponent<Button>();
            // A ColorTint transition tints the target graphic for each state; switching it to None
            // leaves state colouring to the PressedGraphicColorer. Other transition kinds are
            // kept.
            if(button != null && button.transition == Selectable.Transition.ColorTint)
            {
                button.transition = Selectable.Transition.None;
            }
        }
    }

    /// <summary>
    /// The last themed idle colour, serialized with the component.
    /// </summary>
    public Color GetIdleColorValue()
    {
        return _idleColorValue;
    }

    [ContextMenu( "Reset Color" )]
    public override void ResetGraphicColor()
    {
        if ( _graphic != null )
        {
            _graphic.color = _originalIdleColorValue;
        }
        if ( _colorer != null )
        {
            // Restores the pressed colour through the colorer, the same path used when theming.
            _colorer.UpdatePressedColor( _originalPressedColorValue );
        }
    }

    [ExecuteInEditMode]
    void Awake()
    {
        ForceValues();
    }

    void ForceValues()
    {
        ForceInit();
        ForceUpdateColor();
    }

}
