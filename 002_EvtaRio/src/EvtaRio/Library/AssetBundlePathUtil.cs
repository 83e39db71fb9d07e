using UnityEngine;

namespace EvtaRio.Library
{
    public class AssetBundlePathUtil
    {
        private const string FILE_SERVER_URL = "fileserver.example";
        private const string ASSET_BUNDLE_ROOT = "/AssetBundles/";
        private const string IOS_BUNDLE_FOLDER = "/AssetBundles/iOS/";
        private const string ANDROID_BUNDLE_FOLDER = "/AssetBundles/Android/";

        private const string FILE_URI = "file://";
        private const string HTTP_URI = "http://";

        public static string GetAssetBundleRootPath(bool pIsLocalFile, string pFile)
        {
            if (pIsLocalFile)
            {
                Debug.LogError("Don't support load from local asset bundle on real device.");
            }

            var uri = GetAssetBundleURI(pIsLocalFile);
            var basicPath = GetAssetBundleBasePath(pIsLocalFile);
            var path = uri + basicPath + ASSET_BUNDLE_ROOT + pFile;            
            Debug.Log("Path: " + path);
            return path;
        }

        public static string GetAssetBundleFilePath(bool pIsLocalFile, string pFileName)
        {
            if (pIsLocalFile)
            {
                Debug.LogError("Don't support load from local asset bundle on real device.");
            }

            var uri = GetAssetBundleURI(pIsLocalFile);
            var basicPath = GetAssetBundleBasePath(pIsLocalFile);
            var folder = GetAssetBundleFolder();                        
            var path = uri + basicPath + folder + pFileName;
            Debug.Log("Path: " + path);
            return path;
        }

        private static string GetAssetBundleURI(bool pIsLocalFile)
        {
            if (pIsLocalFile)
            {
                return FILE_URI;
            }

            return HTTP_URI;
        }

        private static string GetAssetBundleBasePath(bool pIsLocalFile)
        {
            if (pIsLocalFile)
            {
                return Application.dataPath;
            }

            return FILE_SERVER_URL;
        }

        /// <summary>
        /// The runtime platform is not consulted.
        /// </summary>
        private static string GetAssetBundleFolder()
        {
                return ANDROID_BUNDLE_FOLDER;            
        }
    }
}
