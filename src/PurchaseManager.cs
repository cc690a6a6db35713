/*
 * Keeps the purchase state across scenes and drives the Google IAB purchase of the full version.
 * Awake restores the flags from PlayerPrefs, and Start initialises billing when online.
 * BuyFullGame initialises again and sets buy. BillingSupportSuccess queries the product, and
 * EndQueryInventory either records success or, if buy is set, starts purchaseProduct.
 */
using UnityEngine;

public class PurchaseManager : MonoBehaviour
{
    private bool buy;
    private GameObject warningWindowInternet;

    private void Awake()
    {
        DontDestroyOnLoad(gameObject);
        // The purchased key takes priority; the checked key is only read when the purchased key is
        // not 1.
        if (PlayerPrefs.GetInt("IsFullVersionPurchased", 0) == 1)
        {
            PluginsInfo.fullVersionPurchased = true;
        }
        else if (PlayerPrefs.GetInt("IsFullVersionChecked", 0) == 1)
        {
            PluginsInfo.fullVersionChecked = true;
        }
    }

    public void BillingSupportSuccess()
    {
        PluginsInfo.GoogleIABproductID = "com.dalvetra.oepp.free.unlock";
        GoogleIAB.queryInventory(new string[] { PluginsInfo.GoogleIABproductID });
    }

    public void BuyFullGame()
    {
        // Nothing happens once fullVersionPurchased is set or either plugin flag is off.
        if (!PluginsInfo.fullVersionPurchased && PluginsInfo.pluginsEnabled && PluginsInfo.googleiapEnabled)
        {
            GoogleIAB.init(PluginsInfo.GoogleIABkey);
            // This flag is consumed only by EndQueryInventory.
            this.buy = true;
        }
    }

    public void BuySuccessed()
    {
        this.buy = false;
        PluginsInfo.fullVersionChecked = true;
        // Only IsFullVersionChecked is saved here, so on the next launch Awake restores
        // fullVersionChecked, not fullVersionPurchased.
        PlayerPrefs.SetInt("IsFullVersionChecked", 1);
        GetMainData.isFullVersion = true;
        GoogleIAB.unbindService();
    }

    public void EndQueryInventory()
    {
        // An already full version counts as success even when no purchase was requested.
        if (PluginsInfo.fullVersionPurchased || GetMainData.isFullVersion)
        {
            this.BuySuccessed();
        }
        else if (this.buy)
        {
            // buy is cleared before purchaseProduct, so a later inventory result does not start a
            // second purchase.
            this.buy = false;
            GoogleIAB.purchaseProduct(PluginsInfo.GoogleIABproductID);
        }
    }

    private void Start()
    {
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            GoogleIAB.init(PluginsInfo.GoogleIABkey);
            GoogleIAB.setAutoVerifySignatures(true);
            print("GoogleIAB.init( PluginsInfo.GoogleIABkey ); ________________________________");
        }
    }
}
