/*
 * Chooses where a prefab is loaded from; RESOURCES passes the sub-path, prefab name and completion
 * callback to the ResourceAsyncLoader singleton.
 */
using System;
using UnityEngine;

namespace EvtaRio.Library
{
    public class ResourceLoader
    {
        public enum LoadMode
        {
            RESOURCES,
            ASSET_BUNDLE,
        }

        public static void LoadFrom(LoadMode pMode, string pSubPath, string pPrefab, Action<string, UnityEngine.Object> pLoadFinished)
        {
            if(pMode == LoadMode.RESOURCES)
            {
                MonoBehaviorSingleton<ResourceAsyncLoader>.Instance.Load(pSubPath, pPrefab, pLoadFinished);
            }
            else if (pMode == LoadMode.ASSET_BUNDLE)
            {
                throw new NotSupportedException();
            }
        }
    }
}
