using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.Events;
using UnityEngine.Purchasing.Security;
[Serializable]
public class IAPPackage
{
	public string productID;
	public string defaultPrice;
	public string localizedPriceString;
	public decimal localizedPrice;
	public string currencyCode;
	public bool isConnectedToStore;
	public string GetPrice ()
	{
		if (isConnectedToStore)
			return localizedPriceString;
		else
			return defaultPrice;
	}
}
/// <summary>
/// Wraps Unity IAP; every package is registered as consumable and prices fall back to defaults
/// until the store answers.
/// </summary>
public class Purchaser : MonoBehaviour, IStoreListener
{
	public List<IAPPackage> m_IAPPackages=new List<IAPPackage>();

	static string kProductNameAppleSubscription = "com.unity3d.subscription.new";
	static string kProductNameGooglePlaySubscription = "com.unity3d.subscription.original";
	/// <summary>
	/// Store handles are static, so a new Purchaser after a scene load reuses an initialized store
	/// instead of initializing again.
	/// </summary>
	private static IStoreController m_StoreController;
	// The Unity Purchasing system.
	private static IExtensionProvider m_StoreExtensionProvider;
	// The store-specific Purchasing subsystems.
	public string[] m_ProductIDs;
	private static Purchaser m_Instance;
	public static Purchaser Instance {
		get {
			return m_Instance;
		}
	}
	void Awake ()
	{
		DontDestroyOnLoad (gameObject);
		// The last Purchaser to wake becomes the instance and survives scene loads.
		m_Instance = this;
	}
	// Use this for initialization
	void Start ()
	{
		if (m_StoreController == null) {
			InitializePurchasing ();
		}
	}

	public void InitializePurchasing ()
	{
		if (IsInitialized ()) {
			return;
		}
		var builder = ConfigurationBuilder.Instance (StandardPurchasingModule.Instance ());

		foreach (IAPPackage iapPackage in m_IAPPackages) {
			builder.AddProduct (iapPackage.productID, ProductType.Consumable);
		}
		UnityPurchasing.Initialize (this, builder);
		// Returns right away because the store is still null here; prices are filled in from
		// OnInitialized.
		LoadProductDetails ();
	}

	private bool IsInitialized ()
	{
		return m_StoreController != null && m_StoreExtensionProvider != null;
	}

	private UnityAction<bool> m_BuyCallback;
	private ProductMetadata m_ProductMetadata;

	public void BuyProductID (string productId,UnityAction<bool> callback=null)
	{
		// Only one callback is kept; a second purchase started before the first completes replaces
		// it, so the first caller never hears back.
		m_BuyCallback = callback;
		// If Purchasing has been initialized...
		if (IsInitialized ()) {
			// ... look up the Product reference with the general product identifier and the Purchasing 
			// system's products collection.
			Product product = m_StoreController.products.WithID (productId);

			// If the look up found a product for this device's store and that product is ready to be sold ... 
			if (product != null && product.availableToPurchase) {
				Debug.Log (string.Format ("Purchasing product asychronously: '{0}'", product.definition.id));
				// ... buy the product. Expect an answer from the 
				// OnPurchaseComplete(Product product) or OnPurchaseFailed(Product product, PurchaseFailureReason failureReason) 
				// methods. Notification of a purchase's failure will not arrive synchronously since the purchase dialog 
				// asks the user for their password
				m_StoreController.InitiatePurchase (product);
			} else {
				Debug.Log ("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
			}
		}
		// Otherwise ...
		else {
			Debug.Log ("BuyProductID FAIL. Not initialized.");
		}
	}

	// Restore purchases previously made by this customer. Some platforms automatically restore purchases, like Google. 
	// Apple currently requires explicit purchase restoration for IAP, conditionally displaying a password prompt.
	public void RestorePurchases ()
	{
		// If Purchasing has not yet been set up ...
		if (!IsInitialized ()) {
			Debug.Log ("RestorePurchases FAIL. Not initialized.");
			return;
		}

		// If we are running on an Apple device ... 
		if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.OSXPlayer) {
			// ... begin restoring purchases
			Debug.Log ("RestorePurchases started ...");

			// Fetch the Apple store-specific subsystem.
			var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions> ();
			// Begin the asynchronous process of restoring purchases. Expect a confirmation response in 
			// the Action<bool> below, and ProcessPurchase if there are previously purchased products to restore.
			apple.RestoreTransactions ((result) => {
				// The first phase of restoration. If no more responses are received on ProcessPurchase then 
				// no purchases are available to be restored.
				Debug.Log ("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
			});
		}
		// Otherwise ...
		else {
			Debug.Log ("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
		}
	}
    private static Action<bool> nx;

    public void OnInitialized (IStoreController controller, IExtensionProvider extensions)
	{
		// Purchasing has succeeded initializing. Collect our Purchasing references.
		Debug.Log ("OnInitialized: PASS");

		// Overall Purchasing system, configured with products for this application.
		m_StoreController = controller;
		// Store specific subsystem, for accessing device-specific store features.
		m_StoreExtensionProvider = extensions;
		LoadProductDetails ();
	}


	public void OnInitializeFailed (InitializationFailureReason error)
	{
		// Purchasing set-up has not succeeded. Check error for reason. Consider sharing this reason with the user.
		Debug.Log ("OnInitializeFailed InitializationFailureReason:" + error);
	}

	public PurchaseProcessingResult ProcessPurchase (PurchaseEventArgs args)
	{
		// A receipt counts as valid unless the validator throws an IAPSecurityException.
		bool validPurchase = true;

		// Prepare the validator with the secrets prepared in the Editor
		// obfuscation window.
		var validator = new CrossPlatformValidator (GooglePlayTangle.Data (),
			                AppleTangle.Data (), Application.identifier);

		// Other exception types are not caught here and will propagate out of ProcessPurchase.
		try {
			// On Google Play, result has a single product ID.
			// On Apple stores, receipts contain multiple products.
			var result = validator.Validate (args.purchasedProduct.receipt);

			// For informational purposes, we list the receipt(s)
			Debug.Log ("Receipt is valid. Contents:");
			foreach (IPurchaseReceipt productReceipt in result) {
				Debug.Log (productReceipt.productID);
				Debug.Log (productReceipt.purchaseDate);
				Debug.Log (productReceipt.transactionID);
			}
		} catch (IAPSecurityException) {
			Debug.Log ("Invalid receipt, not unlocking content");
			validPurchase = false;
		}


		if (validPurchase) {
			Debug.Log ("Buy Success Receipt " + args.purchasedProduct.receipt);

			var productId = args.purchasedProduct.definition.id;
            // The callback also runs for purchases delivered without a prior BuyProductID call,
            // such as restores, as long as one is still stored.
            if (m_BuyCallback != null)
                m_BuyCallback(true);
        } else {
			Debug.Log ("Buy Failed");
			if (m_BuyCallback != null)
				m_BuyCallback (false);
		}
		// Complete is returned even for invalid receipts, so the store will not deliver that
		// transaction again.
		return PurchaseProcessingResult.Complete;
	}

	public void OnPurchaseFailed (Product product, PurchaseFailureReason failureReason)
	{
		// A product purchase attempt did not succeed. Check failureReason for more detail. Consider sharing 
		// this reason with the user to guide their troubleshooting actions.
		Debug.Log (string.Format ("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
		if (m_BuyCallback != null)
			m_BuyCallback (false);
	}

	/// <summary>
	/// Returns an empty string for an unknown product ID.
	/// </summary>
	public string GetPrice (string productID)
	{
		foreach (IAPPackage iapPackage in m_IAPPackages) {
			if (iapPackage.productID == productID)
				return iapPackage.GetPrice();
		}
		return string.Empty;
	}

	public void LoadProductDetails ()
	{
		if (m_StoreController == null)
			return;
		foreach (IAPPackage iapPackage in m_IAPPackages) {
			string productID = iapPackage.productID;
			Product product = m_StoreController.products.WithID (productID);
			if (product != null) {
				string localizedPriceString = product.metadata.localizedPriceString;
				// An empty price string leaves the package on its default price and not connected.
				if (!string.IsNullOrEmpty (localizedPriceString)) {
					iapPackage.localizedPriceString = localizedPriceString;
					iapPackage.localizedPrice = product.metadata.localizedPrice;
					iapPackage.currencyCode = product.metadata.isoCurrencyCode;
					iapPackage.isConnectedToStore = true;
					Debug.Log ("Connect Store");
				} else
					Debug.Log ("Not Connect Store");
			}
		}
	}
}
