/*
 * Shows the block list as one flat sequence, with a one-letter header string before each run of
 * names that share an upper-cased first letter. Start fetches BlockedManager and turns its
 * BlockList change into a BlockedUsers change so the bound list refreshes. Add pushes the
 * registered add-buddy view onto the root stack.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using TorneVik.Client.Services;
using TorneVik.Common;
using RentaFen;
using Dice.Client;

public class BlockListViewModel : ViewModel
{
    private BlockedManager _blockedManager;
    public BlockListViewModel()
    {
    }

    void OnLoaded()
    {
        CommonServiceFactory.Register(this);
        CommonServiceFactory.GetService<Views>().BlockListView = this;
    }

    protected override void Start()
    {
        _blockedManager = CommonServiceFactory.GetService<BlockedManager>();
        base.Start();
        _blockedManager.OnPropertyChanged += delegate (string propertyName)
        {
            if (propertyName == "BlockList")
            {
                RaisePropertyChanged("BlockedUsers", BlockedUsers);
            }
        };
    }

    public IEnumerable<object> BlockedUsers {
		get {
                // Starting at '\0' makes the first user always get a header. Example: Anna, adam,
                // Bob yield "A", Anna, adam, "B", Bob. A letter that comes back later in the list
                // gets a second header.
                char prevHeader = '\0';
                foreach (var user in _blockedManager.BlockList) {
                    char upperStartingChar = user.Name.ToUpper()[0];
                    if (upperStartingChar != prevHeader) {
                        prevHeader = upperStartingChar;
                        yield return prevHeader.AsString();
                    }
                    yield return user;
                }
            }
        }

	public void NavigateBack()
    {
        CommonServiceFactory.GetService<RootViewStack>().Pop();
    }


	public void Add()
    {
        CommonServiceFactory.GetService<RootViewStack>().Push(CommonServiceFactory.GetService<Views>().AddBlockedBuddyView);
    }

}
