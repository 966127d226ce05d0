using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TorneVik.Common;
using TorneVik.Client.Services;

namespace Dice.Client
{
	public static class CookieCutter
	{
		/// <summary>
		/// Masks are cached by size string, e.g. "256x256", and shared by every cut of that size.
		/// </summary>
		private static Dictionary<string, bool[]> _masks = new Dictionary<string, bool[]>();

		/// <summary>
		/// Cuts a texture such that all pixels are transparent that are not inside a circle (optimal viewing for profile pictures).
		/// </summary>
		/// <param name="texture">Texture to cut.</param>
		/// <param name="onComplete">Callback on completion. Contains the cut texture and the pure byte data for the pixels (useful for caching)</param>
		public static IEnumerator Cut( Texture2D texture, Action<Texture2D, byte[]> onComplete )
		{
			// We HAVE to do this here because accessing the texture from the background thread breaks unity
			var pixels = texture.GetPixels();
			var width = texture.width;
			var height = texture.height;

			var isFinished = false;
			byte[] rawPixelData = null;

			// The first callback touches only plain arrays. The second one creates a Texture2D, so
			// it has to run where Unity calls are allowed.
			CommonServiceFactory.GetService<BackgroundWork>().ScheduleBackgroundWork( () =>
			{
				            // This work needs zero to minimal unity interaction (basically boolean masking over a color array + generating a byte array) therefore it can be moved to the background thread
				bool[] mask = null;
				var dimensions = string.Empty + width + "x" + height;

				if( !_masks.TryGetValue( dimensions, out mask ) )
				{
					mask = BuildMask( width, height );
					_masks[dimensions] = mask;
				}

				// Modifies pixels in place. The same array is later given to SetPixels.
				ApplyMask( pixels, mask );

				rawPixelData = new RawTexture( width, height, pixels ).ToBytes(); // Also generating the bytes here can save some lag spike later
			}, () =>
			{
				var newTexture = new Texture2D( width, height, TextureFormat.ARGB32, false, true );
				newTexture.SetPixels( pixels );
				// makeNoLongerReadable is true, so the CPU copy is released and the result cannot
				// be read back with GetPixels.
				newTexture.Apply( false, true );

				onComplete( newTexture, rawPixelData );

				isFinished = true;
			} );

			// The coroutine ends only after onComplete has run.
			yield return new WaitWhile( () => !isFinished );
		}

		/// <summary>
		/// Create a mask which we subsequently apply to the color array to make the texture circular
		/// </summary>
		private static bool[] BuildMask( int width, int height )
		{
			var mask = new bool[width * height];

			// The circle is centred at (r, r) with r equal to half the shorter side. For 200x100,
			// r = 50, centre (50, 50), and every pixel with x >= 100 is cut.
			var circleRadius = Mathf.Min( width, height ) * 0.5f;
			var radiusSquared = circleRadius * circleRadius;

			for( int y = 0; y < height; y++ )
			{
				for( int x = 0; x < width; x++ )
				{
					var xOffset = Mathf.Abs( circleRadius - x );
					var yOffset = Mathf.Abs( circleRadius - y );

					var distance = xOffset * xOffset + yOffset * yOffset;

					// Row-major index, matching the bottom-up, row-by-row order of GetPixels.
					// Pixels exactly on the radius fall outside.
					mask[y * width + x] = distance < radiusSquared;
				}
			}

			return mask;
		}

		/// <summary>
		/// Apply the mask on the provided texture pixels
		/// </summary>
		private static void ApplyMask( Color[] pixels, bool[] mask )
		{
			for( int i = 0; i < pixels.Length; i++ )
			{
				// Only alpha is cleared. RGB values stay in the array.
				if( !mask[i] )
				{
					pixels[i].a = 0f;
				}
			}
		}
	}
}
