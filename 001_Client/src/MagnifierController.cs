/*
 * While magnifierObj is active, casts a ray from the main camera through the screen position of
 * magnifierCamera. It hits the monster whenever that ray lands on the monster layer and the damage
 * cooldown has passed. Start reads the cooldown once from the DamageEffect, and nowDamageTime
 * counts up to it.
 */
using Client.Models.RuntimeDataStructure;
using HitMonster.Feature;
using UnityEngine;

public class MagnifierController : MonoBehaviour {
    public DamageEffect damageEffect;
    public GameObject magnifierObj;
    public Camera magnifierCamera;

    private float damageCD;
    private float nowDamageTime;
    private RaycastHit raycastHit;

    // Use this for initialization
    void Start () {
        if(damageEffect != null)
        {
            damageCD = damageEffect.GetDamageCD();
        }
    }
	
	// Update is called once per frame
	void Update () {
        if (!magnifierObj.activeSelf) return;

        // The counter stops at the cooldown, so after a long gap a hit fires at once, and
        // resetting nowDamageTime to 0 starts the wait again.
        if (nowDamageTime < damageCD)
        {
            nowDamageTime += Time.deltaTime;
        }

        if(Rays() && nowDamageTime >= damageCD && raycastHit.collider.gameObject.layer == LayerMask.NameToLayer("MonsterLayer"))
        {
            nowDamageTime = 0;

            if (damageEffect.GetHurtAudio() != HitMonster.Game.AudioName.Null)
                EvtaRio.Library.AudioController.Instance.CreateAndPlaySound(damageEffect.GetHurtAudio().ToString());

            HitUtility.Hit(raycastHit.point, damageEffect.GetWeaponItemData(), raycastHit.collider.gameObject, damageEffect.GetParticlePrefab(), true);
        }
    }

    private bool Rays()
    {
        Ray ray = Camera.main.ScreenPointToRay(Camera.main.WorldToScreenPoint(magnifierCamera.transform.position));

        Debug.Log(ray.origin);

        Debug.DrawRay(ray.origin, ray.direction * 100, Color.blue, 4);

        return Physics.Raycast(ray.origin, ray.direction, out raycastHit);
    }
}
