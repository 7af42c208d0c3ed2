// Stand-in for the Facebook SDK (not its code): Init marks it initialised and calls back, Login
// signs in one local stand-in user and calls back, Feed and API write what they would post to
// the log. Nothing reaches Facebook.
using System;
using UnityEngine;

namespace Facebook
{
	public enum HttpMethod { GET, POST, DELETE }
}

public class FBResult
{
	public readonly string Text;
	public FBResult(string text) { Text = text; }
}

public static class FB
{
	public static bool IsInitialized { get; private set; }
	public static bool IsLoggedIn { get; private set; }
	public static string UserId { get; private set; }

	public static void Init(Action onInitComplete, Action<bool> onHideUnity = null, string authResponse = null)
	{
		IsInitialized = true;
		if (onInitComplete != null) onInitComplete();
	}

	public static void Login(string scope, Action<FBResult> callback)
	{
		IsLoggedIn = true;
		UserId = "local-user";
		Debug.Log("FB.Login: " + UserId + " (" + scope + ")");
		if (callback != null) callback(new FBResult("{\"user_id\":\"" + UserId + "\"}"));
	}

	public static void Feed(string toId, string link, string linkName, string linkCaption, string linkDescription, string picture, string mediaSource, string actionName, string actionLink, string reference)
	{
		Debug.Log("FB.Feed: " + linkName + " | " + linkCaption + " | " + link);
	}

	public static void API(string query, Facebook.HttpMethod method, Action<FBResult> callback)
	{
		Debug.Log("FB.API: " + method + " " + query);
		if (callback != null) callback(new FBResult("true"));
	}
}
