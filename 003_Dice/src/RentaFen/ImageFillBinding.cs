using System;
using Dice.Client;
using UnityEngine;
using UnityEngine.UI;

namespace RentaFen
{
	/// <summary>
	/// Changes an image fill amount based on a value from 0-1.
	/// </summary>
	[RequireComponent(typeof(Image))]
	public class ImageFillBinding : PropertyBinding
	{
		private Image image;

		protected override void Start()
		{
			image = GetComponent<Image>();
			base.Start();
		}

		protected override void ReceiveValue(object val)
		{
			// Null counts as 0. Values are expected in 0–1; for example, 0.25 fills a quarter.
			float percentage = val == null ? 0 : Convert.ToSingle(val);

			image.fillAmount = percentage;
		}
	}
}
