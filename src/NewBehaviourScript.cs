/*
 * Unity component that sends one AppsFlyer event at startup and logs a console message.
 */
using System;
using UnityEngine;

[Serializable]
public class NewBehaviourScript : MonoBehaviour
{
    /// <summary>
    /// Unity calls Start once per instance, before its first Update.
    /// </summary>
    public virtual void Start()
    {
        AppsFlyer.trackEvent ("aaa", "bb");
        print("AppsFlyer.trackEvent");
    }

    public virtual void Update()
    {
    }

    public virtual void Main()
    {
    }

}
