// Stand-in for the Facebook SDK for Unity (Facebook.Unity): FB.API, FB.LogInWithPublishPermissions, FB.AppId and
// the result types. Facebook can't be reached from here, so the player is always signed out and offline: every
// call answers on the next frame with an error result (sign-in is not granted; a Graph API call fails) and the
// Graph API's error body as its raw result. No request is sent anywhere.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Facebook.Unity
{
    public delegate void FacebookDelegate<T>(T result) where T : IResult;

    public enum HttpMethod { GET, DELETE }

    public interface IResult
    {
        string Error { get; }
        IDictionary<string, object> ResultDictionary { get; }
        string RawResult { get; }
        bool Cancelled { get; }
    }

    public interface IGraphResult : IResult { }

    public interface ILoginResult : IResult { }

    public static class FB
    {
        internal const string OfflineError = "Facebook is not reachable: the player is signed out and offline.";

        // The app's id is set in Unity's Facebook settings, which are not here.
        public static string AppId { get { return string.Empty; } }

        public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback = null, IDictionary<string, string> formData = null)
        {
            Debug.Log("[Facebook] " + method + " " + query + ": signed out, offline");
            Answer(callback, new OfflineResult());
        }

        public static void LogInWithPublishPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null)
        {
            Debug.Log("[Facebook] log in with publish permissions (" + string.Join(", ", permissions ?? new string[0]) + "): signed out, offline");
            Answer(callback, new OfflineResult());
        }

        // Calls back on the next frame, as the SDK does once its request has failed.
        private static void Answer<T>(FacebookDelegate<T> callback, T result) where T : IResult
        {
            if (callback == null) return;
            Action<float, float> once = null;
            once = (scaled, unscaled) =>
            {
                EngineHost.tickers.Remove(once);
                EngineHost.Guard(() => callback(result));
            };
            EngineHost.tickers.Add(once);
        }
    }

    // A failed request: the error, and the error body that the Graph API sends with it.
    internal sealed class OfflineResult : IGraphResult, ILoginResult
    {
        public string Error { get { return FB.OfflineError; } }

        public IDictionary<string, object> ResultDictionary
        {
            get
            {
                return new Dictionary<string, object>
                {
                    { "error", new Dictionary<string, object> { { "message", FB.OfflineError }, { "type", "OAuthException" }, { "code", 190L } } }
                };
            }
        }

        public string RawResult
        {
            get { return "{\"error\":{\"message\":\"" + FB.OfflineError + "\",\"type\":\"OAuthException\",\"code\":190}}"; }
        }

        public bool Cancelled { get { return false; } }
    }
}
