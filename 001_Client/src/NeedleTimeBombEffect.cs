/*
 * A time bomb built on DamageEffect. After BoomTime seconds it spawns BoomParticle. Then a
 * TimerManager timer waits 0.6 seconds, plays HurtAudio, launches eight needles from
 * createWeaponPrefab in a ring and destroys the bomb. hurtType makes the countdown fire only once.
 */
using System.Collections.Generic;
using HitMonster.Game;
using EvtaRio.Library;
using UnityEngine;
using Client.Models.RuntimeDataStructure;

public class NeedleTimeBombEffect : DamageEffect
{
    public float BoomTime;

    public GameObject BoomParticle;

    private float nowTime;
    private bool hurtType;

    private CountDownTimer delayBomb;

    [SerializeField]
    [Tooltip("觸發的武器Prefab")]
    private GameObject createWeaponPrefab;

    void Update()
    {
        if (hurtType)
        {
            return;
        }

        nowTime += Time.deltaTime;

        if (nowTime >= BoomTime)
        {
            // 產生火焰特效
            var _particleObject = GameObjectSpawner.Spawn(this.BoomParticle);
            _particleObject.transform.position = gameObject.transform.position;
            var particle = _particleObject.GetComponentInChildren<ParticleSystem>();
            particle.gameObject.AddComponent<ParticleSystemAutoDestroyer>();
            _particleObject.SetActive(true);

            delayBomb = new CountDownTimer(0.6f, () =>
            {
                if (this.HurtAudio != AudioName.None)
                {
                    AudioController.Instance.CreateAndPlaySound(this.HurtAudio.ToString());
                }

                // Index i selects both the rotation and the direction, so the loop must stay
                // within the eight entries of directionVector.
                for(var i = 0; i < 8; i++)
                {
                    CreateWeapon(i);
                }
                Destroy(gameObject);
            });
            MonoBehaviorSingleton<TimerManager>.Instance.AddHeartbeat(delayBomb);
            hurtType = true;
        }
    }

    void OnDestroy()
    {
        // Also runs after the timer's own Destroy call, which removes the finished timer from
        // TimerManager.
        MonoBehaviorSingleton<TimerManager>.Instance.RemoveHeartbeat(delayBomb);
        delayBomb = null;
    }

    private void CreateWeapon(int pRotate)
    {
        var directionVector = new List<Vector3>() {
            new Vector3(0, 1, 0),
            new Vector3(-0.5f, 0.5f, 0),
            new Vector3(-1, 0, 0),
            new Vector3(-0.5f, -0.5f, 0),
            new Vector3(0, -1, 0),
            new Vector3(0.5f, -0.5f, 0),
            new Vector3(1, 0, 0),
            new Vector3(0.5f, 0.5f, 0),
        };
        var weapon = GameObjectSpawner.Spawn(createWeaponPrefab);
        weapon.transform.localScale = new Vector3(6,6,6);
        weapon.transform.position = gameObject.transform.position;
        // i × 45 degrees about Z matches the direction table. For example, i = 0 is not rotated
        // and points up along (0, 1, 0), while i = 2 is turned 90 degrees and flies left along
        // (-1, 0, 0).
        weapon.transform.Rotate(new Vector3(0, 0, pRotate * 45));
        // Each needle carries this bomb's weapon data, so it hits with the same attack and
        // cooldown.
        weapon.GetComponent<DamageEffect>().SetDamage(weaponItemData);
        weapon.GetComponent<FlyingObject>().SetFlightDirection(directionVector[pRotate]);
    }
}
