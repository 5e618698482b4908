/*
 * Keeps one billing controller alive across scenes, asks the store for the configured products at
 * startup, and turns finished purchases and restores into game rewards. Awake claims the static
 * Instance, destroying any later copy, and sends the product request. OnEnable and OnDisable
 * attach and detach the three billing event handlers. A verified purchase is matched by product
 * identifier against NonConsumeableItems and fires that entry's inspector-wired UnityEvent;
 * identifiers with no match go to the store manager as currency purchases. Restores only run the
 * non-consumable callbacks, and other scripts start purchases through BuyInAppProduct with an
 * index into the configured product array.
 */
using System;
using System.Collections.Generic;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using VoxelBusters.NativePlugins;

public class GDK_InAppController : MonoBehaviour
{
    /// <summary>
    /// Copy of the configured products taken in Awake; BuyInAppProduct indexes into it, so callers'
    /// indices follow the product order in NPSettings.
    /// </summary>
    private VoxelBusters.NativePlugins.BillingProduct[] m_products;
    /// <summary>
    /// Cleared in Awake and set by the first product-request reply that carries a non-null list.
    /// </summary>
    private bool m_productRequestFinished;

    public static GDK_InAppController Instance { get; private set; }

    /// <summary>
    /// Each entry pairs a non-consumable product identifier with the UnityEvent fired when that
    /// product is bought or restored.
    /// </summary>
    [VerticalGroup ("InAppController", PaddingTop = 5)]
    [BoxGroup ("InAppController/Non-Consumeable Items (Can be purchased only once)")]
	[SerializeField] List<NonConsumeableItem> NonConsumeableItems = new List<NonConsumeableItem>();

	[BoxGroup ("InAppController/Get Identifiers", false)]
	[Button("Get Identifiers from NPSettings", ButtonSizes.Medium), GUIColor (0.133f, 0.655f, 0.941f, 1)] 
	void GetIdentifiers ()
	{
		var AllProducts = NPSettings.Billing.Products;
		// Clearing first means existing entries, including their wired callbacks, are replaced
		// rather than merged.
		if (NonConsumeableItems.Count > 0) {
			NonConsumeableItems.Clear ();
			NonConsumeableItems.TrimExcess ();
		}
		for (int i = 0; i < AllProducts.Length; i++) {
			// Only non-consumable products are copied; e.g. three products with one consumable
			// give two entries, each with only its identifier set.
			if (!AllProducts [i].IsConsumable) {
				NonConsumeableItems.Add (new NonConsumeableItem (AllProducts [i].ProductIdentifier));
			}
		}
	}



    // Use this for initialization
    private void Awake()
    {
        // A second controller, such as one arriving with a reloaded scene, is removed at once, and
        // the return stops it from overwriting Instance or sending another product request.
        if (Instance != null)
        {
            DestroyImmediate(gameObject);
            return;
        }

        Instance = this;

        // Survives scene loads, so the billing handlers stay subscribed while other scenes run.
        DontDestroyOnLoad(gameObject);

        m_products = NPSettings.Billing.Products;
        m_productRequestFinished = false;

        // The reply comes back through OnDidFinishRequestForBillingProducts, which OnEnable
        // subscribes.
        RequestBillingProducts(m_products);
    }
    private void OnEnable()
    {
        // Each subscription is removed again in OnDisable, so the handlers only fire while this
        // object is enabled.
        Billing.DidFinishRequestForBillingProductsEvent += OnDidFinishRequestForBillingProducts;
        Billing.DidFinishProductPurchaseEvent += OnDidFinishProductPurchase;
        Billing.DidFinishRestoringPurchasesEvent += OnDidFinishRestoringPurchases;

    }
    private void OnDisable()
    {
        Billing.DidFinishRequestForBillingProductsEvent -= OnDidFinishRequestForBillingProducts;
        Billing.DidFinishProductPurchaseEvent -= OnDidFinishProductPurchase;
        Billing.DidFinishRestoringPurchasesEvent -= OnDidFinishRestoringPurchases;
    }

    private void OnDidFinishRequestForBillingProducts(BillingProduct[] _products, string _error)
    {
        // The error string is not examined; a null product array leaves the flag false.
        if(_products != null && !m_productRequestFinished)
        {
            m_productRequestFinished = true;
        }
    }

	/// <summary>
	/// Serializable so the inspector can show and store the identifier together with its callback.
	/// </summary>
	[System.Serializable]
	public class NonConsumeableItem
	{
		public string ItemIdentifier;
		public UnityEvent NonConsumeableItemPurchaseCallback;
		public NonConsumeableItem (string identifier)//Constructor
		{
			ItemIdentifier = identifier;
		}
	}

	/// <summary>
	/// Fallback for any purchased identifier that is not listed as non-consumable; the store
	/// manager receives the raw product identifier.
	/// </summary>
	public void ConsumeableItemPurchasedCallback(string itemid)
	{
		GDK_StoreManager.Instance.CurrencyItemPurchased (itemid);
	}

	public void AdsRemoved ()
	{
		AdsManager.PermenantRemoveAds ();
	}

	/// <summary>
	/// PlayerID indexes SaveData's unlock list directly, so it must be a valid index there.
	/// </summary>
	public void PlayerUnlocked (int PlayerID)
    {
		SaveData.Instance.isPlayerUnlocked [PlayerID] = true;
        GDK_SaveLoad.SaveProgress();
		// When no GDK_PlayerSelection exists in the loaded scenes, the unlock is only saved.
		if (FindObjectOfType<GDK_PlayerSelection> ()) {
			FindObjectOfType<GDK_PlayerSelection> ().PlayerPurchased ();
		}
	}

	public void PurchaseAlertMessage(string Message)
	{
		NPBinding.UI.ShowAlertDialogWithSingleButton("Item Purchased", Message, "Ok", null);
	}

    private void OnDidFinishProductPurchase(BillingTransaction _transaction)
    {
        // Transactions whose verification is not SUCCESS are dropped without any message.
        if (_transaction.VerificationState == eBillingTransactionVerificationState.SUCCESS)
        {
			if (_transaction.TransactionState == eBillingTransactionState.PURCHASED)
			{
				// Records whether any non-consumable entry matched, which decides whether the
				// currency fallback runs afterwards.
				bool NonConsumeableCartedCallBlockExecuted = false;
				if (NonConsumeableItems.Count > 0)
				{
				// The loop does not break, so duplicate identifiers in the list each fire their
				// callback and sound.
				for(int i = 0; i < NonConsumeableItems.Count; i++)
				if(_transaction.ProductIdentifier.Equals(NonConsumeableItems[i].ItemIdentifier))
				{
					NonConsumeableCartedCallBlockExecuted = true;
					if (NonConsumeableItems [i].NonConsumeableItemPurchaseCallback != null) {
						NonConsumeableItems [i].NonConsumeableItemPurchaseCallback.Invoke ();
					} else {
						Debug.LogError ("No callback have been defined for item " + NonConsumeableItems [i].ItemIdentifier);
					}
					if (GameManager.Instance.IsSFXControllerAvailable ()) {
						GDK_SFXController.Instance.PlaySingleSFX (SoundType.CurrencyItemPurchase);
					}
				}
				}
				// E.g. a product missing from NonConsumeableItems leaves the flag false and is
				// forwarded as a currency purchase.
				if (!NonConsumeableCartedCallBlockExecuted)
				{
					ConsumeableItemPurchasedCallback(_transaction.ProductIdentifier);
				}
            }else if(_transaction.TransactionState == eBillingTransactionState.FAILED)
            {
				// Only FAILED gets an alert; other transaction states pass without action.
				NPBinding.UI.ShowAlertDialogWithSingleButton("Purchase Failed", "Unable to purchase item at this time, please try again later.", "Ok", null);
            }
        }
    }


    private void OnDidFinishRestoringPurchases(BillingTransaction[] _transactions, string _error)
    {
        // A non-null error skips everything, including the alert.
        if(_error == null)
        {
            // A successful but empty restore means nothing was bought, which is reported to the
            // user.
            if (_transactions.Length > 0)
            {
                for(int i = 0; i < _transactions.Length; i++)
                {
					// Restores never reach the consumable fallback; identifiers that match no
					// entry are ignored.
					if (_transactions [i].VerificationState == eBillingTransactionVerificationState.SUCCESS) {
						if (NonConsumeableItems.Count > 0) {
							for (int j = 0; j < NonConsumeableItems.Count; j++) {
								if (_transactions [i].ProductIdentifier.Equals(NonConsumeableItems[j].ItemIdentifier)) {
									if (NonConsumeableItems [j].NonConsumeableItemPurchaseCallback != null) {
										NonConsumeableItems [j].NonConsumeableItemPurchaseCallback.Invoke ();
									} else {
										Debug.LogError ("No callback have been defined for item " + NonConsumeableItems [j].ItemIdentifier);
									}
									if (GameManager.Instance.IsSFXControllerAvailable ()) {
										GDK_SFXController.Instance.PlaySingleSFX (SoundType.CurrencyItemPurchase);
									}
								}
							}
						}
					}
                }
            }else
            {
				NPBinding.UI.ShowAlertDialogWithSingleButton("Restored Failed", "You have not purchased any items.", "Ok", null);
            }
         
         

        }
    }

    /// <summary>
    /// id must lie within m_products, whose order is that of NPSettings.Billing.Products.
    /// </summary>
    private BillingProduct GetCurrentProduct(int id)
    {
        return m_products[id];
    }
    private void BuyProduct(BillingProduct _product)
    {
        NPBinding.Billing.BuyProduct(_product);
    }
    private void RequestBillingProducts(BillingProduct[] _products)
    {
        NPBinding.Billing.RequestForBillingProducts(_products);
    }
    private bool IsProductPurchased(BillingProduct _product)
    {
        return NPBinding.Billing.IsProductPurchased(_product);
    }

    /// <summary>
    /// Entry point for scripts such as the player selection screen, which pass a product index.
    /// </summary>
    public void BuyInAppProduct(int item_id)
    {
        BuyProduct(GetCurrentProduct(item_id));
    }

    public void RestorePurchases()
    {
        NPBinding.Billing.RestorePurchases();
    }

	/// <summary>
	/// Unlocks every slot already in the save list, saves, and refreshes the selection screen only
	/// when it is the active scene.
	/// </summary>
	public void UnlockAllCars ()
	{
		for (int i = 0; i < SaveData.Instance.isPlayerUnlocked.Count; i++) {
			SaveData.Instance.isPlayerUnlocked [i] = true;
		}
		GDK_SaveLoad.SaveProgress ();
		if (SceneManager.GetActiveScene ().name == Scenes.PlayerSelection.ToString ()) {
			FindObjectOfType<GDK_PlayerSelection> ().UnlockAllCars ();
		}
	}

	public void UnlockBundle ()
	{
		// Ads are removed first, then every player is unlocked; saving happens inside
		// UnlockAllCars.
		AdsRemoved ();
		UnlockAllCars ();
	}

}
