/*
 * Fires projectiles on a fixed cadence while the component is active. Awake reads the interval
 * once from the weapon upgrade settings entry keyed by the player's selected weapon plus "_1".
 * Update then adds up frame time and calls OnFire each time the total passes that interval. Each
 * shot plays an optional sound and restarts the muzzle particle. It then spawns a projectile at
 * FireAnchor, gives it the current weapon damage data, and sends it along the direction from this
 * object to the anchor.
 */
using Client.Models.RuntimeDataStructure;
using HitMonster.Feature;
using UnityEngine;

public class AutoFiring : MonoBehaviour {

    //抓取自動發射的子彈
    [SerializeField]
    private GameObject Projectile;

    //子彈生成定位點
    [SerializeField]
    private Transform FireAnchor;

    //射速
    [SerializeField]
    private float RoundsPerSecond;

    private float previousRoundsPerSecond;
    private float perRoundTime;
    private float time;

    [SerializeField]
    private GameObject FireParticle;

    [SerializeField]
    private HitMonster.Game.AudioName audioName;
    // Use this for initialization
    void Awake ()
    {
        // The cadence comes from the entry's DamageCD, taken as seconds between shots;
        // RoundsPerSecond plays no part in it.
        perRoundTime = EvtaRio.Library.GameSettingDataManager.GetData<Client.Models.GameSettingData.WeaponUpgradeData>(EvtaRio.Library.Singleton<Client.Models.RuntimeDataHolder>.Instance.PlayerData.SelectWeapon + "_1").DamageCD;
    }
	
	// Update is called once per frame
	void Update () {
        time += Time.deltaTime;

        if (time >= perRoundTime)
        {
            OnFire();
            // Subtracting instead of zeroing keeps the leftover time, so with a 0.5 s interval and
            // a 0.6 s total the next shot comes 0.4 s later; at most one shot fires per frame.
            time -= perRoundTime;
        }
    }

    private void OnFire()
    {

        if (audioName != HitMonster.Game.AudioName.Null)
            EvtaRio.Library.AudioController.Instance.PlaySound(audioName.ToString());

        FireParticle.SetActive(false);
        FireParticle.SetActive(true);

        SpawnProjectile();
    }

    //生成子彈物件
    private void SpawnProjectile()
    {
        var currentProjectile = EvtaRio.Library.GameObjectSpawner.Spawn(Projectile, null);
        currentProjectile.transform.position = FireAnchor.position;
        // The projectile takes this object's rotation with z turned back by 90 degrees.
        currentProjectile.transform.rotation = Quaternion.Euler(this.gameObject.transform.rotation.eulerAngles.x, this.gameObject.transform.rotation.eulerAngles.y, this.gameObject.transform.rotation.eulerAngles.z - 90f);

        // receive weapon damage data
        var damageEffect = currentProjectile.GetComponentInChildren<DamageEffect>();
        if (damageEffect != null)
        {
            damageEffect.SetDamage(new WeaponItemData(EvtaRio.Library.Singleton<GamePlayData>.Instance.playerController.WeaponData, EvtaRio.Library.Singleton<GamePlayData>.Instance.playerController.WeaponUpgradeData));
        }

        var flyingObject = currentProjectile.GetComponent<FlyingObject>();
        Vector3 direction = FireAnchor.position - this.transform.position;
        direction = direction.normalized;
        // Z is dropped after normalizing, so flight stays in the XY plane.
        direction = new Vector3(direction.x, direction.y, 0);
        flyingObject.SetFlightDirection(direction);
    }
}
