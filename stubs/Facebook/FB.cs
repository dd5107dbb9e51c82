// Stand-in for the Facebook SDK (Facebook.Unity): init, app events, app requests and link shares, recorded for the host.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Facebook.Unity
{
    public delegate void InitDelegate();

    public delegate void FacebookDelegate<T>(T result) where T : IResult;

    public interface IResult
    {
        string Error { get; }
        bool Cancelled { get; }
    }

    public interface IAppRequestResult : IResult
    {
        string RequestID { get; }
    }

    public interface IShareResult : IResult
    {
        string PostId { get; }
    }

    class FBResult : IAppRequestResult, IShareResult
    {
        public string Error { get; set; }
        public bool Cancelled { get { return false; } }
        public string RequestID { get; set; }
        public string PostId { get; set; }
    }

    public static class FB
    {
        public static bool IsInitialized { get; private set; }

        // What was asked, for the host to read.
        public static int activations;
        public static List<(string name, float? valueToSum, Dictionary<string, object> parameters)> events;
        public static List<(string message, string title)> requests;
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
            requests = new List<(string, string)>();
            shares = new List<(Uri, string, string, Uri)>();
        }

        public static void Init(InitDelegate onInitComplete = null)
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

        public static void AppRequest(string message, string title = "", FacebookDelegate<IAppRequestResult> callback = null)
        {
            requests.Add((message, title));
            FBResult result = Answer();
            result.RequestID = result.Error == null ? "request" + requests.Count : null;
            Engine.NextFrame(() => { if (callback != null) callback(result); });
        }

        public static void ShareLink(Uri contentURL = null, string contentTitle = "", string contentDescription = "", Uri photoURL = null, FacebookDelegate<IShareResult> callback = null)
        {
            shares.Add((contentURL, contentTitle, contentDescription, photoURL));
            FBResult result = Answer();
            result.PostId = result.Error == null ? "post" + shares.Count : null;
            Engine.NextFrame(() => { if (callback != null) callback(result); });
        }

        // Dialogs need the SDK initialized; otherwise the result carries an error.
        static FBResult Answer()
        {
            FBResult result = new FBResult();
            if (!IsInitialized)
            {
                result.Error = "FB.Init() has not been called";
                Debug.Log(result.Error);
            }
            return result;
        }
    }
}
