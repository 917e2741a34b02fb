using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;
using GooglePlayGames;
using GooglePlayGames.BasicApi;

// Deriving the Purchaser class from IStoreListener enables it to receive messages from Unity Purchasing.
public class Purchaser : MonoBehaviour, IStoreListener
{
    private IStoreController m_StoreController;          // The Unity Purchasing system.
    private IExtensionProvider m_StoreExtensionProvider; // The store-specific Purchasing subsystems.

    // Product identifiers for all products capable of being purchased: "convenience" general identifiers for use with Purchasing, and their store-specific identifier counterparts 
    // for use with and outside of Unity Purchasing. Define store-specific identifiers also on each platform's publisher dashboard (iTunes Connect, Google Play Developer Console, etc.)

    [Space]
    public Button cash5mButton;
    public Button cash50mButton;
    public Button cash500mButton;
    public Button cash1bButton;
    public Button hyperloopButton;

    /// <summary>
    /// These ids must match the ids configured in each store. OnInitialized and ProcessPurchase
    /// compare against them exactly, case included.
    /// </summary>
    public static string cash5m = "cash5m";
    public static string cash50m = "cash50m";
    public static string cash500m = "cash500m";
    public static string cash1b = "cash1b";
    public static string hyperloopTrain = "hyperlooptrain";

    private MainMenu_Manager menuManager;

    /// <summary>
    /// This component needs a MainMenu_Manager on the same GameObject, because ProcessPurchase
    /// calls menuManager after every delivery.
    /// </summary>
    void Start()
    {
        menuManager = GetComponent<MainMenu_Manager>();
        // If we haven't set up the Unity Purchasing reference
        if (m_StoreController == null)
        {
            // Begin to configure our connection to Purchasing
            InitializePurchasing();
        }
    }

    /// <summary>
    /// Returns early once both store references are set, so a second call does not register the
    /// products again.
    /// </summary>
    public void InitializePurchasing()
    {
        // If we have already connected to Purchasing ...
        if (IsInitialized())
        {
            // ... we are done here.
            return;
        }

        // Create a builder, first passing in a suite of Unity provided stores.
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

        // Add a product to sell / restore by way of its identifier, associating the general identifier
        // with its store-specific identifiers.
        builder.AddProduct(cash5m, ProductType.Consumable);

		// Continue adding the consumable products.
        builder.AddProduct(cash50m, ProductType.Consumable);
        builder.AddProduct(cash500m, ProductType.Consumable);
        builder.AddProduct(cash1b, ProductType.Consumable);

        // Non-consumable, so the store keeps the ownership record and can deliver it again on
        // restore. ProcessPurchase makes a repeated delivery change nothing.
        builder.AddProduct(hyperloopTrain, ProductType.NonConsumable);

        // Kick off the remainder of the set-up with an asynchrounous call, passing the configuration 
        // and this class' instance. Expect a response either in OnInitialized or OnInitializeFailed.
        UnityPurchasing.Initialize(this, builder);
    }


    private bool IsInitialized()
    {
        // Only say we are initialized if both the Purchasing references are set.
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }


    public void BuyCash5m() 
	{
		// Blocks the purchase if adding 5,000,000 would pass int.MaxValue (2,147,483,647). A
		// balance of 2,142,483,647 or more cannot buy this pack.
		if (Stats.GetMoney() < int.MaxValue-5000000) {
			BuyProductID (cash5m);
		}
	}

	public void BuyCash50m() 
	{ 
		if (Stats.GetMoney () < int.MaxValue-50000000) {
			BuyProductID (cash50m);
		}
	}

	public void BuyCash500m() 
	{ 
		if (Stats.GetMoney () < int.MaxValue-500000000) {
			BuyProductID (cash500m);
		}
	}

	public void BuyCash1b() 
	{ 
		// int.MaxValue - 1,000,000,000 = 1,147,483,647. A balance at or above that cannot buy this
		// pack.
		if (Stats.GetMoney () < int.MaxValue-1000000000) {
			BuyProductID (cash1b);
		}
	}

	public void BuyHyperloopTrain() 
	{
		// No balance check here, because the train adds no money.
		BuyProductID(hyperloopTrain); 
	}



    void BuyProductID(string productId)
    {
        // If Purchasing has been initialized ...
        if (IsInitialized())
        {
            // ... look up the Product reference with the general product identifier and the Purchasing 
            // system's products collection.
            Product product = m_StoreController.products.WithID(productId);

            // If the look up found a product for this device's store and that product is ready to be sold ... 
            if (product != null && product.availableToPurchase)
            {
                Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                // ... buy the product. Expect a response either through ProcessPurchase or OnPurchaseFailed 
                // asynchronously.
                m_StoreController.InitiatePurchase(product);
            }
            // Otherwise ...
            else
            {
                // ... report the product look-up failure situation  
                Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
            }
        }
        // Otherwise ...
        else
        {
            // ... report the fact Purchasing has not succeeded initializing yet. Consider waiting longer or 
            // retrying initiailization.
            Debug.Log("BuyProductID FAIL. Not initialized.");
        }
    }


    // Restore purchases previously made by this customer. Some platforms automatically restore purchases, like Google. 
    // Apple currently requires explicit purchase restoration for IAP, conditionally displaying a password prompt.
    public void RestorePurchases()
    {
        // If Purchasing has not yet been set up ...
        if (!IsInitialized())
        {
            // ... report the situation and stop restoring. Consider either waiting longer, or retrying initialization.
            Debug.Log("RestorePurchases FAIL. Not initialized.");
            return;
        }

        // If we are running on an Apple device ... 
        if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.OSXPlayer)
        {
            // ... begin restoring purchases
            Debug.Log("RestorePurchases started ...");

            // Fetch the Apple store-specific subsystem.
            var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
            // Begin the asynchronous process of restoring purchases. Expect a confirmation response in 
            // the Action<bool> below, and ProcessPurchase if there are previously purchased products to restore.
            apple.RestoreTransactions((result) => {
                // The first phase of restoration. If no more responses are received on ProcessPurchase then 
                // no purchases are available to be restored.
                Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
            });
        }
        // Otherwise ...
        else
        {
            // We are not running on an Apple device. No work is necessary to restore purchases.
            Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
        }
    }

    //  
    // --- IStoreListener
    //

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        // Purchasing has succeeded initializing. Collect our Purchasing references.
        Debug.Log("OnInitialized: PASS");

        // Overall Purchasing system, configured with products for this application.
        m_StoreController = controller;
        // Store specific subsystem, for accessing device-specific store features.
        m_StoreExtensionProvider = extensions;

		// Puts each product's localized price on its button, e.g. "USD" + "$0.99" gives
		// "USD$0.99". All five button fields must be assigned, or the matching branch throws.
		foreach(Product p in controller.products.all)
		{
			string id = p.definition.id;
			ProductMetadata metaData = p.metadata;

			if(id.Equals(cash5m))
			{
				cash5mButton.GetComponentInChildren<Text>().text = metaData.isoCurrencyCode + metaData.localizedPriceString;
			}
			else if(id.Equals(cash50m))
			{
				cash50mButton.GetComponentInChildren<Text>().text = metaData.isoCurrencyCode + metaData.localizedPriceString;
			}
			else if(id.Equals(cash500m))
			{
				cash500mButton.GetComponentInChildren<Text>().text = metaData.isoCurrencyCode + metaData.localizedPriceString;
			}
			else if(id.Equals(cash1b))
			{
				cash1bButton.GetComponentInChildren<Text>().text = metaData.isoCurrencyCode + metaData.localizedPriceString;
			}
			else if(id.Equals(hyperloopTrain))
			{
				hyperloopButton.GetComponentInChildren<Text>().text = metaData.isoCurrencyCode + metaData.localizedPriceString;
			}
			
		} 
    }


    public void OnInitializeFailed(InitializationFailureReason error)
    {
        // Purchasing set-up has not succeeded. Check error for reason. Consider sharing this reason with the user.
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    }


    /// <summary>
    /// Always returns Complete, so the store treats every delivery as finished and does not
    /// redeliver it at the next launch. Money and the train unlock are saved to PlayerPrefs before
    /// this returns.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
		// Ordinal match: exact and case-sensitive against the ids registered in
		// InitializePurchasing.
		if (String.Equals(args.purchasedProduct.definition.id, cash5m, StringComparison.Ordinal))
		{
			Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
			// The balance is saved before the leaderboard call, so it is kept even if the score
			// report fails. SetMoney stores int.MaxValue if the sum comes out negative.
			Stats.SetMoney(Stats.GetMoney() + 5000000);
			StoreMoneyOnLeaderboard(5000000);
		}

		else if (String.Equals(args.purchasedProduct.definition.id, cash50m, StringComparison.Ordinal))
		{
			Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
			Stats.SetMoney(Stats.GetMoney() + 50000000);
			StoreMoneyOnLeaderboard(50000000);
		}

		else if (String.Equals(args.purchasedProduct.definition.id, cash500m, StringComparison.Ordinal))
		{
			Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
			Stats.SetMoney(Stats.GetMoney() + 500000000);
			StoreMoneyOnLeaderboard(500000000);
		}
			 
		else if (String.Equals(args.purchasedProduct.definition.id, cash1b, StringComparison.Ordinal))
		{
			Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
			Stats.SetMoney(Stats.GetMoney() + 1000000000);
			StoreMoneyOnLeaderboard(1000000000);
		}
			 
		else if (String.Equals(args.purchasedProduct.definition.id, hyperloopTrain, StringComparison.Ordinal))
		{
			Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
			// Once the train is unlocked, a repeated or restored delivery changes nothing.
			if(!Stats.IsHyperloopUnlocked())
			{
				Stats.UnlockHyperloopTrain();
				hyperloopButton.GetComponentInChildren<Text>().text = "Sold!";
				hyperloopButton.interactable = false;
			}
		}
        else 
		{
            Debug.Log(string.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));
        }
		// Runs for every delivery, unrecognized ones included. Listeners get the saved stats of
		// the last used train and the current balance.
		menuManager.CallEventStatsChanged (Stats.GetFromPlayerPrefs(Stats.GetLastTrainId ()), Stats.GetMoney());
        // Return a flag indicating whether this product has completely been received, or if the application needs 
        // to be reminded of this purchase at next app launch. Use PurchaseProcessingResult.Pending when still 
        // saving purchased products to the cloud, and when that save is delayed. 
        return PurchaseProcessingResult.Complete;
    }


    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        // A product purchase attempt did not succeed. Check failureReason for more detail. Consider sharing 
        // this reason with the user to guide their troubleshooting actions.
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
    }

	/// <summary>
	/// Adds amount to the player's all-time score on the cash leaderboard and reports the sum. Only
	/// the player's own entry is needed, hence PlayerCentered with one row. For example, a previous
	/// 50,000,000 plus a 5,000,000 pack reports 55,000,000.
	/// </summary>
	private void StoreMoneyOnLeaderboard(int amount) {
		long total = 0;

		PlayGamesPlatform.Instance.LoadScores(GPGSIds.leaderboard_cash_purchased,
			LeaderboardStart.PlayerCentered,
			1,
			LeaderboardCollection.Public,
			LeaderboardTimeSpan.AllTime,
			(data) =>
			{
				// Treat a missing player score as 0.
				var previousTotal = data.PlayerScore == null ? 0 : data.PlayerScore.value;

				// total is a long because the leaderboard sum can exceed int.MaxValue even though
				// the balance cannot.
				total = total + amount +previousTotal;

				Social.ReportScore (total, GPGSIds.leaderboard_cash_purchased, (bool result) =>
				{
					Debug.Log(result ? "Cash updated: " + total : "Cash update failed");
				});
			});
	}
}
