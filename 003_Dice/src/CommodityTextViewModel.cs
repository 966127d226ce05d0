/*
 * Turns a CommodityText into display values: text, formatted quantity and image. With a commodity
 * key, the image comes at once from StaticImages. Without one, TextureManager loads it from the
 * url, so PrizeImage keeps its previous value until that callback runs.
 */
using UnityEngine;
using RentaFen;
using TorneVik.Common;
using Dice.Client;

public class CommodityTextViewModel : ViewModel
{
	private CommodityText _commodityText;
	private string _prizeText;
	private string _prizeQuantity;
	private Sprite _prizeImage;

	public CommodityTextViewModel()
	{
	}

	public override void SetData( object data )
	{
		_commodityText = data as CommodityText;
		_prizeText = _commodityText.text;
		_prizeQuantity = _commodityText.quantity.ToString();
		if( _commodityText.commodityKey != null )
		{
			_prizeImage = CommonServiceFactory.GetService<StaticImages>().CommodityImageSprite( _commodityText.commodityKey, false );
		}
		else
		{
			CommonServiceFactory.GetService<TextureManager>().GetSpriteAsync( _commodityText.url, (UnityEngine.Sprite texture) => { _prizeImage = texture; } );
		}
	}

	public string PrizeText
	{
		get { return _prizeText; }
	}

	public string PrizeQuantity
	{
		// The quantity is kept as a string in SetData and parsed back here, so 1500 is formatted
		// by ThousandsFormattedString.
		get { return int.Parse( _prizeQuantity ).ThousandsFormattedString(); }
	}

	public Sprite PrizeImage
	{
		get { return _prizeImage; }
	}
}

public class CommodityText
{
	public string text;
	public int quantity;
	public string commodityKey;
	public string url;

	public CommodityText( string text, int quantity, string commodityKey, string url = null )
	{
		this.text = text;
		this.quantity = quantity;
		this.commodityKey = commodityKey;
		this.url = url;
	}
}
