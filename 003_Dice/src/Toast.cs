/*
 * Base data for a toast: display text, a prize count and sprite, and a type that subclasses pass
 * to the protected constructor and that cannot be changed afterwards.
 */
using UnityEngine;
using Dice.Client;
using TorneVik.Client.Services;
using TorneVik.Common;
using Dice.Client.Modules.Localization;

public abstract class Toast
{
	protected Toast(ToastType toastType)
	{
		ToastType = toastType;
	}

	public string Title { get; set; }
	public string Name { get; set; }
	public string Description { get; set; }
	public int PrizeCount { get; set; }
	public Sprite PrizeTexture { get; set; }
	public ToastType ToastType { get; private set; }
}
