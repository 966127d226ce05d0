/*
 * Offers Google Play login as the inverse of GoogleAuthManager.IsLoggedIn and republishes that
 * value at start and whenever a user-login or social-auth change event is raised; LoginGooglePlay
 * forwards directly to the auth manager.
 */
using Dice.Client;

using RentaFen;
using TorneVik.Client.Services;
using TorneVik.Common;

public class GoogleLoginCellViewModel : ViewModel
{
	protected override void Start()
	{
		base.Start();

		RaisePropertyChanged("OfferGooglePlayLogin", OfferGooglePlayLogin);
		DomainEvents.RegisterDomainEventHandler<UserLoggedInEvent>(evt => RaisePropertyChanged("OfferGooglePlayLogin", OfferGooglePlayLogin));
		DomainEvents.RegisterDomainEventHandler<SocialAuthChangedEvent>(evt => RaisePropertyChanged("OfferGooglePlayLogin", OfferGooglePlayLogin));
	}

	public static void LoginGooglePlay()
	{
		GoogleAuthManager.LoginGooglePlay();
	}

	public bool OfferGooglePlayLogin
	{
		get
		{
			return !CommonServiceFactory.GetService<GoogleAuthManager>().IsLoggedIn;
		}
	}
}
