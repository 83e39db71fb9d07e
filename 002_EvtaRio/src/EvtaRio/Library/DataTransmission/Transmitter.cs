/*
 * Base for transports: a subclass sends a request object and returns the raw reply text, running
 * its coroutines on the MonoBehaviour given to SetCoroutineRunner.
 */
using System;
using UnityEngine;

namespace EvtaRio.Library.DataTransmission
{
    public abstract class Transmitter
    {
        protected MonoBehaviour coroutineRunner { get; private set; }
        public void SetCoroutineRunner(MonoBehaviour pBehaviour)
        {
            coroutineRunner = pBehaviour;
        }

        public abstract void SendThenReceive(object pRequest, Action<string> pResponseTextCallback);
    }
}
