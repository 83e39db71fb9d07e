// Stand-in for the Facebook SDK (Facebook.Unity): no network. Init succeeds at once; logging in signs in
// a local user whose id is the setting FACEBOOK_USER_ID (environment variable, default "local-user").
using System;
using System.Collections.Generic;

namespace Facebook.Unity
{
	public delegate void FacebookDelegate<T>(T result) where T : IResult;

	public interface IResult
	{
	}

	public interface ILoginResult : IResult
	{
	}

	public class AccessToken
	{
		public static AccessToken CurrentAccessToken { get; internal set; }

		public string UserId { get; private set; }

		internal AccessToken(string userId) { UserId = userId; }
	}

	public static class FB
	{
		public static bool IsInitialized { get; private set; }

		public static bool IsLoggedIn { get { return AccessToken.CurrentAccessToken != null; } }

		public static void Init()
		{
			IsInitialized = true;
		}

		// Logs the local user in and answers at once.
		public static void LogInWithReadPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null)
		{
			string userId = Environment.GetEnvironmentVariable("FACEBOOK_USER_ID");
			AccessToken.CurrentAccessToken = new AccessToken(string.IsNullOrEmpty(userId) ? "local-user" : userId);
			if (callback != null)
			{
				callback(new LoginResult());
			}
		}

		class LoginResult : ILoginResult
		{
		}
	}
}
