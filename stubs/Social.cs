// Stand-ins for the sign-in services: the Facebook SDK and Google Play Games. Nothing leaves the
// machine: each call prints what was asked and answers its callback with what it was given
// (a login succeeds, an API call answers with its own request).
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace Facebook
{
	public enum HttpMethod { GET, POST }
	public delegate void InitDelegate();
	public delegate void HideUnityDelegate(bool isGameShown);
	public delegate void FacebookDelegate(FBResult result);
}

public class FBResult
{
	public string Text { get; private set; }
	public string Error { get; private set; }
	public FBResult(string text, string error) { Text = text; Error = error; }
}

public static class FB
{
	public static bool IsLoggedIn { get; private set; }

	internal static void Reset() { IsLoggedIn = false; }

	/// <summary>
	/// onHideUnity and authResponse are ignored, and onInitComplete runs before Init returns; the
	/// real SDK calls it later, once initialization is done.
	/// </summary>
	public static void Init(Facebook.InitDelegate onInitComplete, Facebook.HideUnityDelegate onHideUnity = null, string authResponse = null)
	{
		Engine.Print("FB.Init");
		onInitComplete();
	}

	public static void Login(string scope = "", Facebook.FacebookDelegate callback = null)
	{
		IsLoggedIn = true;
		Engine.Print("FB.Login " + scope);
		if (callback != null)
			callback(new FBResult(scope, null));
	}

	public static void Logout()
	{
		IsLoggedIn = false;
		Engine.Print("FB.Logout");
	}

	public static void API(string query, Facebook.HttpMethod method, Facebook.FacebookDelegate callback = null, WWWForm formData = null)
	{
		string request = method + " " + query + (formData == null ? "" : " " + string.Join(", ", formData.parts));
		Engine.Print("FB.API " + request);
		if (callback != null)
			callback(new FBResult(request, null));
	}
}

namespace GooglePlayGames
{
	public class PlayGamesPlatform : ISocialPlatform, ILocalUser
	{
		static readonly PlayGamesPlatform instance = new PlayGamesPlatform();
		public static bool DebugLogEnabled { get; set; }

		public static PlayGamesPlatform Activate()
		{
			Social.Active = instance;
			Engine.Print("playgames: activated");
			return instance;
		}

		public ILocalUser localUser { get { return this; } }

		/// <summary>
		/// The callback gets true before this returns, with no sign-in screen; the real plug-in
		/// reports the outcome later.
		/// </summary>
		public void Authenticate(Action<bool> callback)
		{
			Engine.Print("playgames: sign in");
			callback(true);
		}

		public void ShowLeaderboardUI() { Engine.Print("playgames: leaderboard"); }
	}
}

namespace UnityEngine
{
	static class StandIns
	{
		internal static void Reset()
		{
			Soomla.Store.Market.Reset();
			GSSdk.Reset();
			FB.Reset();
			Social.Active = null;
		}
	}
}
