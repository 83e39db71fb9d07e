/*
 * Logs the player in through the Facebook SDK with the public_profile read permission and passes
 * the logged-in user's id to the caller's callback. The callback gets null instead when the SDK is
 * not initialized yet or the login ends with no user logged in. DoInitialization starts the SDK
 * and must come first.
 */
using UnityEngine;
using System.Collections.Generic;
using Facebook.Unity;

namespace Client.SocialPlatform
{
    public class FacebookPlatform : ISocialPlatform
    {
        private System.Action<string> logInResultCallback;

        public FacebookPlatform() { }

        public void DoInitialization()
        {
            FB.Init();
        }

        public void LogIn(System.Action<string> pLogInResultCallback)
        {
            if (!FB.IsInitialized)
            {
                Debug.LogError("FB is not initialized!");
                if (pLogInResultCallback != null)
                {
                    pLogInResultCallback(null);
                }
                return;
            }

            // Kept in a field because the SDK answers later through OnLogInResult. A second LogIn
            // before that answer replaces it, so only the latest caller hears the result.
            logInResultCallback = pLogInResultCallback;

            List<string> permissions = new List<string>();
            permissions.Add("public_profile");

            FB.LogInWithReadPermissions(permissions, OnLogInResult);
        }

        private void OnLogInResult(IResult result)
        {
            if (FB.IsLoggedIn)
            {
                AccessToken accessToken = AccessToken.CurrentAccessToken;
                NotifyLogInResult(accessToken.UserId);
            }
            else
            {
                NotifyLogInResult(null);
            }
        }

        private void NotifyLogInResult(string pSocialPlatformId)
        {
            if (logInResultCallback != null)
            {
                logInResultCallback(pSocialPlatformId);
            }
        }
    }
}
