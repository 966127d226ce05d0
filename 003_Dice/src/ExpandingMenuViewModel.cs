/*
 * ToggleList flips the onlyFirstActive flag on the bound collection and returns the flag's new
 * value, so true means it was just set.
 */
using UnityEngine;

using Dice.Client.Modules.Localization;

using TorneVik.Common;

using TorneVik.Client.Services;

public class ExpandingMenuViewModel : RentaFen.ViewModel
{
    /// <summary>
    /// This public field must be assigned, for example in the Unity inspector, before ToggleList
    /// runs, because that method dereferences it directly.
    /// </summary>
    public RentaFen.CollectionBinding _collection;

	public ExpandingMenuViewModel()
	{
	}

    public bool ToggleList()
    {
        if (_collection.onlyFirstActive)
        {
            _collection.onlyFirstActive = false;
            return false;
        } else
        {
            _collection.onlyFirstActive = true;
            return true;
        }
    }
}
