/*
 * Singleton entry point for server calls: DoInitialization stores the mode and transport and makes
 * this component the transport's coroutine runner, and SendThenReceive turns the raw reply into
 * the expected type.
 */
using Newtonsoft.Json;
using System;
using UnityEngine;

namespace EvtaRio.Library.DataTransmission
{
    public class TransmissionHandler : MonoBehaviorSingleton<TransmissionHandler>
    {
        public TransmissionMode Mode { get; private set; }
        public Transmitter Transmitter { get; private set; }

        public void DoInitialization(TransmissionMode pMode, Transmitter pTransmitter)
        {
            this.Mode = pMode;
            this.Transmitter = pTransmitter;
            this.Transmitter.SetCoroutineRunner(this);
        }

        public void SendThenReceive<TExpectedResponse>(object pRequest, Action<TExpectedResponse> pReceivedCallback)
        {            
            Transmitter.SendThenReceive(pRequest, (pResponseText) =>
            {
                // With HTTPHandler this runs only for a 200 reply.
                var expectedResponse = JsonConvert.DeserializeObject<TExpectedResponse>(pResponseText);
                pReceivedCallback(expectedResponse);
            });
        }        
    }
}
