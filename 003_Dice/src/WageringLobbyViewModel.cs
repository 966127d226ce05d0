/*
 * Exposes PVPWageringManager's wagering tiers to the view. OnLoaded registers the command handlers
 * and publishes this instance on the Views service, and OnWageringLobbyOpen activates the view,
 * fetches the tiers and raises Tiers.
 */
using System.Collections.Generic;
using Opencoding.CommandHandlerSystem;
using TorneVik.Common;

public class WageringLobbyViewModel : RentaFen.ViewModel
{
	private List<PVPWageringTier> _tiers;
	private PVPWageringManager _pvpWageringManager;
	
	public IEnumerable<PVPWageringTier> Tiers
	{
		get
		{
			// Enumerate only after OnWageringLobbyOpen has run, because until then _tiers is null.
			foreach(var tier in _tiers)
				yield return tier;
		}
	}
	
	protected void OnLoaded()
	{
		CommandHandlers.RegisterCommandHandlers(this);
		CommonServiceFactory.GetService<Views>().WageringLobbyViewModel = this;
	}
	
	public void OnWageringLobbyOpen()
	{
		gameObject.SetActive(true);
		Transition();
		
		_pvpWageringManager = CommonServiceFactory.GetService<PVPWageringManager>();
		_tiers = _pvpWageringManager.Tiers;
		
		RaisePropertyChanged("Tiers", Tiers);
	}
	
	public void Close()
	{
		TransitionOut();
	}
	
}
