/*
 * Connects the game's store listings to Unity IAP. Initialize registers each non-test SKU as a
 * consumable product and starts a 10-second timeout, and the IStoreListener callbacks record the
 * controller and cached localized prices, or a disabled state. Purchase shows a wait indicator and
 * starts a store purchase. ProcessPurchase then extracts the Google Play receipt and sends it to
 * the game server; on success it raises PurchaseCreditedEvent and overwrites the local inventory
 * with the server's copy. The listing being bought and its context live in fields between Purchase
 * and the store callbacks, and OnPurchaseFailed ends the indicator and shows an alert.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.Purchasing;
using Dice.Client;
using Dice.Client.Modules.Localization;
using Opencoding.CommandHandlerSystem;
using TorneVik.Client.Services;
using TorneVik.Common;

#region InAppPurchaseManager

[RegisteredSingleton]
public class InAppPurchaseManager : MonoBehaviour, IStoreListener
{
    /// <summary>
    /// Keyed by store product id, which matches the SKU's IapSku because products are added under
    /// that id; filled in OnInitialized.
    /// </summary>
    private Dictionary<string, string> _localizedPrices = new Dictionary<string, string>();
    private IStoreController _controller;
    private IExtensionProvider _extensions;
    /// <summary>
    /// Set by an initialization failure or the timeout, and cleared again if the store initializes
    /// later.
    /// </summary>
    private bool _isPurchasingDisabled = false;
    private Dictionary<string, StoreListingSkuDto> _listingsByProductId = new Dictionary<string, StoreListingSkuDto>();
    /// <summary>
    /// The wait indicator currently shown; there is at most one, because BeginOperation ends any
    /// previous one first.
    /// </summary>
    private IndeterminateOperation _purchaseOperation = null;
    /// <summary>
    /// Set by Purchase and read by ProcessPurchase and OnPurchaseFailed; when it is null in
    /// ProcessPurchase, the purchase is treated as one not started through Purchase.
    /// </summary>
    private StoreListingSkuDto _listingBeingPurchased;
    /// <summary>
    /// Static, so the console command also turns on logging in the static receipt parser; nothing
    /// here turns it off.
    /// </summary>
    static private bool _logPurchasing = false;
    private string _currentContext;

    /// <summary>
    /// Registering in Start means that a lookup through CommonServiceFactory from another
    /// component's Awake will not find this manager yet.
    /// </summary>
    private void Start()
    {
        CommonServiceFactory.Register(this);
    }

    /// <summary>
    /// SKUs with no IapSku, or whose IapSku contains test in any letter case, are skipped; a
    /// repeated IapSku overwrites the earlier listing in the map.
    /// </summary>
    public void Initialize(IEnumerable<StoreListingSkuDto> skus)
    {
        Debug.Log("InAppPurchaseManager initializing with " + skus.NullSafeCount());
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        foreach (var sku in skus)
        {
            if ((sku.IapSku != null) && (!sku.IapSku.ToLower().Contains("test")))
            {
                builder.AddProduct(sku.IapSku, ProductType.Consumable);
                _listingsByProductId[sku.IapSku] = sku;
            }
        }
        UnityPurchasing.Initialize(this, builder);

        // Sometimes Unity's purchasing API will fail or stall, so we need to timeout so that players don't 
        // think purchasing is just broken in the game. 
        StartCoroutine(TimeoutInitialization());
    }

    /// <summary>
    /// Returns the store's localized string when one is cached; otherwise it reads the first debit
    /// quantity as cents, so 499 becomes $4.99. It returns null when there is no debit or the
    /// listing is null.
    /// </summary>
    public string GetLocalizedPrice(StoreListingSkuDto listing)
    {
        string locPrice = null;
        if (listing != null && !_localizedPrices.TryGetValue(listing.IapSku, out locPrice))
        {
            Debug.LogWarning("Displaying USD for price [" + listing.Name + "] because 3rd party store " +
                "hasn't provided localized price for item [" + listing.IapSku + "]");
            if (listing.Debit != null && listing.Debit.Adjustments.NullSafeCount() > 0)
            {
                locPrice = string.Format("${0:n2}", listing.Debit.Adjustments[0].Quantity / 100.0);
            }
        }
        return locPrice;
    }

    public void Purchase( StoreListingSkuDto listing, string context )
    {
        // The alert does not end the method; the purchase still goes ahead below if a controller
        // and extensions are present.
        if (_isPurchasingDisabled)
        {
            DomainEvents.Raise(new Dice.Client.Modules.UI.AlertEvent
            {
                Title   = LocalizationManager.GetString("PurchasingDisabledAlertTitle", "Sorry!", "The title of an alert box when purchasing could not be initialized on the device"),
                Message = LocalizationManager.GetString("PurchaseDisabledAlertMessage", "Purchasing is not enabled on your device right now. Please login with an account that allows purchasing and try again.", "The body of an alert box when purchasing could not be initialized on the device"),
            });
        }

        // Without a controller nothing happens, and no wait indicator is shown.
        if ( _controller != null && _extensions != null )
        {
            BeginOperation();
            _listingBeingPurchased = listing;
            _currentContext = context;
            _controller.InitiatePurchase( listing.IapSku ); 
        }
    }

    /// <summary>
    /// True once initialization has settled either way, success or disabled, so callers can stop
    /// waiting even when purchasing is unavailable.
    /// </summary>
    public bool IsInitialized
    {
        get { return _isPurchasingDisabled || (_controller != null); }
    }

    #region IStoreListener Methods

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        Debug.Log("InAppPurchaseManager Initialized");
        _controller = controller;
        _extensions = extensions;
        // Clears a disabled state left by the timeout, so a late success re-enables purchasing.
        _isPurchasingDisabled = false;
        
        // Products without metadata get no cached price and fall back to USD in GetLocalizedPrice.
        foreach (var product in _controller.products.all)
        {
            if (product.metadata != null)
            {
                _localizedPrices[product.definition.id] = product.metadata.localizedPriceString;
            }
        }
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
        Debug.LogWarning("Purchasing initialization failed: " + error);
        _isPurchasingDisabled = true;
    }

    public void RestorePurchases()
    {
    }

    /// <summary>
    /// Returns Pending, so the store is not told here that the transaction is finished; the server
    /// call is queued and its result handled in the callback. A purchase that arrives without a
    /// preceding Purchase call is looked up by product id and handled quietly, with no attempted
    /// event and no failure alert.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
    {
        bool quiet = false;
        if (_listingBeingPurchased == null)
        {
            quiet = true;
            Debug.LogWarning("No store listing is currently set to be purchased, so finding one...");
            if (!_listingsByProductId.TryGetValue (e.purchasedProduct.definition.id, out _listingBeingPurchased))
            {
                Debug.LogError("Was unable to find product identifier [" + e.purchasedProduct.definition.id + "] for purcahse");
                return PurchaseProcessingResult.Pending;
            }
        }

        Debug.Log("Purchasing listing name [" + _listingBeingPurchased.Name + "]");

        if (!quiet)
        {
            DomainEvents.Raise(new Dice.Client.PurchaseAttemptedEvent (_listingBeingPurchased, _currentContext) 
            {
                Success = true
            });
        }

        // Captured before the server request and passed to UpdateInventory with the server's
        // inventory, so the inventory service gets the time the request was issued.
        DateTime requestTime = DateTime.UtcNow;

        if (_logPurchasing)
        {
            Debug.Log("ProcessPurchase received " + e.purchasedProduct);
            Debug.Log("ProcessPurchase receipt = [" + e.purchasedProduct.receipt + "]");
        }
        // Only the json and signature pulled from the Unity receipt are sent to the server.
        GoogleReceipt receipt = DeserializeGoogleReceipt(e.purchasedProduct.receipt);

        var purchaseData = new PurchaseRequest
        {
            StoreListingName = _listingBeingPurchased.Name,
            StoreReceiptData = receipt.Json,
            StoreReceiptSignature = receipt.Signature
        };

        // A mismatch between the listing's SKU and the store-specific id only logs and hides the
        // wait indicator; the server request is still sent.
        if (_listingBeingPurchased.IapSku != e.purchasedProduct.definition.storeSpecificId)
        {
            if (_logPurchasing)
            {
                Debug.LogWarning("You did not purchase / already purchased this sku: " + e.purchasedProduct.definition.storeSpecificId);
            }
            EndOperation();
        }
        NetworkRequest request = CommonServiceFactory.GetService<Dice.Client.Modules.Networking.DiceNetworkRequestFactory>()
            .Purchase(purchaseData, (response) => 
            {
                // The wait indicator ends on every response, whether success or error.
                EndOperation();
                if (response == null || response.Error != null)
                {
                    if (response == null)
                    {
                        Debug.LogError("Null response from Purchase");
                    }
                    else if (_logPurchasing)
                    {
                        Debug.LogWarning("Error in purchasing: " + response.Error.Message);
                    }

                    if (!quiet)
                    {
                        ShowFailedAlert();
                    }
                } 
                else 
                {
                    // The price for the credited event comes from the listing's first debit, and
                    // is 0 when the listing has none.
                    int priceInCents = 0;
                    if (_listingBeingPurchased.Debit != null && _listingBeingPurchased.Debit.Adjustments.NullSafeCount() > 0)
                    {
                        priceInCents = _listingBeingPurchased.Debit.Adjustments[0].Quantity;
                    }

                    var domainEvent = new PurchaseCreditedEvent()
                    {
                        StoreSkuId      = _listingBeingPurchased.Name,
                        ProductId       = _listingBeingPurchased.IapSku,
                        StorefrontName  = string.Empty,
                        PriceInCents    = priceInCents
                    };
                    // Server-reported adjustments are preferred; the listing's own Credit is used
                    // when the server returns none.
                    if (response.Data != null &&
                        response.Data.TransactionResponse != null &&
                        response.Data.TransactionResponse.Adjustments != null)
                    {
                        domainEvent.Adjustments = response.Data.TransactionResponse.Adjustments;
                        Debug.Log("Credited with " + domainEvent.Adjustments.Adjustments.Count);
                    }
                    else
                    {
                        Debug.LogWarning("Purchase had no inventory adjustments");
                        if (_listingBeingPurchased != null)
                        {
                            domainEvent.Adjustments = _listingBeingPurchased.Credit;
                        }
                    }
                    // InventoryManager handles this event by refreshing inventory and then vanity
                    // items.
                    DomainEvents.Raise(domainEvent);

                    // Replaces the local inventory with the server's copy, stamped with
                    // requestTime.
                    var remoteInventory = new Inventory(response.Data.TransactionResponse.Inventory);
                    var inventoryService = CommonServiceFactory.GetService<InventoryService>();
                    inventoryService.UpdateInventory(remoteInventory, requestTime);
                }
            });

        NetworkService.QueueNetworkRequest(request);

        return PurchaseProcessingResult.Pending;
    }

    /// <summary>
    /// Raises a failed attempt with the reason in lower case, so UserCancelled becomes
    /// usercancelled. It then ends the wait indicator and shows a cancel alert for a user cancel,
    /// or a generic failure alert for any other reason.
    /// </summary>
    public void OnPurchaseFailed(Product i, PurchaseFailureReason p)
    {
        Debug.LogWarning("Purchase failed: " + p);
        DomainEvents.Raise(new Dice.Client.PurchaseAttemptedEvent(_listingBeingPurchased, _currentContext) 
        {
            Error = p.ToString().ToLowerInvariant()
        });
        EndOperation();
        if (p == PurchaseFailureReason.UserCancelled)
        {
            DomainEvents.Raise(new Dice.Client.Modules.UI.AlertEvent
            {
                Title   = LocalizationManager.GetString("PurchaseCancelledAlertTitle", "Purchase Cancelled", "The title of an alert box when purchase is cancelled by user"),
                Message = LocalizationManager.GetString("PurchaseCancelledAlertMessage", "Purchase was cancelled.", "The body of an alert box when purchase is cancelled by user"),
            });
        }
        else
        {
            DomainEvents.Raise(new Dice.Client.Modules.UI.AlertEvent
            {
                Title   = LocalizationManager.GetString("PurchaseFailedAlertTitle", "Sorry!", "The title of an alert box when purchasing had errors"),
                Message = LocalizationManager.GetString("PurchaseFailedAlertMessage", "We are unable to complete your purchase right now. Please try again soon.", "The body of an alert box when purchasing had errors"),
            });
        }
    }

    /// <summary>
    /// Same text as the non-cancel alert in OnPurchaseFailed; ProcessPurchase uses it when the
    /// server call fails for a non-quiet purchase.
    /// </summary>
    private void ShowFailedAlert()
    {
        DomainEvents.Raise(new Dice.Client.Modules.UI.AlertEvent
        {
            Title   = LocalizationManager.GetString("PurchaseFailedAlertTitle", "Sorry!", "The title of an alert box when purchasing had errors"),
            Message = LocalizationManager.GetString("PurchaseFailedAlertMessage", "We are unable to complete your purchase right now. Please try again soon.", "The body of an alert box when purchasing had errors"),
        });
    }

    #endregion // IStoreListener Methods
    
    /// <summary>
    /// After 10 seconds, marks purchasing disabled if neither initialization callback has arrived,
    /// which makes IsInitialized true.
    /// </summary>
    private IEnumerator TimeoutInitialization()
    {
        yield return new WaitForSeconds(10);
        if (!IsInitialized)
        {
            Debug.LogWarning("Purchasing initialization timed out");
            _isPurchasingDisabled = true;
        }
    }

    /// <summary>
    /// Ends any current indicator first, then raises a changed event carrying a new operation in
    /// the Underway state.
    /// </summary>
    private void BeginOperation()
    {
        EndOperation();
        _purchaseOperation = new IndeterminateOperation
        {
            Text = LocalizationManager.GetString("PleaseWait", "Please Wait...", "An indeterminate progress message that is shown while doing background work"),
            CurrentStatus = IndeterminateOperation.Status.Underway
        };
        DomainEvents.Raise(new IndeterminateOperationChangedEvent
        {
            Operation = _purchaseOperation
        });
    }

    /// <summary>
    /// Does nothing when no indicator is active, so repeated calls raise only one Complete event.
    /// </summary>
    private void EndOperation()
    {
        if (_purchaseOperation != null)
        {
            _purchaseOperation.CurrentStatus = IndeterminateOperation.Status.Complete;
            DomainEvents.Raise(new IndeterminateOperationChangedEvent
            {
                Operation = _purchaseOperation
            });
            _purchaseOperation = null;
        }
    }
    
    /// <summary>
    /// Holds the Google Play purchase data string and its signature as taken from the receipt
    /// payload.
    /// </summary>
    public class GoogleReceipt
    {
        public string Json { get; set; }
        public string Signature { get; set; }
    }

    /// <summary>
    /// The receipt is JSON whose Payload field is itself a JSON string holding json and signature.
    /// Returns null when Payload or either field is missing, or when parsing throws; exceptions are
    /// logged rather than rethrown.
    /// </summary>
    public static GoogleReceipt DeserializeGoogleReceipt(string data)
    {
        GoogleReceipt result = null;
        try
        {
            if (_logPurchasing)
            {
                Debug.Log("InAppPurchaseManager: deserializing [" + data + "]");
            }
            Dictionary<string, object> resultDictionary = JsonConvert.DeserializeObject<Dictionary<string, object>>(data);
            if (resultDictionary.ContainsKey("Payload"))
            {
                if (_logPurchasing)
                {
                    Debug.Log("InAppPurchaseManager: got 'payload'");
                }
                string payload = resultDictionary["Payload"].ToString();
                if (_logPurchasing)
                {
                    Debug.Log("InAppPurchaseManager: payload = [" + payload + "]");
                }

                Dictionary<string, object> resultDictionary2 = JsonConvert.DeserializeObject<Dictionary<string, object>>(payload);
                if (resultDictionary2.ContainsKey("json") && resultDictionary2.ContainsKey("signature"))
                {
                    result = new GoogleReceipt
                    {
                        Json = resultDictionary2["json"].ToString(),
                        Signature = resultDictionary2["signature"].ToString()
                    };
                    if (_logPurchasing)
                    {
                        Debug.Log("InAppPurchaseManager: result.Json = [" + result.Json + "]");
                    }
                }
            }
        }
        catch (Exception e)
        {
            Debug.LogError("Failed to interpret purchase response from Google Play:" + e.Message);
        }
        return result;
    }

    /// <summary>
    /// Debug console command; sets the static logging flag for the rest of the session.
    /// </summary>
    [CommandHandler(Name = "logpurchasing", Description = "Log details of purchasing to the console")]
    public void LogPurchasing()
    {
        _logPurchasing = true;
    }
}

#endregion // InAppPurchaseManager
