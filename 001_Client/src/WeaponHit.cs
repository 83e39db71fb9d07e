/*
 * Pushes the Rigidbody it hits by ten times the relative velocity as an instant velocity change
 * that ignores mass. When _Destroy is set, it then destroys the weapon. After a push, later
 * collisions push nothing until Update has counted DelayHurt seconds.
 */
using UnityEngine;
using RootMotion.Dynamics;

public class WeaponHit : MonoBehaviour
{
    public float hurt;//武器傷害 
    public float Mass;

    public GameObject HitParticlePrefab; //命中效果
    public float DelayHurt;

    public MonsterHitDataType WeaponAttribute;
    public MonsterHitDataType WeaponDeadAttribute;
    ParticleSystem HitParticle;

    public bool _Destroy = true;

    float HurtTime;
    bool OnHurt=false;
    void OnCollisionEnter(Collision collision)
    {
        if(!OnHurt){
            OnHurt=true;
            Rigidbody rigidbody = collision.gameObject.GetComponent<Rigidbody>();
            if(rigidbody != null){
                rigidbody.AddForce(collision.relativeVelocity * 10, ForceMode.VelocityChange);
            }
        }

        if (_Destroy)
            Object.Destroy(gameObject);
    }

    void Update()
    {
        if (OnHurt)
        {
            HurtTime += Time.deltaTime;
            // With a DelayHurt of 0.5, the next push is allowed about half a second after the last
            // one.
            if (HurtTime >= DelayHurt)
            {
                HurtTime = 0.0f;
                OnHurt = false;
            }
        }
    }
}
