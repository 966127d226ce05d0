using TMPro;
using UnityEngine;
using TorneVik.Common;

/// <summary>
/// Class is used to add dynamic sprites to the sprite sheet when needed
/// (example, adding player profile images who could be new and do not exist on the default commodity spritesheet)
/// </summary>
public class CommoditySpritesheetBuilder : MonoBehaviour
{
	[SerializeField] private Texture2D _spritesheet;
	[SerializeField] private TMP_SpriteAsset _spriteAsset;
	[SerializeField] private Vector2[] _spriteCoordinates;
	[SerializeField] private Vector2 _spriteSize;

	/// <summary>
	/// Count of filled slots; also the index of the next free entry in _spriteCoordinates, and
	/// index + 1 is the suffix of the matching "DynamicCommodity_N" sprite.
	/// </summary>
	private int _spritesAdded;

	public int DynamicSpritesAdded { get { return _spritesAdded; } }

	public void Awake()
	{
		CommonServiceFactory.Register( this );
	}

	/// <summary>
	/// Adds the sprite to the spritesheet and prepares it to be used within TextMeshPro at runtime
	/// </summary>
	/// <param name="spriteImage">Referencs to the Sprite to be added to the sheet</param>
	public void AddSprite( Texture2D spriteImage, string commodityKey )
	{
		if( _spriteCoordinates != null && spriteImage != null )
		{
			// Slots are never freed. Once every coordinate has been used, each further add is
			// refused.
			if( _spritesAdded >= _spriteCoordinates.Length )
			{
				Debug.LogError( "Trying to add a Sprite to the spritesheet when no empty dynamic sprite slots remain!" );
				return;
			}

			// A key that already has a slot keeps it, so the same picture never takes two slots.
			if( CommodityStringHelper.HasDynamicCommodityKey( commodityKey ) )
			{
				// This sprite is already in the spritesheet, abort 
				return;
			}

			if( _spritesheet != null )
			{
				Vector2 centeringOffset = new Vector2();
				Texture2D spriteTexture = spriteImage;
				if( spriteTexture.width < _spriteSize.x || spriteTexture.height < _spriteSize.y )
				{
					// Smaller images are centred in the slot. For example, a 100px image in a
					// 128px slot gets an offset of FloorToInt(28 * 0.5) = 14.
					centeringOffset.x = Mathf.FloorToInt( ( _spriteSize.x - spriteTexture.width ) * 0.5f );
					centeringOffset.y = Mathf.FloorToInt( ( _spriteSize.y - spriteTexture.height ) * 0.5f );
				}
				else if( spriteTexture.width > _spriteSize.x || spriteTexture.height > _spriteSize.y )
				{
					Debug.LogWarning( "Sprite is larger than the specified dynamic sprite size limit, either increase the maximum limit or downscale the sprite before adding it to the spritesheet." );
				}

				// Must be read before _spritesAdded is incremented, so the coordinates, the sprite
				// name and the registered key all use the same slot.
				Vector2 coordinates = _spriteCoordinates[_spritesAdded];

				foreach( var sprite in _spriteAsset.spriteInfoList )
				{
					if( sprite.name == "DynamicCommodity_" + ( _spritesAdded + 1 ) )
					{
						sprite.x = coordinates.x + centeringOffset.x;
						sprite.y = coordinates.y + centeringOffset.y;
						sprite.width = spriteTexture.width;
						sprite.height = spriteTexture.height;
						sprite.xAdvance = spriteTexture.width + 10;
						sprite.yOffset = spriteTexture.height * 0.8f;
					}
				}

				// Set transparent pixels by default
				for( int x = 0; x < _spriteSize.x; x++ )
				{
					for( int y = 0; y < _spriteSize.y; y++ )
					{
						// The whole slot is written. Pixels outside the image's rectangle are set
						// to clear.
						if( x > centeringOffset.x && x < spriteTexture.width + centeringOffset.x
						    && y > centeringOffset.y && y < spriteTexture.height + centeringOffset.y )
						{
							_spritesheet.SetPixel( Mathf.FloorToInt( coordinates.x + x ), Mathf.FloorToInt( coordinates.y + y ), spriteImage.GetPixel( Mathf.FloorToInt( x - centeringOffset.x ), Mathf.FloorToInt( y - centeringOffset.y ) ) );
						}
						else
						{
							_spritesheet.SetPixel( Mathf.FloorToInt( coordinates.x + x ), Mathf.FloorToInt( coordinates.y + y ), Color.clear );
						}
					}
				}

				// Registers the key under the same slot index, so TryGetDynamicKey later yields
				// "DynamicCommodity_" + (index + 1).
				CommodityStringHelper.SetDynamicCommodityContent( _spritesAdded, commodityKey );

				// SetPixel only changes the CPU copy. Apply uploads it, and the texture must be
				// readable for SetPixel to work.
				_spritesheet.Apply();
				_spritesAdded++;
			}
		}
	}
}
