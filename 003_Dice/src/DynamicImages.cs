/*
 * Holds one shared temporary profile texture and a sprite built from it. Setting a new texture
 * destroys the previous one and rebuilds the sprite.
 */
using UnityEngine;

public class DynamicImages
{
	private static Texture2D _playerTempProfileTexture;
	private static Sprite _playerTempProfileSprite;

	public static Texture2D PlayerTempProfileTexture
	{
		get { return _playerTempProfileTexture; }
		set
		{
			if( _playerTempProfileTexture != null )
			{
				GameObject.Destroy( _playerTempProfileTexture );
			}
			_playerTempProfileTexture = value;
			_playerTempProfileSprite = Dice.Client.TextureManager.BuildSprite( _playerTempProfileTexture, Vector4.zero );
		}
	}

	public static Sprite PlayerTempProfileSprite
	{
		get { return _playerTempProfileSprite; }
	}
}
