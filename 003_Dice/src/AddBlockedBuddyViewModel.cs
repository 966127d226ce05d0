/*
 * Keeps the buddy name typed on the add-blocked-buddy screen and passes it to BlockedManager when
 * BlockBuddy is called. OnLoaded registers the instance in the Views registry, which
 * BlockListViewModel.Add relies on to push this screen.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using TorneVik.Client.Services;
using TorneVik.Common;
using RentaFen;
using Dice.Client;

public class AddBlockedBuddyViewModel: ViewModel {
	private string _buddyName;

	public AddBlockedBuddyViewModel()
    {
    }

    void OnLoaded()
    {
		CommonServiceFactory.Register(this);
      	CommonServiceFactory.GetService<Views>().AddBlockedBuddyView = this;

    }
    public string BuddyName{
        get { return _buddyName; }
        set {
			// Unlike the dialogs' BuddyName, this setter raises no change notification.
			_buddyName = value;
		}
    }

	public void NavigateBack()
    {
        CommonServiceFactory.GetService<RootViewStack>().Pop();
    }


    public void BlockBuddy()
    {
		CommonServiceFactory.GetService<BlockedManager>().BlockBuddy(_buddyName);
		
    }
}
