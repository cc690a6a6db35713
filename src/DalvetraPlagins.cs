/*
 * Static helpers for platform-specific extras; on iPhone every method except GetNewGamesCount does
 * nothing.
 */
using UnityEngine;

public class DalvetraPlagins {
    public static void InitPlagins()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
	    {}	
    }

	public static void ShowMoreGames()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
        }
        else
        {
            // Other platforms pass a market search query to Application.OpenURL.
            Application.OpenURL("market://search?q=<dalvetra>");
        }
	}

	public static void ShowNewsLetters()
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
        }
        else
		{
			// Gets the current activity from UnityPlayer through JNI and starts it with an Intent
			// for the named Java activity class.
			AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
			
			AndroidJavaClass cls_Intent = new AndroidJavaClass("com.dalvetra.subscriber.SubscriberActivity");
			AndroidJavaObject obj_Intent = new AndroidJavaObject("android.content.Intent",obj_Activity, cls_Intent);
			obj_Activity.Call("startActivity", obj_Intent);
       }
    }

	public static int GetNewGamesCount()
	{
        // Always reports zero new games.
        return 0;
	}
}
