using Dice.Client;
using Dice.Client.Modules.UI;
using RentaFen;
using TorneVik.Client.Services;
using TorneVik.Common;
using UnityEngine;

public class GoogleAchievementsCellViewModel : ViewModel
{
	protected override void Start()
	{
		base.Start();

		DomainEvents.RegisterDomainEventHandler<UserLoggedInEvent>(evt => RaisePropertyChanged("OfferGooglePlayAchievements", OfferGooglePlayAchievements));
		RaisePropertyChanged("OfferGooglePlayAchievements", OfferGooglePlayAchievements);
		DomainEvents.RegisterDomainEventHandler<SocialAuthChangedEvent>(evt => RaisePropertyChanged("OfferGooglePlayAchievements", OfferGooglePlayAchievements));
	}

	public bool OfferGooglePlayAchievements
	{
		get
		{ 
			return CommonServiceFactory.GetService<GoogleAuthManager>().IsLoggedIn;
		}
	}

	public void ShowAchievements()
	{
		if (Application.isEditor)
		{
			DomainEvents.Raise(new AlertEvent { Title = "Sorry!", Message = "Can't show native achievements from the editor" });
			return;
		}

		var authManager = CommonServiceFactory.GetService<GoogleAuthManager>();
		if (!authManager.IsLoggedIn)
		{
			Debug.LogWarning("Attempt to show achievements but not logged in");
			return;
		}
#if !UNITY_EDITOR && UNITY_ANDROID
		GoogleAchievementsService.ShowAchievements();
#endif
	}
}
