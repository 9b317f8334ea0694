/*
 * Sells coin, diamond and heart packs, an unlock and ad removal through Unity IAP, and grants them
 * by writing PlayerPrefs. Start registers eleven products (nine consumable, two non-consumable)
 * and begins asynchronous initialization; the store then calls OnInitialized, which fills two
 * static fields shared by every instance. Once both fields are set, Update copies each product's
 * localized price into its Text fields every frame, and each public Buy method passes one product
 * ID to BuyProductID. The store answers a purchase with either ProcessPurchase, which adds to a
 * PlayerPrefs counter or sets flags, or OnPurchaseFailed, which only logs.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;


public class Purchaser : MonoBehaviour, IStoreListener
{
	/// <summary>
	/// Set in Awake, so the most recently awakened instance wins.
	/// </summary>
	public static Purchaser Instance { get; set; }
	void Awake()
	{
		Instance = this;
	}

	public Text money1e;
	public Text money2e;
	public Text money3e;
	public Text diamond1e;
	public Text diamond2e;
	public Text diamond3e;
	public Text unlocke;
	public Text removeadse;
	public Text heart1e;
	public Text heart2e;
	public Text heart3e;
	/// <summary>
	/// Second set of heart price labels; Update fills them with the same prices as heart1e to
	/// heart3e.
	/// </summary>
	public Text heart1e1;
	public Text heart2e1;
	public Text heart3e1;

    /// <summary>
    /// These IDs are both registered with the builder and matched in ProcessPurchase, so a changed
    /// value must still match the store's product ID.
    /// </summary>
    public static string money1 = "money1";
    public static string money2 = "money2";
    public static string money3 = "money3";
    public static string diamond1 = "diamond1";
    public static string diamond2 = "diamond2";
    public static string diamond3 = "diamond3";
    public static string unlock = "unlock";
    public static string removeads = "removeads";
    public static string heart1 = "heart1";
    public static string heart2 = "heart2";   
    public static string heart3 = "heart3";

    /// <summary>
    /// Static, so the controller outlives the instance that initialized it, and a later instance's
    /// Start skips initialization.
    /// </summary>
    private static IStoreController m_StoreController;          // The Unity Purchasing system.
    private static IExtensionProvider m_StoreExtensionProvider; // The store-specific Purchasing subsystems.

    void Start()
    {
        if (m_StoreController == null)
        {
            InitializePurchasing();
        }
    }
    public void InitializePurchasing()
    {

        // Guards against a second initialization when called directly rather than from Start.
        if (IsInitialized())
        {
            return;
        }

        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        builder.AddProduct(money1, ProductType.Consumable);
        builder.AddProduct(money2, ProductType.Consumable);
        builder.AddProduct(money3, ProductType.Consumable);
        builder.AddProduct(diamond1, ProductType.Consumable);
        builder.AddProduct(diamond2, ProductType.Consumable);
        builder.AddProduct(diamond3, ProductType.Consumable);
        // Non-consumable, unlike the other packs, so the store treats it as owned once.
        builder.AddProduct(unlock, ProductType.NonConsumable);
        builder.AddProduct(removeads, ProductType.NonConsumable);
        builder.AddProduct(heart1, ProductType.Consumable);
        builder.AddProduct(heart2, ProductType.Consumable);
        builder.AddProduct(heart3, ProductType.Consumable);
        // Returns before the store is ready; the result arrives later through OnInitialized or
        // OnInitializeFailed.
        UnityPurchasing.Initialize(this, builder);
    }

	void Update()
	{
		// Runs every frame, so prices appear as soon as OnInitialized stores the controller, with
		// no separate refresh call.
		if(IsInitialized() && m_StoreController!=null)
		{
			money1e.text = m_StoreController.products.WithID (money1).metadata.localizedPriceString;
			money2e.text = m_StoreController.products.WithID (money2).metadata.localizedPriceString;
			money3e.text = m_StoreController.products.WithID (money3).metadata.localizedPriceString;
			diamond1e.text = m_StoreController.products.WithID (diamond1).metadata.localizedPriceString;
			diamond2e.text = m_StoreController.products.WithID (diamond2).metadata.localizedPriceString;
			diamond3e.text = m_StoreController.products.WithID (diamond3).metadata.localizedPriceString;
			unlocke.text = m_StoreController.products.WithID (unlock).metadata.localizedPriceString;
			removeadse.text = m_StoreController.products.WithID (removeads).metadata.localizedPriceString;
			heart1e.text = m_StoreController.products.WithID (heart1).metadata.localizedPriceString;
			heart2e.text = m_StoreController.products.WithID (heart2).metadata.localizedPriceString;
			heart3e.text = m_StoreController.products.WithID(heart3).metadata.localizedPriceString;
			heart1e1.text = m_StoreController.products.WithID (heart1).metadata.localizedPriceString;
			heart2e1.text = m_StoreController.products.WithID (heart2).metadata.localizedPriceString;
			heart3e1.text = m_StoreController.products.WithID(heart3).metadata.localizedPriceString;
		}
	}


    private bool IsInitialized()
    {
        // Both objects arrive together in OnInitialized, so either being null means initialization
        // has not finished.
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }

    public void Buymoney1()
    {
        BuyProductID(money1);
    }
    public void Buymoney2()
    {
        BuyProductID(money2);
    }
    public void Buymoney3()
    {
        BuyProductID(money3);
    }
    public void Buydiamond1()
    {
        BuyProductID(diamond1);
    }
    public void Buydiamond2()
    {
        BuyProductID(diamond2);
    }
    public void Buydiamond3()
    {
        BuyProductID(diamond3);
    }
    public void Buy_unlock()
    {
        BuyProductID(unlock);
    }
    public void Buy_remove_ads()
    {
        BuyProductID(removeads);
    }
    public void Buy_heart1()
    {
        BuyProductID(heart1);
    }
    public void Buy_heart2()
    {
        BuyProductID(heart2);
    }
    public void Buy_heart3()
    {
        BuyProductID(heart3);
    }
    void BuyProductID(string productId)
    {
        if (IsInitialized())
        {
            // A product also needs availableToPurchase, so an ID the store rejected is logged
            // instead of bought.
            Product product = m_StoreController.products.WithID(productId);

            if (product != null && product.availableToPurchase)
            {
                Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                // Asynchronous; the outcome comes back through ProcessPurchase or
                // OnPurchaseFailed, not from this call.
                m_StoreController.InitiatePurchase(product);
            }
            else
            {
                Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
            }
        }
        else
        {
            Debug.Log("BuyProductID FAIL. Not initialized.");
        }
    }
    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        Debug.Log("OnInitialized: PASS");

        // After these assignments IsInitialized turns true, which enables both the Update price
        // display and BuyProductID.
        m_StoreController = controller;
        m_StoreExtensionProvider = extensions;
    }


    public void OnInitializeFailed(InitializationFailureReason error)
    {
        // Only logs; the controller stays null, so a later Start will call InitializePurchasing
        // again.
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    }


    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        // Ordinal comparison matches the ID exactly, including case.
        if (String.Equals(args.purchasedProduct.definition.id, money1, StringComparison.Ordinal))
        {
            // GetInt yields 0 for a missing key, so a first purchase sets coin from 0 to 100000; a
            // second makes it 200000.
            PlayerPrefs.SetInt("coin", PlayerPrefs.GetInt("coin") + 100000);
        }
        else if (String.Equals(args.purchasedProduct.definition.id, money2, StringComparison.Ordinal))
        {
            PlayerPrefs.SetInt("coin", PlayerPrefs.GetInt("coin") + 250000);
        }
        else if (String.Equals(args.purchasedProduct.definition.id, money3, StringComparison.Ordinal))
        {
            PlayerPrefs.SetInt("coin", PlayerPrefs.GetInt("coin") + 500000);
        }
        else if (String.Equals(args.purchasedProduct.definition.id, diamond1, StringComparison.Ordinal))
        {
            PlayerPrefs.SetInt("diamond", PlayerPrefs.GetInt("diamond") + 50);
        }
        else if (String.Equals(args.purchasedProduct.definition.id, diamond2, StringComparison.Ordinal))
        {
            PlayerPrefs.SetInt("diamond", PlayerPrefs.GetInt("diamond") + 100);
        }
        else if (String.Equals(args.purchasedProduct.definition.id, diamond3, StringComparison.Ordinal))
        {
            PlayerPrefs.SetInt("diamond", PlayerPrefs.GetInt("diamond") + 200);
        }
        else if (String.Equals(args.purchasedProduct.definition.id, unlock, StringComparison.Ordinal))
        {
            // Besides the Unlock flag, sets Ball0 through Ball99 to 1, for 100 keys in all.
            PlayerPrefs.SetInt("Unlock", 1);
            for (int i = 0; i < 100; i++)
            {
                PlayerPrefs.SetInt("Ball" + i, 1);
            }
        }
        else if (String.Equals(args.purchasedProduct.definition.id, removeads, StringComparison.Ordinal))
        {
            // Stores the flag before calling Module.isRemoveAds.
            PlayerPrefs.SetInt("Reklam", 1);
            Module.isRemoveAds();
        }
        else if (String.Equals(args.purchasedProduct.definition.id, heart1, StringComparison.Ordinal))
        {
            PlayerPrefs.SetInt("heart", PlayerPrefs.GetInt("heart") + 50);
        }
        else if (String.Equals(args.purchasedProduct.definition.id, heart2, StringComparison.Ordinal))
        {
            PlayerPrefs.SetInt("heart", PlayerPrefs.GetInt("heart") + 100);
        }
        else if (String.Equals(args.purchasedProduct.definition.id, heart3, StringComparison.Ordinal))
        {
            PlayerPrefs.SetInt("heart", PlayerPrefs.GetInt("heart") + 200);
        }
        else
        {
            // An unknown ID grants nothing but still falls through to the Complete result below.
            Debug.Log(string.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));
        }
        // Complete is returned for every ID, so the store treats each purchase as finished once
        // the PlayerPrefs writes above have run.
        return PurchaseProcessingResult.Complete;
    }


    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        // Logs the store-specific ID rather than definition.id, so the text can differ from the
        // IDs declared above.
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
    }

}
