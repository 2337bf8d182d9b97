/*
 * Registers twelve robot products, one product for all robots and sixty level products with Unity
 * IAP in Awake, then keeps the controller the store passes to OnInitialized. The three public Buy
 * methods build a product id and hand it to InitiatePurchase, which does nothing until that
 * controller has arrived. The store answers through the listener callbacks: ProcessPurchase reads
 * the index back from the id, unlocks through GameData and refreshes the matching selection
 * screen, while failures are only logged.
 */
using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// In-app purchases: one robot, all robots or one level. A purchase is applied only when the store
/// reports it paid.
/// </summary>
public class PurchaseManager : MonoBehaviour, IStoreListener
{
    public static PurchaseManager agent;

    // Robot and level product ids end with their index
    const string UnlockRobotProduct = "unlock_robot_";
    const string UnlockAllRobotsProduct = "unlock_all_robots";
    const string UnlockLevelProduct = "unlock_level_";

    private IStoreController mStoreController;

    void Awake()
    {
        agent = this;
        ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        // Ids run from unlock_robot_0 to unlock_robot_11, so BuyUnlockRobot expects an index in
        // 0..11; any other index names a product that was never added to the builder.
        for (int i = 0; i < 12; i++)
            builder.AddProduct(UnlockRobotProduct + i, ProductType.NonConsumable);
        builder.AddProduct(UnlockAllRobotsProduct, ProductType.NonConsumable);
        for (int i = 0; i < 60; i++)
            builder.AddProduct(UnlockLevelProduct + i, ProductType.NonConsumable);
        UnityPurchasing.Initialize(this, builder);
    }

    public void BuyUnlockRobot(int index)
    {
        BuyProduct(UnlockRobotProduct + index);
    }

    public void BuyUnlockAllPlayers()
    {
        BuyProduct(UnlockAllRobotsProduct);
    }

    public void BuyUnlockTargetLevel(int level)
    {
        BuyProduct(UnlockLevelProduct + level);
    }

    private void BuyProduct(string productId)
    {
        // Nothing can be bought before the store has started
        if (mStoreController != null)
            mStoreController.InitiatePurchase(productId);
    }

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        mStoreController = controller;
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
        Debug.Log("Store not started: " + error);
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        string id = args.purchasedProduct.definition.id;
        if (id == UnlockAllRobotsProduct)
        {
            for (int i = 0; i < 12; i++)
                GameData.UnlockPlayer(i);
            PlayerSelectionManager.mInstance.UpdateUnlockAllPlayers();
        }
        else if (id.StartsWith(UnlockRobotProduct))
        {
            // The index follows the 13-character prefix: unlock_robot_7 gives Substring(13) = "7",
            // so robot 7 is unlocked.
            int index = int.Parse(id.Substring(UnlockRobotProduct.Length));
            GameData.UnlockPlayer(index);
            PlayerSelectionManager.mInstance.UpdateUnlockSinglePlayer(index);
        }
        else if (id.StartsWith(UnlockLevelProduct))
        {
            int level = int.Parse(id.Substring(UnlockLevelProduct.Length));
            GameData.SetCurrentLevelStatus(level);
            GameData.SetCurrentLevel(level);
            LevelSelectionManager.mInstance.UpdateUnlockAllLevels();
        }
        // Complete is returned for every id, including one that matches no branch, so the store
        // treats each delivered purchase as finished and does not deliver it again.
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        Debug.Log("Purchase of " + product.definition.id + " failed: " + failureReason);
    }
}
