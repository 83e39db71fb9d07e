/*
 * Contract for a social platform: initialize first, then log in asynchronously.
 */
using System;

namespace Client.SocialPlatform {
    public interface ISocialPlatform
    {
        void DoInitialization();
        void LogIn(Action<string> pLogInResultCallback);
    }
}
