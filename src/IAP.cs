/*
 * Registers the product with Unity IAP when the component starts and keeps the controller handed
 * back, so a purchase can only begin once initialization has succeeded. A buy request goes through
 * that controller, and the store answers later through ProcessPurchase or OnPurchaseFailed;
 * failures are only logged.
 */
using UnityEngine;
using UnityEngine.Purchasing;

//Sells the full game as one non-consumable product; a paid purchase calls RunnerDataKeeper.BuyGame
public class IAP : MonoBehaviour, IStoreListener
{
    [Header("Product")]
    public string productId = "full_game";

    /// <summary>
    /// Null until OnInitialized runs, and it stays null if initialization fails, which is what
    /// BuyNonConsumable checks before buying.
    /// </summary>
    private IStoreController controller;

    void Start()
    {
        ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        builder.AddProduct(productId, ProductType.NonConsumable);
        UnityPurchasing.Initialize(this, builder);
    }

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        this.controller = controller;
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
        Debug.Log("IAP initialization failed: " + error);
    }

    //Called from the menu and shop buttons
    public void BuyNonConsumable()
    {
        if (controller == null)
        {
            Debug.Log("IAP is not initialized, cannot buy " + productId);
            return;
        }
        controller.InitiatePurchase(productId);
    }

    //Only a paid purchase of the full-game product unlocks it
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        if (args.purchasedProduct.definition.id == productId)
        {
            RunnerDataKeeper.instance.BuyGame();
        }
        else
        {
            Debug.Log("Unknown product purchased: " + args.purchasedProduct.definition.id);
        }
        // Complete tells the store the purchase has been handled, so it is not handed back again
        // on a later start.
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        Debug.Log("Purchase of " + product.definition.id + " failed: " + failureReason);
    }
}
