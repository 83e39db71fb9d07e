/*
 * A floor damage effect that arms itself first and strikes afterwards. The first collision with a
 * layer-0 object sets HurtType; only a later collision with a MonsterLayer object then spawns the
 * damage object, sound, particle and callback, as the base class does. Every instance joins a
 * static list shared by all instances, and that list caps live instances at 10 by destroying an
 * older one whenever an eleventh arrives.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using Client.Models.RuntimeDataStructure;

public class InFloorStartHurt : InFloorHurt
{
    private bool HurtType = false;
    /// <summary>
    /// Shared by every instance; Awake adds each new object and OnDestroy removes it.
    /// </summary>
    private static List<GameObject> totalObject = new List<GameObject>();

    void Awake()
    {
        totalObject.Add(gameObject);

        // The entry at index 1 is destroyed, not index 0. Example: with A to J listed, adding K
        // makes 11 entries and B is removed and destroyed, leaving A.
        if(totalObject.Count > 10){
            GameObject temp = totalObject[1];
            totalObject.RemoveAt(1); 
            Destroy(temp);
        }

        if (EffectPrefab != null && EffectObject == null)
        {
            EffectObject = EvtaRio.Library.GameObjectSpawner.Spawn(EffectPrefab, gameObject.transform);
        }

        // This assigns this class's OnMonsterEnter, which hides the base method, so the arming
        // logic applies.
        EnterCollision.EnterCallback = OnMonsterEnter;
    }

    protected void OnMonsterEnter(Collision pCollision)
    {
        // A monster contact before arming is ignored, and so is a layer-0 contact after arming.
        if(!HurtType && pCollision.collider.gameObject.layer == 0){
            HurtType = true;
        }else if(HurtType && pCollision.collider.gameObject.layer == LayerMask.NameToLayer("MonsterLayer")){
            GameObject hurt = EvtaRio.Library.GameObjectSpawner.Spawn(hurtObjectPrefab, null);
            DamageEffect effect = hurt.GetComponent<DamageEffect>();
            effect.SetDamage(weaponItemData);
            hurt.transform.position = EnterCollision.transform.position;
            EnterCollision.enabled = false;

            if (HurtAudio != HitMonster.Game.AudioName.NONE)
            {
                EvtaRio.Library.AudioController.Instance.PlaySound(HurtAudio.ToString());
            }

            if(ParticlePrefab != null)
            {
                GameObject particle = EvtaRio.Library.GameObjectSpawner.Spawn(ParticlePrefab, null, pCollision.contacts[0].point);

                var particleComponent = particle.GetComponentInChildren<ParticleSystem>();
                particleComponent.gameObject.AddComponent<ParticleSystemAutoDestroyer>();
                particleComponent.transform.position = new Vector3(pCollision.contacts[0].point.x  , pCollision.contacts[0].point.y , particleComponent.transform.position.z);
 
                particleComponent.gameObject.SetActive(true);
                particleComponent.Play();
            }

            if (HurtCallback!= null)
            {
                HurtCallback(pCollision);
            }
        }
    }

    void OnDestroy(){
        // When the capped-out instance is destroyed, it is already off the list, so this Remove
        // finds nothing.
        totalObject.Remove(gameObject);
    }
}
