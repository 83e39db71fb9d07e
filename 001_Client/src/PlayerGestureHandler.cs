/*
 * Turns player gestures into weapon spawns. Each handler asks the WeaponManager for the weapon
 * registered under its spawn timing and spawns a copy through GameObjectSpawner. It passes the
 * copy the template's damage data, places and orients it from the hit point or swipe ends, then
 * starts a cooldown. CreateType is the shared gate: CreatWeaponCD closes it, a countdown timer of
 * CreateCD reopens it, and OnChangeWeapon reopens it at once. The gate is checked before each
 * guarded spawn, so the first spawn in a handler blocks the later guarded spawns in the same call.
 */
using System;
using Client;
using Client.Models;
using GameSettingData = Client.Models.GameSettingData;
using Client.Models.RuntimeDataStructure;
using UnityEngine;
using EvtaRio.Library;
using Library = EvtaRio.Library;
using Object = UnityEngine.Object;
using HitMonster.Feature;
using HitMonster.Game.Monster;
using Client.Event;

public class PlayerGestureHandler
{
    /// <summary>
    /// The pending cooldown timer, or null once its callback has run.
    /// </summary>
    private Library.Timer timer;
    /// <summary>
    /// Cooldown length passed to each new CountDownTimer; set by OnChangeWeapon.
    /// </summary>
    public float CreateCD;

    /// <summary>
    /// True while a spawn is allowed; false from CreatWeaponCD until its timer fires or
    /// OnChangeWeapon runs.
    /// </summary>
    bool CreateType = true;

    public void OnClickMonster( RaycastHit pHit, WeaponManager pWeaponManager )
    {
        GameObject weapon = pWeaponManager.GetWeapon(GameSettingData.SpawnTiming.CLICK_MONSTER);

        if ( weapon != null && CreateType ) {
            GameObject spawnObject = GameObjectSpawner.Spawn(weapon);
            spawnObject.SetActive(true);
            if ( weapon.GetComponent<DamageEffect>() != null )
            {
                spawnObject.GetComponent<DamageEffect>().SetDamage(weapon.GetComponent<DamageEffect>().GetWeaponItemData());
            }

            // Closing the gate here means that when this block spawns, the
            // CLICK_MONSTER_AND_CLICK_SPACE block below is skipped for the same click.
            CreatWeaponCD();

            spawnObject.transform.position = pHit.point;
            Rigidbody rigidbody = spawnObject.GetComponent<Rigidbody>();
            if (rigidbody != null)
            {
                // The mass comes from the player's current weapon data, not from the spawned
                // prefab.
                rigidbody.mass = (float)Singleton<GamePlayData>.Instance.playerController.WeaponData.Mass;

                Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                // LookRotation(dir) * back is the reverse of the click ray. The object therefore
                // gains one unit of velocity back toward the camera along that ray, whatever its
                // mass.
                rigidbody.AddForce(Quaternion.LookRotation(ray.direction) * Vector3.back, ForceMode.VelocityChange);
            }
        }


        weapon = pWeaponManager.GetWeapon(GameSettingData.SpawnTiming.CLICK_MONSTER_AND_CLICK_SPACE);

        if (weapon != null && CreateType)
        {
            GameObject spawnObject = GameObjectSpawner.Spawn(weapon);
            spawnObject.SetActive(true);
            if (weapon.GetComponent<DamageEffect>() != null)
            {
                spawnObject.GetComponent<DamageEffect>().SetDamage(weapon.GetComponent<DamageEffect>().GetWeaponItemData());
            }

            CreatWeaponCD();
            // Non-floor effects appear at the hit point with depth fixed at 0.5. Floor effects
            // keep x and that depth but have y set to 0.
            if (spawnObject.GetComponent<DamageEffect>().EffectInFloor == false)
            {
                Vector3 Position = pHit.point;
                Position.z = 0.5f;
                spawnObject.transform.position = Position;
                spawnObject.GetComponent<DamageEffect>().AutoRotation();
            }
            else
            {
                Vector3 Position = pHit.point;
                Position.z = 0.5f;
                spawnObject.transform.position = new Vector3(Position.x, 0, Position.z) ;
                spawnObject.GetComponent<DamageEffect>().AutoRotation();
            }
        }

    }
    public void OnClickSpace(RaycastHit pHit, WeaponManager pWeaponManager)
    {
        GameObject weapon = pWeaponManager.GetWeapon(GameSettingData.SpawnTiming.CLICK_SPACE);
        if (weapon != null && CreateType)
        {
            GameObject spawnObject = GameObjectSpawner.Spawn(weapon);
            // Copies the template's scale onto the copy, which the other handlers here don't do.
            spawnObject.transform.localScale = weapon.transform.localScale;
            spawnObject.SetActive(true);
            if (weapon.GetComponent<DamageEffect>() != null)
            {
                spawnObject.GetComponent<DamageEffect>().SetDamage(weapon.GetComponent<DamageEffect>().GetWeaponItemData());
            }

            CreatWeaponCD();

            Vector3 position = pHit.point;
            // Space clicks put the copy at depth 0 rather than the 0.5 used by the shared-timing
            // block.
            position.z = 0f;
            spawnObject.transform.position = position;

        }

        weapon = pWeaponManager.GetWeapon(GameSettingData.SpawnTiming.CLICK_MONSTER_AND_CLICK_SPACE);

        if (weapon != null && CreateType)
        {
            GameObject spawnObject = GameObjectSpawner.Spawn(weapon);
            spawnObject.SetActive(true);
            if (weapon.GetComponent<DamageEffect>() != null)
            {
                spawnObject.GetComponent<DamageEffect>().SetDamage(weapon.GetComponent<DamageEffect>().GetWeaponItemData());
            }

            CreatWeaponCD();
            if (spawnObject.GetComponent<DamageEffect>().EffectInFloor == false)
            {
                Vector3 Position = pHit.point;
                Position.z = 0.5f;
                spawnObject.transform.position = Position;
                spawnObject.GetComponent<DamageEffect>().AutoRotation();
            }
            else
            {
                Vector3 Position = pHit.point;
                Position.z = 0.5f;
                // When CreateInMonster is set, x follows the monster's puppetMasterRoot instead of
                // the click, while y and depth follow the floor rule.
                spawnObject.transform.position = new Vector3(spawnObject.GetComponent<DamageEffect>().CreateInMonster ? MonsterController.Instance.puppetMasterRoot.transform.position.x : Position.x , 0, Position.z);
                spawnObject.GetComponent<DamageEffect>().AutoRotation();
            }
        }
    }
    public void OnHoldDownSpace( RaycastHit pHit, Vector3 pTargetWorldPosition, WeaponManager pWeaponManager )
    {
        GameObject weapon = pWeaponManager.GetWeapon(GameSettingData.SpawnTiming.HOLD_DOWN_SPACE);
        if ( weapon != null && CreateType)
        {
            GameObject spawnObject = GameObjectSpawner.Spawn(weapon);
            spawnObject.SetActive(true);
            if (weapon.GetComponent<DamageEffect>() != null)
            {
                spawnObject.GetComponent<DamageEffect>().SetDamage(weapon.GetComponent<DamageEffect>().GetWeaponItemData());
            }

            CreatWeaponCD();

            Vector3 position = pHit.point;
            position.z = 0f;
            spawnObject.transform.position = position;

            // Turns the copy's local up axis toward the held target position.
            this.InverseRotationFromPosition( spawnObject, pTargetWorldPosition );
            // This reads the quaternion's z component, not an Euler angle. For the pure z rotation
            // just set, z is positive when the target lies left of local up, and those copies are
            // flipped by 180 degrees about x and z.
            if (spawnObject.transform.rotation.z > 0)
            {
                spawnObject.transform.Rotate(180, 0, 180);
            }
        }
        else
        {
            //drag weapon code
            weapon = pWeaponManager.GetWeapon(GameSettingData.SpawnTiming.CHANGE_WEAPON);
            // This branch also runs when a hold-down weapon exists but the cooldown is active. A
            // hold during cooldown can therefore start a drag if a CHANGE_WEAPON weapon is
            // registered.
            if (weapon != null)
            {
                EventCenter.Notify(GameEvent.GAME_PLAY_START_DRAG_WEAPON);
            }
        }
    }

    public void OnSwipe( WeaponManager pWeaponManager, Vector3 pStartWorldPosition, Vector3 pEndWorldPosition )
    {

        GameObject weapon = pWeaponManager.GetWeapon(GameSettingData.SpawnTiming.SWIPED);
        if ( weapon != null  && CreateType)
        {
            // There are two independent branches: a DamageEffect weapon flies along the swipe, and
            // a CrossbowEffect weapon is given its start, damage and direction. The crossbow
            // branch does not recheck CreateType, so a weapon with both components spawns twice
            // per swipe.
            if ( weapon.GetComponent<DamageEffect>() != null)
            {
                Object.Destroy(weapon.GetComponent<DamageEffect>().EffectObject);
                GameObject spawnObject = GameObjectSpawner.Spawn(weapon);
                spawnObject.SetActive(true);
                if (weapon.GetComponent<DamageEffect>() != null)
                {
                    spawnObject.GetComponent<DamageEffect>().SetDamage(weapon.GetComponent<DamageEffect>().GetWeaponItemData());
                }

                CreatWeaponCD();

                // Both ends get the same depth, so the direction below lies in the x-y plane.
                pStartWorldPosition.z = 0.2f;
                pEndWorldPosition.z = 0.2f;

                spawnObject.transform.position = pStartWorldPosition;
                this.InverseRotationFromPosition( spawnObject, pEndWorldPosition );
                FlyingObject flyingObject = spawnObject.GetComponent<FlyingObject>();
                if ( flyingObject != null )
                {
                    // The normalized swipe vector; a zero-length swipe normalizes to a zero
                    // direction.
                    flyingObject.SetFlightDirection( ( pEndWorldPosition - pStartWorldPosition ).normalized );
                }
            }
            if (weapon.GetComponent<CrossbowEffect>() != null)
            {
                GameObject spawnObject = GameObjectSpawner.Spawn(weapon);
                spawnObject.SetActive(true);
                if (weapon.GetComponent<DamageEffect>() != null)
                {
                    spawnObject.GetComponent<DamageEffect>().SetDamage(weapon.GetComponent<DamageEffect>().GetWeaponItemData());
                }

                CreatWeaponCD();

                pStartWorldPosition.z = 0.2f;
                pEndWorldPosition.z = 0.2f;

                spawnObject.transform.position = pStartWorldPosition;
                this.InverseRotationFromPosition(spawnObject, pEndWorldPosition);
                // Damage data is built from the player's current weapon and upgrade data, not read
                // from the template's DamageEffect.
                WeaponItemData mWeaponItemData = new WeaponItemData(Singleton<GamePlayData>.Instance.playerController.WeaponData, Singleton<GamePlayData>.Instance.playerController.WeaponUpgradeData);
                spawnObject.GetComponent<CrossbowEffect>().SetDamageEffect(pStartWorldPosition, mWeaponItemData, (pEndWorldPosition - pStartWorldPosition).normalized);
            }
        }
    }
    
    /// <summary>
    /// Closes the gate and schedules its reopening. The callback also unregisters its own timer and
    /// clears the field, so a later OnChangeWeapon finds nothing pending.
    /// </summary>
    void CreatWeaponCD()
    {
        CreateType = false;

        timer = new CountDownTimer( CreateCD, () =>
        {
            CreateType = true;
            MonoBehaviorSingleton<TimerManager>.Instance.RemoveHeartbeat(this.timer);
            this.timer = null;
        }, 1 );
        MonoBehaviorSingleton<TimerManager>.Instance.AddHeartbeat(this.timer);

    }

    /// <summary>
    /// Reopens the gate at once and removes any pending timer from the TimerManager heartbeat. The
    /// field keeps the old reference until the next CreatWeaponCD replaces it.
    /// </summary>
    public void OnChangeWeapon( float _createCD )
    {
        this.CreateCD = _createCD;
        this.CreateType = true;
        if ( timer != null )
        {
            MonoBehaviorSingleton<TimerManager>.Instance.RemoveHeartbeat(this.timer);
        }
    }

    /// <summary>
    /// Sets a pure z rotation that points the object's local up axis at the target. The target is
    /// moved into local space, and atan2(x, y) is its angle clockwise from up. For an unrotated
    /// object with the target one unit to the right, atan2(1, 0) = 90, so z becomes -90 and up
    /// turns to face right.
    /// </summary>
    private void InverseRotationFromPosition( GameObject pObject, Vector3 pTargetPosition )
    {
        Vector3 targetPosition = pObject.transform.InverseTransformPoint( pTargetPosition );
        float angle = Mathf.Atan2( targetPosition.x, targetPosition.y ) * Mathf.Rad2Deg;
        pObject.transform.rotation = Quaternion.Euler( 0, 0, -angle );
    }

}
