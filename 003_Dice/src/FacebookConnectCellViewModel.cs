/*
 * Backs a cell that offers Facebook login: it exposes the connection state and whether the UI
 * language code is "en", and re-raises IsFacebookConnected when LoginFacebook's connect call
 * reports completion.
 */
using RentaFen;
using TorneVik.Client.Services;
using TorneVik.Common;
using Dice.Client.Modules.Localization;
public class FacebookConnectCellViewModel : ViewModel 
{
	public FacebookConnectCellViewModel()
	{
		
	}

	protected override void OnEnable ()
	{
		base.OnEnable ();
		RaisePropertyChanged("IsFacebookConnected",IsFacebookConnected);
	}

	public bool IsFacebookConnected{ get { return CommonServiceFactory.GetService<FacebookManager>().IsConnected; } }

	public bool LanguageIsEnglish{ get { return LocalizationManager.CurrentLanguageCode == "en"; } }

	public void LoginFacebook()
	{
		CommonServiceFactory.GetService<FacebookManager>().ConnectCurrentAccount(true, null, null, () => {
				RaisePropertyChanged("IsFacebookConnected",IsFacebookConnected);
			});
	}
}
