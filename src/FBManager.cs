/*
 * Starts the Facebook SDK when InitFacebook is set. If the SDK is already initialized it logs the
 * app activation event at once; otherwise it does so from the Init callback. The other methods
 * pass friend invites, link shares and custom app events straight to the SDK.
 */
using UnityEngine;
using System.Collections.Generic;
using Facebook.Unity;

public class FBManager : SingletonGame<FBManager>
{
    public bool InitFacebook;
    public bool InitAdFlyer;
    public string googleProject;

    [Header("AdFlyer Settings")]
    public string adFlyerKey;

    private void Start()
    {
        if (InitFacebook)
        {
            if (FB.IsInitialized)
            {
                FB.LogAppEvent("fb_mobile_activate_app");
                FB.ActivateApp();
               
            }
            else
            {
                
                FB.Init(()=> {
                    Debug.Log("Init Facebook Success");
                    FB.LogAppEvent("fb_mobile_activate_app");
                    FB.ActivateApp();
                });
            }
        }

        if (InitAdFlyer)
        {
         
        }
    }

    public void InviteFriend()
    {
        FB.AppRequest("Come and play with me!");
    }

    public void PostFeed(string message, string name, string description, string link, string picture)
    {
        // new System.Uri throws when link or picture is null or not an absolute URI, so nothing is
        // shared in that case.
        FB.ShareLink(new System.Uri(link), name, description, new System.Uri(picture));
    }

    private static void HandleNotification(string message, Dictionary<string, object> additionalData, bool isActive)
    {
        
    }

    public void PutEventFB(string appevent,float value = 0, Dictionary<string, object> parameters = null)
    {
        FB.LogAppEvent(appevent, value, parameters);
    }

}
