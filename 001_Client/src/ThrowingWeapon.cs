/*
 * Stops a thrown weapon when DamageEffect reports it hurt the monster: flight and physics stop and
 * its box colliders become triggers. Without an effect prefab the weapon stays stuck in the hit
 * object. With one, the effect is spawned on the hit object at the first contact point and the
 * weapon is removed.
 */
using UnityEngine;

public class ThrowingWeapon : MonoBehaviour
{
    [SerializeField] private DamageEffect DamageEffect;
    [SerializeField] private FlyingObject FlyingObject;
    [SerializeField] private GameObject inMonsterEffectPrefab = null;

    private BoxCollider[] boxColliders;

    private void Awake()
    {
        DamageEffect.HurtCallback = OnMonsterHurt;
        // Cached once in Awake, so box colliders added later aren't switched by
        // DeactivateCollision.
        boxColliders = GetComponentsInChildren<BoxCollider>();
    }

    private void OnMonsterHurt(Collision pCollision)
    {
        if (FlyingObject != null)
        {
            FlyingObject.enabled = false;
        }

        var rigidbodys = gameObject.GetComponentsInChildren<Rigidbody>();
        foreach (var rigidbody in rigidbodys)
        {
            rigidbody.useGravity = false;
            rigidbody.isKinematic = true;
        }

        DeactivateCollision();

        if (inMonsterEffectPrefab == null)
        {
            // Parenting to the hit transform makes the frozen weapon follow what it struck.
            transform.parent = pCollision.transform;
        }
        else
        {
            var go = Instantiate(inMonsterEffectPrefab, pCollision.transform, true);
            // Uses the first contact, so the collision must report at least one contact point.
            go.transform.position = pCollision.contacts[0].point;

            var ps = go.GetComponentInChildren<ParticleSystem>();
            if (ps != null)
            {
                ps.gameObject.AddComponent<ParticleSystemAutoDestroyer>();
                ps.Play();
            }

            Destroy(this.gameObject);
        }
    }

    private void DeactivateCollision()
    {
        for (int i = 0; i < boxColliders.Length; i++)
        {
            boxColliders[i].isTrigger = true;
        }
    }
}
