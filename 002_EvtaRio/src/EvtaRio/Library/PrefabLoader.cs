/*
 * Keeps one spawned instance of a prefab under this object: SetPrefab destroys the previous
 * instance, spawns the new one through GameObjectSpawner with this transform and Vector3.zero,
 * activates it and reports it to SpawnFinishedCallback.
 */
using UnityEngine;

namespace EvtaRio.Library
{
    public class PrefabLoader : MonoBehaviour
    {        
        [SerializeField]
        private GameObject Prefab;
        private GameObject gobjTemp;

        public System.Action<GameObject> SpawnFinishedCallback;

        public void SetPrefab(GameObject pPrefab)
        {
            this.Prefab = pPrefab;
            OnRestart();
        }

        private void OnRestart()
        {
            if(this.gobjTemp != null)
            {
                Destroy(this.gobjTemp);
            }            
            
            this.gobjTemp = GameObjectSpawner.Spawn(Prefab, transform, Vector3.zero);
            this.gobjTemp.SetActive(true);
            
            if(SpawnFinishedCallback != null)
            {
                SpawnFinishedCallback(gobjTemp);
            }
        }
    }
}
