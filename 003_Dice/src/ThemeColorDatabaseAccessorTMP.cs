/*
 * Variant for TextMeshProUGUI that themes either the vertex colour or, with useFaceColor set, the
 * face colour. It overrides both initialisation and update without calling the base versions, so
 * the base _graphic stays unset and all colour work goes through _text.
 */
using UnityEngine;
using TMPro;

[ExecuteInEditMode]
[RequireComponent( typeof( TextMeshProUGUI ) )]
public class ThemeColorDatabaseAccessorTMP : ThemeColorDatabaseAccessor
{
    TextMeshProUGUI _text;

    public bool useFaceColor;
    
    [ContextMenu( "Reset Graphic Color" )]
    public override void ResetGraphicColor()
    {
        if (_text != null)
        {
            // The original was captured from the channel useFaceColor selected at the last
            // ForceInit; toggling the flag in between restores into the other channel.
            if ( useFaceColor )
            {
                _text.faceColor = _originalColorValue;
            }
            else
            {
                _text.color = _originalColorValue;
            }
        }
    }

    [ContextMenu( "Force Update Graphic Color" )]
    public override void ForceUpdateColor()
    {
        ForceInit();

        if ( _activeDatabase != null )
        {
            _colorEntry = _activeDatabase.GetEntry( _colorKey );

            if ( _text != null && _colorEntry != null )
            {
                _colorValue = _colorEntry.colorValue;

                if ( useFaceColor )
                {
                    _text.faceColor = new Color( _colorValue.r, _colorValue.g, _colorValue.b, _text.faceColor.a / 255f );
                }
                else
                {
                    // Alpha is kept from the text's current colour.
                    _text.color = new Color( _colorValue.r, _colorValue.g, _colorValue.b, _text.color.a );
                }
            }
        }
    }

    public override void ForceInit()
    {
        // Does not call the base version, so the database lookup is repeated here.
        _activeDatabase = ActiveColorDatabase.Instance.ColorDatabase;

        if ( _activeDatabase == null )
        {
            Debug.LogWarning( gameObject.name + ":No active ColorDatabase found, this component will be inoperable", this );
        }

        _text = gameObject.GetComponent<TextMeshProUGUI>();

        if ( _text == null )
        {
            Debug.LogWarning( gameObject.name + ":There is no TMP text UGUi on this ColorDatabaseAccessor, it will be inoperable", this );
        }
        else if ( useFaceColor )
        {
            _originalColorValue = _text.faceColor;
        }
        else
        {
            // The vertex colour uses the same already-themed check as the base class, so
            // reapplying the theme does not overwrite the original.
            if ( !ShowsThemedColor( _text.color, _colorValue ) )
            {
                _originalColorValue = _text.color;
            }
        }
    }

}
