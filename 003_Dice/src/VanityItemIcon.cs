/*
 * Shows a downloadable item's thumbnail for a string key: the loading spinner first, then the
 * fetched sprite once the asynchronous load finishes.
 */
using Dice.Client;
using Dice.Client.Modules.DownloadableContent;
using RentaFen;
using UnityEngine;
using UnityEngine.UI;
using TorneVik.Common;

public class VanityItemIcon : ViewModel
{
		private Sprite _texture;
		private string _data;

		public override void SetData(object data)
		{
				// Data that is not a string becomes null.
				base.SetData(_data = data as string);
		  _texture = CommonServiceFactory.GetService<StaticImages>().LoadingSpinnerSprite;
				ContentItem item = CommonServiceFactory.GetService<DownloadableContentManager>().GetContentManifestItem(_data);
		  if (item != null)
		  {
		    string requestedKey = _data;
		    CommonServiceFactory.GetService<TextureManager>().GetSpriteAsync(item.ThumbnailLargeUrl, (texture) =>
		    {
		      // The captured key is compared with the current _data, so a late result for an
		      // earlier key is dropped after the icon has been given new data.
		      if (texture && requestedKey == _data)
		      {
		        _texture = texture;
		        RaisePropertyChanged("Texture", Texture);
		      }
		    });
		  }
		}

		public Sprite Texture { get { return _texture; } }
}
