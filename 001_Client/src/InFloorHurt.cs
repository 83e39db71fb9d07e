/*
 * A damage effect that waits for its EnterCollision to report a contact, then spawns a separate
 * damage object at the collider's position and hands it this effect's weapon data. On that contact
 * it also plays the hurt sound, spawns a particle at the first contact point, and calls
 * HurtCallback. It disables EnterCollision on the same contact.
 */
using UnityEngine;
using UnityEngine.Events;
using Client.Models.RuntimeDataStructure;

public class InFloorHurt : DamageEffect
{
    [SerializeField]
    protected GameObject hurtObjectPrefab;

    void Awake()
    {
        // The effect object is spawned under this transform only when a prefab is set and none
        // exists yet.
        if (EffectPrefab != null && EffectObject == null)
        {
            EffectObject = EvtaRio.Library.GameObjectSpawner.Spawn(EffectPrefab, gameObject.transform);
        }

        EnterCollision.EnterCallback = OnMonsterEnter;
    }

    protected void OnMonsterEnter(Collision pCollision)
    {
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
            // The particle is spawned with no parent at the first contact point; its z is then
            // restored so only x and y follow the contact.
            GameObject particle = EvtaRio.Library.GameObjectSpawner.Spawn(ParticlePrefab, null, pCollision.contacts[0].point);

            var particleComponent = particle.GetComponentInChildren<ParticleSystem>();
            // An auto-destroy component is added to each spawned particle, so no reference to it
            // is kept here.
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
