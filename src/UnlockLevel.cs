/*
 * Asks the UnlockLevelsManager on PluginManager to unlock a part when a network is reachable.
 * Otherwise it shows the Internet_alert_window, found once and cached.
 */
using UnityEngine;

public class UnlockLevel : MonoBehaviour
{
    private UnlockLevelsManager manager;
    private GameObject warningWindowInternet;

    private void OnMouseDown()
    {
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            // manager is assigned in Start, so a click before Start has run would find it unset.
            this.manager.TryUnlockPart();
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

    private void Start()
    {
        this.manager = GameObject.Find("PluginManager").GetComponent<UnlockLevelsManager>();
    }
}
