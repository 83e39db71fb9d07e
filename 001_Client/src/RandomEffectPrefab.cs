/*
 * On Awake, replaces the DamageEffect's effect visual with one prefab picked uniformly from
 * EffectPrefabs and parents it to this object; a null or empty list leaves the current visual
 * alone.
 */
using System.Collections.Generic;
using UnityEngine;

public class RandomEffectPrefab : MonoBehaviour {
    [SerializeField]
    private List<GameObject> EffectPrefabs;

    [SerializeField]
    private DamageEffect damageEffect;

    private void Awake()
    {
        if(EffectPrefabs != null && EffectPrefabs.Count > 0)
        {
            if (damageEffect.EffectObject != null)
                Destroy(damageEffect.EffectObject);

            damageEffect.EffectObject = EvtaRio.Library.GameObjectSpawner.Spawn(EffectPrefabs[Random.Range(0, EffectPrefabs.Count)], gameObject.transform);
        }
    }
}
