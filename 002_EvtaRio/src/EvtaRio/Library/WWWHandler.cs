/*
 * Downloads a file with the WWW API and reports it as text or as raw bytes. Connect and
 * ConnectBinary differ only in that flag; both run ConnectRoutine through CoroutineHandler on this
 * singleton, which waits frame by frame until the download finishes. On success pConnectSuccess
 * receives a WWWFileInfo; on an error or an empty download the URL and error are logged and
 * pDisconnectCallback runs.
 */
using UnityEngine;
using System;
using System.Collections;

namespace EvtaRio.Library
{
    /// <summary>
    /// In text mode Text and the downloaded byte count are filled; in binary mode Bytes is filled,
    /// Size is taken from the array and Text stays empty.
    /// </summary>
    public struct WWWFileInfo
    {
        public WWWFileInfo(string pText, int pSize)
        {
            Text = pText;
            Bytes = null;
            Size = pSize;
        }

        public WWWFileInfo(byte[] pBytes)
        {
            Text = string.Empty;
            Bytes = pBytes;
            Size = pBytes.Length;
        }

        public string Text { get; private set; }
        public byte[] Bytes { get; private set; }
        public int Size { get; private set; }
    }
    
    public class WWWHandler : MonoBehaviorSingleton<WWWHandler>
    {
        public void Connect(string pUrl, System.Action<WWWFileInfo> pConnectSuccess, Action pDisconnectCallback)
        {            
            CoroutineHandler.RunCoroutine(this, ConnectRoutine(pUrl, false, pConnectSuccess, pDisconnectCallback));
        }

        public void ConnectBinary(string pUrl, System.Action<WWWFileInfo> pConnectSuccess, Action pDisconnectCallback)
        {
            CoroutineHandler.RunCoroutine(this, ConnectRoutine(pUrl, true, pConnectSuccess, pDisconnectCallback));
        }

        private IEnumerator ConnectRoutine(string pUrl, bool isBinary, System.Action<WWWFileInfo> pConnectSuccess, Action pDisconnectCallback)
        {
            // The URL is escaped first, so spaces and similar characters in file names are
            // percent-encoded.
            var fileStreaming = new WWW(Uri.EscapeUriString(pUrl));
            while (!fileStreaming.isDone)
            {
                yield return null;
            }

            // A zero-byte download counts as a failure even when no error is reported.
            if (string.IsNullOrEmpty(fileStreaming.error) && fileStreaming.bytesDownloaded != 0)
            {
                if (pConnectSuccess != null)
                {
                    WWWFileInfo fileInfo = isBinary ? new WWWFileInfo(fileStreaming.bytes)
                        : new WWWFileInfo(fileStreaming.text, fileStreaming.bytesDownloaded);
                    pConnectSuccess(fileInfo);
                }                
            }
            else
            {
                Debug.LogError("Connect to " + fileStreaming.url + ", Result: " + fileStreaming.error);
                if (pDisconnectCallback != null)
                {
                    pDisconnectCallback();
                }                
            }
            fileStreaming.Dispose();
        }
    }
}
