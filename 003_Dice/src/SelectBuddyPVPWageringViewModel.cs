/*
 * Runs the opponent picker for PvP wagering. It builds cell models from the shared manager's
 * suggested users and exposes them for binding. OnSelectOpponentOpen activates the view, leaves
 * gifting mode, loads base data and asks the manager to fetch suggested users;
 * OnLoadUsersCompleted then fills the list. UpdateList filters by a case-insensitive name
 * substring and sorts the result. UpdateSearchList rebuilds the unfiltered list when the manager
 * reports a HasEnteredSearchTerm change and no term is present. OnDone applies the typed term and
 * closes the view.
 */
using UnityEngine;
using System.Collections;
using TorneVik.Dice.Common;
using TorneVik.Common;
using TorneVik.Client.Services;
using System.Collections.Generic;
using System.Linq;
using Dice.Client.Modules.UI;
using Dice.Client.Modules.Localization;

public class SelectBuddyPVPWageringViewModel : SelectBuddyViewModel
{
    private List<SelectBuddyCellPVPWageringModel> _cells;

	public SelectBuddyPVPWageringViewModel() : base()
	{
	}

    /// <summary>
    /// Returns the live list, which UpdateList and UpdateSearchList replace.
    /// </summary>
    public IEnumerable<SelectBuddyCellPVPWageringModel> SelectBuddyCellChallengeData
    {
        get { return _cells; }
    }

    public string SearchTerm
    {
        get { return _searchTerm; }
        set
        {
            _searchTerm = value;
            // Reading HasEnteredSearchTerm in the base class also writes the result back to the
            // shared manager.
            RaisePropertyChanged("HasEnteredSearchTerm", HasEnteredSearchTerm);
            RaisePropertyChanged("SearchTerm", _searchTerm);
            // The list is re-raised unchanged; filtering by the term happens only in OnDone.
            RaisePropertyChanged("SelectBuddyCellChallengeData", _cells);
        }
    }

    protected override void Awake()
    {
        base.Awake();
        _cells = new List<SelectBuddyCellPVPWageringModel>();

        // Added alongside the three handlers that base.Awake subscribes.
        _selectBuddiesChallengeManager.OnPropertyChanged += (propertyName) =>
        {
            if(propertyName == "HasEnteredSearchTerm")
            {
                UpdateSearchList();
            }
        };
    }

    public void OnLoadUsersCompleted()
    {
        UpdateList();
    }

	public override void OnLoaded()
	{
        // Registers itself so that cells can close it through Views.
        CommonServiceFactory.GetService<Views>().SelectBuddyPVPWageringView = this;
	}

    public void SelectRandomBuddy()
    {
        _selectBuddiesChallengeManager.IsFeelLucky = true;
    }

    protected override void UpdateList(string filter = null)
    {
        _cells.Clear();

        if(_selectBuddiesChallengeManager.SuggestedUsers != null)
        {
            bool isFilterEmpty = string.IsNullOrEmpty(filter);
            foreach (var o in _selectBuddiesChallengeManager.SuggestedUsers)
            {
                // Both sides are lowercased, so the filter "an" matches both "Dana" and "ANNA".
                if (isFilterEmpty || o.Name.ToLower().Contains(filter.ToLower()))
                    _cells.Add(new SelectBuddyCellPVPWageringModel(o));
            }
        }

        // Matches on Name but sorts by DisplayName in descending order.
        _cells = _cells.OrderByDescending(o => o.buddy.DisplayName).ToList();
        RaisePropertyChanged("SelectBuddyCellChallengeData", _cells);
   }

    private void UpdateSearchList()
    {
        // Rebuilds only when neither the manager's flag nor the local term indicates a search.
        if(!_selectBuddiesChallengeManager.HasEnteredSearchTerm && string.IsNullOrEmpty(_searchTerm))
        {
            _cells.Clear();
            if(_selectBuddiesChallengeManager.SuggestedUsers != null)
            {
                foreach (var o in _selectBuddiesChallengeManager.SuggestedUsers)
                    _cells.Add(new SelectBuddyCellPVPWageringModel(o));
            }

            // The unfiltered list is sorted by DisplayName in ascending order.
            _cells = _cells.OrderBy(o => o.buddy.DisplayName).ToList();
            RaisePropertyChanged("SelectBuddyCellChallengeData", _cells);
        }
    }

    private void SearchBuddies(string searchTerm)
    {
        if(searchTerm != null)
        {
            // The alert depends only on whether any suggested users exist, not on whether the term
            // matched any of them.
            if (_selectBuddiesChallengeManager.SuggestedUsers == null || _selectBuddiesChallengeManager.SuggestedUsers.Count == 0)
            {
                // The message is the term in quotes followed by the localized "could not be found"
                // text.
                string details = "\"" + SearchTerm + "\"";            
                DomainEvents.Raise(new AlertEvent()
                {
                    Title = LocalizationManager.GetString("NoRematchBuddiesFoundError","No Buddies Found","Shown when the user searches for a user that does not exist"),
                    Message = details + LocalizationManager.GetString("AccessBonusRollErrorMessage","could not be found","This message is preceded by the players search term and is when no buddies are found.")
                });
                // Clearing the term through the property raises the term, flag and list
                // notifications.
                SearchTerm = string.Empty;
            }
            else
            {         
                UpdateList(_searchTerm);
            }
        }
    }

    public void OnDone()
    {
        // The search is applied before the view transitions out.
        SearchBuddies(_searchTerm);
        TransitionOut();
    }

    public override void NavigateBack()
    {
		TransitionOut();
	}

    public void OnSelectOpponentOpen()
    {
        gameObject.SetActive(true);
        _selectBuddiesChallengeManager.IsGiftingGame = false;
        LoadData();
        // The list is filled later, when the fetch calls OnLoadUsersCompleted.
        _selectBuddiesChallengeManager.UpdateSuggestedPvPWageringUsers(OnLoadUsersCompleted);
        Transition(null, false);
        RaiseAllPropertiesChanged();
    }
}
