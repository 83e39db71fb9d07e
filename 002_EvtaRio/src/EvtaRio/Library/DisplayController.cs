/*
 * Switches groups of GameObjects on and off by integer key, with the groups set in the Inspector
 * as key and object-array pairs. Awake copies them into a dictionary that every public method
 * reads. DeactivateMismatch turns off the old group's objects except those the new group also
 * contains, so shared objects do not flicker while switching.
 */
using System.Collections.Generic;
using UnityEngine;

namespace EvtaRio.Library
{
    public class DisplayController : MonoBehaviour
    {
        [System.Serializable]
        public struct DisplayHandler
        {
            public int Key;
            public GameObject[] DisplayObjects;
        }

        [SerializeField]
        private DisplayHandler[] Handlers;

        private Dictionary<int, GameObject[]> handlerDictionary;

        void Awake()
        {
            handlerDictionary = new Dictionary<int, GameObject[]>();
            if (Handlers == null || Handlers.Length == 0)
            {
                return;
            }
            for (int index = 0; index < Handlers.Length; ++index)
            {
                // Dictionary.Add throws ArgumentException if two handlers share a key.
                handlerDictionary.Add(Handlers[index].Key, Handlers[index].DisplayObjects);
            }
        }

        public void SetActive(int pKey, bool pValue)
        {
            // Unknown keys are ignored.
            if (handlerDictionary.ContainsKey(pKey))
            {
                SetActive(handlerDictionary[pKey], pValue);
            }
        }

        public void DeactivateAll()
        {
            Dictionary<int, GameObject[]>.ValueCollection.Enumerator iterator = handlerDictionary.Values.GetEnumerator();
            while (iterator.MoveNext())
            {
                SetActive(iterator.Current, false);
            }
        }

        /// <summary>
        /// This method only deactivates; turning on the new group is left to the caller. For
        /// example, old {A, B} and new {B, C} turns off A and leaves B and C as they are.
        /// </summary>
        public void DeactivateMismatch(int pOldKey, int pNewKey)
        {
            GameObject[] oldDisplayObjects = GetDisplayObjects(pOldKey);
            GameObject[] newDisplayObjects = GetDisplayObjects(pNewKey);
            if (oldDisplayObjects != null)
            {
                for (int index = 0; index < oldDisplayObjects.Length; ++index)
                {
                    GameObject displayObject = oldDisplayObjects[index];
                    // The comparison is by object reference, so a cloned object does not count as
                    // shared. Destroyed objects are skipped, as in the group helper below.
                    if (displayObject == null || IsMatch(displayObject, newDisplayObjects))
                    {
                        continue;
                    }
                    displayObject.SetActive(false);
                }
            }
        }

        private GameObject[] GetDisplayObjects(int pKey)
        {
            if (handlerDictionary.ContainsKey(pKey))
            {
                return handlerDictionary[pKey];
            }
            return null;
        }

        private bool IsMatch(GameObject pDisplayObject, GameObject[] pComparisonObjects)
        {
            if (pComparisonObjects != null)
            {
                for (int index = 0; index < pComparisonObjects.Length; ++index)
                {
                    if (pDisplayObject == pComparisonObjects[index])
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        private void SetActive(GameObject[] pDisplayObjects, bool pValue)
        {
            // Null or empty groups do nothing, and null entries are skipped, so destroyed objects
            // left in a group do not stop the loop.
            if (pDisplayObjects == null || pDisplayObjects.Length == 0)
            {
                return;
            }
            for (int index = 0; index < pDisplayObjects.Length; ++index)
            {
                if (pDisplayObjects[index] != null)
                {
                    pDisplayObjects[index].SetActive(pValue);
                }
            }
        }
    }
}
