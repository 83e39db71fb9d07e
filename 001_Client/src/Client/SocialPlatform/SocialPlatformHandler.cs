/*
 * Holds one static ISocialPlatform instance, created on first use and shared by all callers.
 */
using UnityEngine;
using Client.Models;

namespace Client.SocialPlatform
{
    public class SocialPlatformHandler
    {
        public static ISocialPlatform SocialPlatform = new FacebookPlatform();

        public SocialPlatformHandler()
        {
        }
    }
}
