/*
 * Installs a transport on the shared TransmissionHandler chosen by the mode, then creates a DES
 * cryptography handler. Http gets an HTTPHandler whose site map points the cloud server type at
 * the master server address. Mock gets a TransmissionMocker parented to the handler's own
 * GameObject. Any other mode installs no transmitter, but cryptography is still created.
 */
using EvtaRio.Library;
using EvtaRio.Library.Cryptography;
using EvtaRio.Library.DataTransmission;
using System.Collections.Generic;
using UnityEngine;

namespace Client.Network
{
    #region NetworkFactory

    public class NetworkFactory
    {
        private const string MASTER_SERVER_URI = "http://play-node.example/";

        public static void Manufacture(TransmissionMode pMode)
        {
            switch (pMode)
            {
                case TransmissionMode.Http:
                    {
                        // The key is the int value of ServerType.Cloud, so lookups must use that
                        // integer.
                        Dictionary<int, string> websiteDictionary = new Dictionary<int, string>
                        {
                            {(int)ServerType.Cloud, MASTER_SERVER_URI }
                        };

                        HTTPHandler transmitter = new HTTPHandler();
                        transmitter.SetWebSiteDictionary(websiteDictionary);
                        TransmissionHandler.Instance.DoInitialization(pMode, transmitter);
                    }
                    break;

                case TransmissionMode.Mock:
                    {
                        GameObject parent = TransmissionHandler.Instance.gameObject;
                        TransmissionMocker transmitter = new TransmissionMocker();
                        transmitter.SetParentObject(parent);
                        TransmissionHandler.Instance.DoInitialization(pMode, transmitter);
                    }
                    break;
            }

            // Runs after the switch whatever the mode.
            CryptographyHandler.CreateInstance(CryptographyType.DES);
        }
    }

    #endregion NetworkFactory
}
