// Stand-in for the Facebook SDK (Facebook.Unity): init, app events, app requests and link shares, recorded for the host.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Facebook.Unity
{
    /// <summary>
    /// Records calls for the host to read instead of contacting the service. Init completes on the
    /// next engine frame. AppRequest and ShareLink open no dialog and give no result, where the SDK
    /// shows one; before Init they only log.
    /// </summary>
    public delegate void InitDelegate();

    public static class FB
    {
        public static bool IsInitialized { get; private set; }

        // What was asked, for the host to read.
        public static int activations;
        public static List<(string name, float? valueToSum, Dictionary<string, object> parameters)> events;
        public static List<string> requests;
        public static List<(Uri contentURL, string contentTitle, string contentDescription, Uri photoURL)> shares;

        static FB()
        {
            Clear();
            Engine.Resetting += Clear;
        }

        static void Clear()
        {
            IsInitialized = false;
            activations = 0;
            events = new List<(string, float?, Dictionary<string, object>)>();
            requests = new List<string>();
            shares = new List<(Uri, string, string, Uri)>();
        }

        public static void Init(InitDelegate onInitComplete)
        {
            Engine.NextFrame(() =>
            {
                IsInitialized = true;
                if (onInitComplete != null)
                {
                    onInitComplete();
                }
            });
        }

        public static void ActivateApp()
        {
            activations++;
        }

        public static void LogAppEvent(string logEvent, float? valueToSum = null, Dictionary<string, object> parameters = null)
        {
            events.Add((logEvent, valueToSum, parameters));
        }

        // The SDK's dialogs need it initialized; either way the request is recorded.
        public static void AppRequest(string message)
        {
            Answer();
            requests.Add(message);
        }

        public static void ShareLink(Uri contentURL, string contentTitle, string contentDescription, Uri photoURL)
        {
            Answer();
            shares.Add((contentURL, contentTitle, contentDescription, photoURL));
        }

        static void Answer()
        {
            if (!IsInitialized)
            {
                Debug.Log("FB.Init() has not been called");
            }
        }
    }
}
