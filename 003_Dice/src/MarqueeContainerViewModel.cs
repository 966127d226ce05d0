using System.Collections.Generic;
using Dice.Client;
using RentaFen;
using UnityEngine;
using TorneVik.Common;
using System.Linq;

/// <summary>
/// Shows the marquees of one category, padding the list with clones for the priority logic.
/// </summary>
public class MarqueeContainerViewModel : ViewModel
{
    /// <summary>
    /// Which marquee category do we want to show
    /// </summary>
    [Tooltip("Which marquee category do we want to show?")]
    public EventCategory marqueeCategory;

	private EventManager _eventManager;

    private readonly List<MarqueeModel> _marquees = new List<MarqueeModel>();

    protected override void Start()
    {
        base.Start();

        _eventManager = CommonServiceFactory.GetService<EventManager>();
        _eventManager.OnPropertyChanged += OnEventManagerPropertyChanged;
    }

    private void OnEventManagerPropertyChanged(string propertyName)
    {
        if (propertyName == "Marquees")
        {
            // Clearing the cache makes the next Marquees read rebuild it.
            _marquees.Clear();
            RaisePropertyChanged("HasMarquees", HasMarquees);
            RaisePropertyChanged("Marquees", Marquees);
        }
    }

    protected override void OnDestroy()
    {
        if (_eventManager != null)
            _eventManager.OnPropertyChanged -= OnEventManagerPropertyChanged;
        base.OnDestroy();
    }

    /// <summary>
    /// return false if we have no marquee to display otherwise true
    /// </summary>
    public bool HasMarquees
    {
		get
		{
            // Fetched lazily, because bindings can read this before Start runs.
            if (_eventManager == null)
                _eventManager = CommonServiceFactory.GetService<EventManager>();

            return _eventManager != null && _eventManager.HasMarquees && _eventManager.MarqueesOfCategory(marqueeCategory).Any();
        }
    }

    /// <summary>
    /// we want to duplicate the marquee so we can use the high/low priority logic
    /// </summary>
    public IEnumerable<MarqueeModel> Marquees
    {
        get
        {
            if (HasMarquees)
            {
                //only add if _marquees is empty (empty it everytime when/if we get a new Marquees list
                if (_marquees.NullSafeEmpty())
                {
					var dmsMarquee = new List<MarqueeModel>(_eventManager.MarqueesOfCategory(marqueeCategory));
					
					// The Count check keeps the padding loop from never ending.
					if (dmsMarquee.Count > 0)
					{
	                	//add original once and process the rest 
						_marquees.AddRange(dmsMarquee);
	                	// Clones are added in whole passes until there are at least 6 entries. For
	                	// example, 2 marquees gives 2, 4, then 6, and 4 marquees gives 8. Six or
	                	// more get no clones.
	                	while (_marquees.Count < 6)
	                	{
		                	foreach (var marquee in dmsMarquee)
		                	{
		                		_marquees.Add(marquee.Clone());
		                	}
	                	}
					}
                }
            }
            else
            {
               _marquees.Clear();
            }
            return _marquees;
        }
    }

}
