/*
 * Starts a coroutine on the given MonoBehaviour only while the application is playing; in the
 * editor outside play mode the routine never runs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace EvtaRio.Library
{
    public class CoroutineHandler
    {
        public static void RunCoroutine(MonoBehaviour pRuntimeRunner, IEnumerator pRoutine)
        {
            if (Application.isPlaying)
            {
                pRuntimeRunner.StartCoroutine(pRoutine);
            }
        }
    }
}
