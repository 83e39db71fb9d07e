/*
 * Creates pCount copies of the cell prefab under CellRoot through GameObjectSpawner at zero
 * position, activates each one and returns them in creation order. A count of 0 returns an empty
 * array, and a negative count throws when the array is allocated.
 */
using EvtaRio.Library;
using UnityEngine;

namespace EvtaRio.Library
{
    public class GridCellSpawner : MonoBehaviour
    {
        [SerializeField]
        private Transform CellRoot;
        [SerializeField]
        private GameObject CellPrefab;

        public GameObject[] Spawn(int pCount)
        {
            GameObject[] _resultArr = new GameObject[pCount];

            for (int i = 0; i < pCount; i++)
            {
                GameObject _obj = GameObjectSpawner.Spawn(CellPrefab, CellRoot, Vector3.zero);
                _obj.SetActive(true);
                _resultArr[i] = _obj;
            }

            return _resultArr;
        }
    }
}
