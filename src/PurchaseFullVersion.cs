/*
 * Starts the full-version purchase through the PurchaseManager on PluginManager when a network is
 * reachable. Otherwise it shows the Internet_alert_window, which is looked up once through
 * ObjectsRef and then cached.
 */
using UnityEngine;

public class PurchaseFullVersion : MonoBehaviour
{
    private PurchaseManager manager;
    private GameObject warningWindowInternet;

    private void Start()
    {
        this.manager = GameObject.Find("PluginManager").GetComponent<PurchaseManager>();
    }

    private void OnMouseDown()
    {
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            // A missing PurchaseManager component makes the click do nothing.
            if (this.manager)
            {
                this.manager.BuyFullGame();
            }
        }
        else
        {
            if (!this.warningWindowInternet)
            {
                this.warningWindowInternet = ObjectsRef.FindDisabledObjectOnPlayMode("Internet_alert_window", typeof(GameObject)) as GameObject;
            }
            this.warningWindowInternet.SetActive(true);
        }
    }
}
