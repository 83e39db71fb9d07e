/*
 * Delays an explosion. Update counts scaled time up to BoomTime, then, once, plays HurtAudio,
 * spawns BoomParticle where the model is, removes the model's Rigidbody, turns on the damage
 * collider's object and destroys the whole object half a second later. The hurtType flag keeps the
 * explosion from firing again in the frames before that destruction.
 */
using System.Collections.Generic;
using HitMonster.Game;
using EvtaRio.Library;
using UnityEngine;

public class BoomEffect : MonoBehaviour
{
    public float BoomTime;

    public GameObject BoomParticle;

    [SerializeField]
    private Collider BoomCollider;

    [SerializeField]
    private Rigidbody ModelRigidbody;

    [SerializeField]
    protected AudioName HurtAudio;

    [SerializeField]
    protected AudioName CreateAudio;

    private float nowTime;
    private bool hurtType;


    void Awake()
    {
        // The collider's object stays off until the explosion, so nothing is hit during the
        // countdown.
        BoomCollider.gameObject.SetActive(false);
    }

    private void Start()
    {
        if (this.CreateAudio != AudioName.None)
        {
            AudioController.Instance.PlaySound(this.CreateAudio.ToString());
        }
    }

    void Update()
    {
        if (hurtType)
        {
            return;
        }
        
        nowTime += Time.deltaTime;

        if (nowTime >= BoomTime)
        {
            // 音效
            if (this.HurtAudio != AudioName.None)
            {
                AudioController.Instance.PlaySound(this.HurtAudio.ToString());
            }
            // 產生火焰特效
            var _particleObject = GameObjectSpawner.Spawn(this.BoomParticle);
            // The Rigidbody may have carried the model away from this object's root, so its
            // position is used when one is assigned.
            if (ModelRigidbody != null)
            {
                _particleObject.transform.position = ModelRigidbody.gameObject.transform.position;
            }
            else
            {
                _particleObject.transform.position = gameObject.transform.position;
            }
            var particle = _particleObject.GetComponentInChildren<ParticleSystem>();
            particle.gameObject.AddComponent<ParticleSystemAutoDestroyer>();
            _particleObject.SetActive(true);
            // 移除剛體
            if (ModelRigidbody != null)
            {
                Destroy(ModelRigidbody);
            }
            BoomCollider.gameObject.SetActive(true);
            hurtType = true;
            StartCoroutine(DestroyGameObject());
        }
    }

    private System.Collections.IEnumerator DestroyGameObject()
    {
        // The damage collider stays active for these 0.5 seconds before everything is removed.
        yield return new WaitForSeconds(0.5f);
        Destroy(gameObject);
    }
}
