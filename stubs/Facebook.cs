// Stand-in for the Facebook SDK for Unity (FB, FBResult, Facebook.HttpMethod, Facebook.FacebookDelegate).
// It is not the SDK's code and talks to no Facebook service. Nobody is logged in until the game calls
// FB.Login. With GAME_SERVER set (the device is online) a login succeeds as one fixed stand-in user;
// with it unset the login reports an error, as with no network. Feed posts and app requests (there is
// no dialog, so no one to pick friends) succeed when logged in and report an error otherwise; each is
// printed. Every callback runs at once, inside the call.
using System;
using System.Collections.Generic;
using System.Text;
using Facebook;
using UnityEngine;

namespace Facebook
{
    public enum HttpMethod
    {
        POST
    }

    public delegate void InitDelegate();

    public delegate void FacebookDelegate(FBResult result);
}

/// <summary>
/// What a Facebook call reports: Error is null on success, Text is the reply.
/// </summary>
public class FBResult
{
    private readonly string error;
    private readonly string text;

    internal FBResult(string text, string error)
    {
        this.text = text;
        this.error = error;
    }

    public string Error
    {
        get { return error; }
    }

    public string Text
    {
        get { return text; }
    }
}

public static class FB
{
    private const string StandInUserId = "100000000000001";
    private const string StandInAccessToken = "standin-access-token";

    private static bool loggedIn;
    private static int requestCount;

    public static bool IsLoggedIn
    {
        get { return loggedIn; }
    }

    public static string UserId
    {
        get { return loggedIn ? StandInUserId : string.Empty; }
    }

    public static string AccessToken
    {
        get { return loggedIn ? StandInAccessToken : string.Empty; }
    }

    public static void Init(InitDelegate onInitComplete)
    {
        if (onInitComplete != null)
        {
            onInitComplete();
        }
    }

    public static void Login(string scope, FacebookDelegate callback)
    {
        FBResult result;
        if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("GAME_SERVER")))
        {
            Debug.Log("[Facebook stand-in] login failed: no network");
            result = new FBResult(string.Empty, "no network connection");
        }
        else
        {
            loggedIn = true;
            Debug.Log("[Facebook stand-in] logged in as " + StandInUserId);
            result = new FBResult("{\"is_logged_in\":true,\"user_id\":\"" + StandInUserId + "\",\"access_token\":\"" + StandInAccessToken + "\"}", null);
        }
        if (callback != null)
        {
            callback(result);
        }
    }

    public static void Logout()
    {
        loggedIn = false;
        Debug.Log("[Facebook stand-in] logged out");
    }

    public static void API(string query, HttpMethod method, FacebookDelegate callback, Dictionary<string, string> formData)
    {
        FBResult result;
        if (!loggedIn)
        {
            result = new FBResult(string.Empty, "not logged in");
        }
        else
        {
            requestCount++;
            Debug.Log("[Facebook stand-in] " + method + " " + query);
            result = new FBResult("{\"id\":\"" + StandInUserId + "_" + requestCount + "\"}", null);
        }
        if (callback != null)
        {
            callback(result);
        }
    }

    public static void AppRequest(string message, string[] to, object filters, string[] excludeIds, int? maxRecipients, string data, string title, FacebookDelegate callback)
    {
        FBResult result;
        if (!loggedIn)
        {
            result = new FBResult(string.Empty, "not logged in");
        }
        else
        {
            requestCount++;
            StringBuilder json = new StringBuilder();
            json.Append("{\"request\":\"").Append(requestCount).Append("\",\"to\":[");
            if (to != null)
            {
                for (int i = 0; i < to.Length; i++)
                {
                    if (i > 0)
                    {
                        json.Append(',');
                    }
                    json.Append('"').Append((to[i] ?? string.Empty).Replace("\\", "\\\\").Replace("\"", "\\\"")).Append('"');
                }
            }
            json.Append("]}");
            Debug.Log("[Facebook stand-in] app request \"" + message + "\" to " + (to == null ? 0 : to.Length) + " friend(s)");
            result = new FBResult(json.ToString(), null);
        }
        if (callback != null)
        {
            callback(result);
        }
    }
}
