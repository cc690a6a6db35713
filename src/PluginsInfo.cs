/*
 * Holds static billing and analytics settings that other classes read and write, such as
 * PurchaseManager with the billing key, product ID and full-version flags. Awake sets the product
 * ID. Start schedules GetVersionInfo after 0.1 s, which picks the billing key from
 * GetMainData.isFullVersion and then calls StartFlury. StartFlury picks an analytics key the same
 * way, opens a FlurryAndroid session and, 3 s later, logs one event through TryLogFlurryEvent.
 */
using UnityEngine;

public class PluginsInfo : MonoBehaviour
{
    public static string appId = "SPONSORPAY_APP_ID";
    /// <summary>
    /// Both flags are set by PurchaseManager, from stored preferences or after a purchase.
    /// </summary>
    public static bool fullVersionChecked = false;
    public static bool fullVersionPurchased = false;
    public static string GoogleIABkey = "GOOGLE_IAB_PUBLIC_KEY_FREE";
    public static string GoogleIABproductID;
    public static bool googleiapEnabled = true;
    public static bool pluginsEnabled = true;
    public static bool sponsorPayEnabled = true;
    public static string currencyName = "coins";
    public static string securityToken = "SPONSORPAY_SECURITY_TOKEN";
    public static string[] sponsorPayIDname = new string[] { "Next Chapter 1", "Next Chapter 2", "Next Chapter 3", "Next Chapter 4" };
    public static string[] sponsorPayIDs = new string[] { "OEPP_UNLOCK1", "OEPP_UNLOCK2", "OEPP_UNLOCK3", "OEPP_UNLOCK4" };

    private void Awake()
    {
        GoogleIABproductID = "com.dalvetra.oepp.free.unlock";
        Debug.LogError("GoogleIABproductID - " + GoogleIABproductID);
    }

    private void GetVersionInfo()
    {
        Debug.LogError("PluginsInfo");
        // The key chosen here is the one PurchaseManager passes to GoogleIAB.init, so an init made
        // before this runs uses the initial value.
        if (GetMainData.isFullVersion)
        {
            GoogleIABkey = "GOOGLE_IAB_PUBLIC_KEY_FULL";
        }
        else
        {
            GoogleIABkey = "GOOGLE_IAB_PUBLIC_KEY_FREE";
        }
        StartFlury();
    }

    private string GetPackageName()
    {
        // Reads the current activity through Unity's Android Java bridge and asks it for its
        // package name.
        using (AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
            return activity.Call<string>("getPackageName");
        }
    }

    private void StartFlury()
    {
        string flurryKey = string.Empty;
        Debug.LogError("PluginsInfo, object name " + name);
        // The package name is fetched but its result is not kept.
        this.GetPackageName();
        if (!GetMainData.isFullVersion)
        {
            print("isFreeVersion Fllury");
            flurryKey = "FLURRY_API_KEY_FREE";
        }
        else
        {
            print("isFullVersion Fllury");
            flurryKey = "FLURRY_API_KEY_FULL";
        }
        new FlurryAndroid();
        FlurryAndroid.onStartSession(flurryKey, false, false, true);
        // TryLogFlurryEvent is invoked by name, so renaming that method would silently stop the
        // event.
        Invoke("TryLogFlurryEvent", 3f);
    }

    private void Start()
    {
        Invoke("GetVersionInfo", 0.1f);
    }

    private void TryLogFlurryEvent()
    {
        print("Try log flurry event   | Obj - " + gameObject.name);
        FlurryAndroid.logEvent("Try log flurry event", false);
    }
}
