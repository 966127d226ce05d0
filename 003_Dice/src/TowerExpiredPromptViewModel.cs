/*
 * Prompt shown when a DMS tower expires, offering to save progress, possibly for a cost, or to
 * lose it. OnLoaded subscribes to TowerExpiredEvent and hides the object. When the event arrives
 * while the prompt is hidden and the new-user experience is not visible, the handler stores the
 * tower and its starting tier and master challenge indexes, then transitions in. Both buttons show
 * an indeterminate operation, call TowersManager.RequestResetDMSGame with a save flag, and on the
 * reply complete the operation and transition out. Saving first checks local inventory and deducts
 * the cost locally after a successful reply.
 */
using UnityEngine; 

using System; 
using RentaFen;
using Dice.Client;
using Dice.Client.Modules.UI; 
using TorneVik.Dice.Common; 
using Dice.Client.Modules; 
using Dice.Client.Modules.Game; 
using Dice.Client.Modules.Localization; 
using TorneVik.Client.Services; 
using TorneVik.Common; 
 

public class TowerExpiredPromptViewModel : ViewModel 
{ 
    private TowerInfoModel _tower;
    private bool _isBusy;
    private int _currentGameInitialMasterTierIndex;
    private int _currentGameInitialMasterIndex; 
    public void OnLoaded() 
    { 
        DomainEvents.RegisterDomainEventHandler<TowerExpiredEvent>(evt => 
            { 
                // The event is ignored while the prompt is already showing or the new-user flow is
                // visible, so a second expiry does not replace the tower mid-prompt. The ignored
                // event is not kept for later.
                if(this.gameObject.activeSelf || CommonServiceFactory.GetService<NewUserExperienceManager>().IsVisible) 
                { 
                    return; 
                } 
                _tower = evt.Tower; 
                // The indexes are copied as ints when the event arrives, so these properties keep
                // the values from that moment.
                _currentGameInitialMasterTierIndex = _tower.Status.TierIndex; 
                _currentGameInitialMasterIndex = _tower.Status.MasterChallengeIndex; 
                RaisePropertyChanged(); 
                Transition(); 
            }); 
        // Starts hidden. The check above treats an inactive object as free to take a new tower.
        this.gameObject.SetActive(false); 
    } 
 
    protected override void OnEnable() 
    { 
        base.OnEnable(); 
        if(_tower != null) 
        { 
            // Passes the tower to any component in the hierarchy that has a SetTower method.
            // Components without one are skipped with no error.
            BroadcastMessage("SetTower", _tower, SendMessageOptions.DontRequireReceiver); 
        } 
    } 

    public bool IsInteractive
    {
        get { return false; }
    }

    public bool IsBusy
    {
        get
        {
            return _isBusy;
        }

        set
        {
            _isBusy = value;
            RaisePropertyChanged("IsBusy", IsBusy);
        }
    }
    public string SaveProgressText
    {
        get
        {
            // A cost of 0 gives "Save Progress Free". A cost of 20 gives "Save Progress 20"
            // followed by the cost key's sprite.
            if(_tower.Status.ExpirationCost == 0)
                return string.Format("{0} {1}", LocalizationManager.GetString("DMSTowerSaveProgressButtonLabel", "Save Progress", "Shown on button to offer the ability to save progress for a cost"), LocalizationManager.GetString("Free", "Free", "Shown after text on buttons when an action can be taken without cost"));
            else
            {
                string expirationCostKey = CommodityStringHelper.GetSprite(_tower.Status.ExpirationCostKey);
                return string.Format("{0} {1}{2}", LocalizationManager.GetString("DMSTowerSaveProgressButtonLabel", "Save Progress", "Shown on button to offer the ability to save progress for a cost"), _tower.Status.ExpirationCost, expirationCostKey);
            }
        }
    }


    //called by button press. losing progress
    public void LoseProgress()
    {
        IsBusy = true;
        var op = new IndeterminateOperation
            {
                CurrentStatus = IndeterminateOperation.Status.Underway,
                Text = LocalizationManager.GetString("LosingProgressMessage", "Refreshing DMS Tower...", "Shown as indeterminate progress message while losing progress on DMS tower")
            };

        DomainEvents.Raise(new IndeterminateOperationChangedEvent { Operation = op });
        var towerMan = CommonServiceFactory.GetService<TowersManager>();
        // Passing false resets without saving. On success, OnTowerPositionChanged is broadcast to
        // the hierarchy. On failure, an alert is raised. In both cases the operation is completed
        // and the prompt transitions out.
        towerMan.RequestResetDMSGame(_tower, false, delegate(bool success)
            {
                IsBusy = false;
                if(!success)
                    DomainEvents.Raise(new AlertEvent() { Title = LocalizationManager.GetString("DMSLoseProgressError", "Unable to Reset Progress", "This message is called when an error is recieved while trying to reset a DMS game after a loss"), Message = LocalizationManager.GetString("DMSLoseProgressErrorMessage", "We ran into an error while resetting the tower. Please try again in a moment.", "This message is called when an error is recieved while trying to reset a DMS game after a loss")});
                else
                    BroadcastMessage("OnTowerPositionChanged", SendMessageOptions.DontRequireReceiver);
                
                op.CurrentStatus = IndeterminateOperation.Status.Complete;
                DomainEvents.Raise(new IndeterminateOperationChangedEvent { Operation = op });

                TransitionOut(false);
            });
    }


    //called by button press. saving current game progress
    public void SaveProgress()
    {
        IsBusy = true;

        int cost = _tower.Status.ExpirationCost;
        string costKey = _tower.Status.ExpirationCostKey;
        // Inventory is checked only for a positive cost with a key. For example, a cost of 30 with
        // 12 in inventory gives a difference of 18. The insufficient-inventory view opens with 18
        // and the "BonusRollStore" store, and no request is sent.
        if(cost > 0 && costKey != null)
        {
            int inventoryAmount = CommonServiceFactory.GetService<InventoryService>().Inventory.GetQuantity(costKey);
            int amount = cost;
            if(inventoryAmount < amount)
            {
                IsBusy = false;
                var diff = amount - inventoryAmount;
                InsufficientInventoryViewModel.Show(diff, this._tower.Status.ExpirationCostKey, LocalizationManager.GetString("InsufficientDMSSaveProgressInventoryAction", "save this game's progress", "Shown as the action text when the user doesn't have enough inventory to save progress on a DMS game"), "BonusRollStore");
                return;
            }
        }

        var op = new IndeterminateOperation
            {
                CurrentStatus = IndeterminateOperation.Status.Underway, 
                Text = LocalizationManager.GetString("SavingProgressMessage", "Saving Progress...", "Shown as indeterminate progress message while saving progress on DMS tower")
            };

        DomainEvents.Raise(new IndeterminateOperationChangedEvent { Operation = op });
        var towerMan = CommonServiceFactory.GetService<TowersManager>();

        towerMan.RequestResetDMSGame(_tower, true, delegate(bool success)
                {
                    IsBusy = false;
                    if(!success)
                    {                        
                        DomainEvents.Raise(new AlertEvent() { Title = LocalizationManager.GetString("DMSSaveProgressErrorTitle", "Unable to Save Progress", "This message is shown when there is a server error while the user is attempting to save his progress on an expired DMS challenge"), Message = LocalizationManager.GetString("DMSSaveProgressErrorMessage", "There was a problem on our servers while saving your progress. Please try again soon.", "This message is shown when there is a server error while the user is attempting to save his progress on an expired DMS challenge")});
                        
                        // A failed save still completes the operation and closes the prompt, so
                        // the user does not get a retry from here.
                        op.CurrentStatus = IndeterminateOperation.Status.Complete;
                        DomainEvents.Raise(new IndeterminateOperationChangedEvent { Operation = op});

                        TransitionOut(false);
                    }
                    else
                    {
                        // The cost and key captured before the request are deducted locally, and
                        // only after the server reports success.
                        if(cost > 0 && costKey != null)
                        {
                            CommonServiceFactory.GetService<InventoryService>().AdjustInventoryLocally(costKey, -cost);
                        }   
                        
                        op.CurrentStatus = IndeterminateOperation.Status.Complete;
                        DomainEvents.Raise(new IndeterminateOperationChangedEvent { Operation = op}); 

                        TransitionOut(false);
                    }
                });
    }

    public int CurrentGameInitialMasterTierIndex
    {
        get
        {
            return _currentGameInitialMasterTierIndex;
        }
    }
    
    public int CurrentGameInitialMasterIndex
    {
        get
        {
            return _currentGameInitialMasterIndex;
        }
    }

}
