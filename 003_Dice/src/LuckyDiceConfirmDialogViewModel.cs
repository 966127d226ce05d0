using System;
using TorneVik.Common;

/// <summary>
/// Asks the player to start a lucky dice challenge, showing what a retry costs (nothing for a
/// first try). The manager supplies the callbacks for each button.
/// </summary>
public class LuckyDiceConfirmDialogViewModel : RentaFen.ViewModel
{
	public Action OnOkCallback { get; set; }
	public Action OnCancelCallback { get; set; }
	public Action OnCloseCallback { get; set; }

	public int NumDice { get; private set; }
	public string CommodityKey { get; private set; }

	private void Awake()
	{
		CommonServiceFactory.Register(this);
	}

	public void Init(int numDice, string commodityKey)
	{
		NumDice = numDice;
		CommodityKey = commodityKey;
		RaiseAllPropertiesChanged();
	}

	public void Ok()
	{
		Close(OnOkCallback);
	}

	public void Cancel()
	{
		Close(OnCancelCallback);
	}

	public void CloseDialog()
	{
		Close(OnCloseCallback);
	}

	private void Close(Action callback)
	{
		CommonServiceFactory.GetService<RootViewStack>().Pop();
		if (callback != null)
		{
			callback();
		}
	}
}
