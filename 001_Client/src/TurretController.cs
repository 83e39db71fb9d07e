/*
 * A turret that rises, sweeps back and forth, and fires at monsters in its trigger. Start moves
 * weaponRoot up to y 7.4 in one second, then turns weaponRotation to +80 degrees z. From there
 * StartRotation and EndRotation chain into each other, so it keeps sweeping between +80 and -80.
 * Entering the trigger pauses the sweep and starts firing at the contact point; Update shoots once
 * per damage cooldown until the collider leaves.
 */
using UnityEngine;
using DG.Tweening;
using EvtaRio.Library;
using Client.Models.RuntimeDataStructure;

public class TurretController : MonoBehaviour {

	public DamageEffect damageEffect;

	public GameObject weaponRoot;   //武器跟節點
	public Transform weaponRotation;     //旋轉本身
	public float rotationSpeed;


	public EnterTrigger enterTrigger;
	public ExitTrigger exitTrigger;

    public HitMonster.Game.AudioName audioName;
    Tweener tweener;

	/// <summary>
	/// Sweep bounds on the z axis: +80 to -80 degrees.
	/// </summary>
	Vector3 startRotation = new Vector3 (0f, 0f, 80f);
	Vector3 endRotation = new Vector3 (0f, 0f, -80f);

	bool firingType;
	bool startType;
	/// <summary>
	/// firingTime is the damage cooldown, and nowFiringTime collects frame time toward the next
	/// shot.
	/// </summary>
	float firingTime;
	float nowFiringTime;

    public GameObject FireParticle;
    public GameObject Projectile;
    public Transform FireAnchor;

	private Vector3 targetPoint;

    public AudioSource audioSource;
	// Use this for initialization
	void Start () {
		firingTime = damageEffect.GetDamageCD ();


		enterTrigger.EnterCallback = OnHitMonster;
		exitTrigger.ExitCallback = OnExitMonster;
        

        tweener = weaponRoot.transform.DOMoveY(7.4f, 1.0f).SetEase(Ease.InBack).OnComplete(
			() => {
				startType = true;
                // The first turn to +80 takes half of rotationSpeed, because it covers about half
                // the full 160 degree sweep.
                tweener = weaponRotation.DORotate(startRotation, rotationSpeed / 2f, RotateMode.Fast).SetEase(Ease.Flash).OnComplete(StartRotation);
        }
		);
    }


    void StartRotation(){
        tweener = weaponRotation.DORotate(endRotation, rotationSpeed, RotateMode.Fast).SetEase(Ease.Flash).OnComplete(EndRotation);
	}

	void EndRotation(){
        tweener = weaponRotation.DORotate(startRotation, rotationSpeed, RotateMode.Fast).SetEase(Ease.Flash).OnComplete(StartRotation);
	}

	void OnHitMonster(Collider pCollider)
	{
		// Contacts during the rise are ignored, since startType is set only when the rise tween
		// completes.
		if (!startType)
			return;

		// The aim point is fixed at entry time: the point on the monster's collider closest to the
		// enter trigger.
		targetPoint = pCollider.ClosestPoint (enterTrigger.transform.position);
		
		tweener.Pause ();
        audioSource.Stop();
        firingType = true;
	}

	void OnExitMonster(Collider pCollider)
	{
        firingType = false;
        tweener.Play ();
        audioSource.Play();
	}

	void Update(){
		if (firingType) 
		{
			nowFiringTime += Time.deltaTime;
			if (nowFiringTime >= firingTime) 
			{
                OnFire();
				// Subtracting keeps the remainder: with a 0.5 cooldown and 0.52 collected, one
				// shot fires and 0.02 carries over. Even a long frame fires at most once. The
				// remainder is not reset when the monster leaves.
				nowFiringTime -= firingTime;
			}
		}
	}

    void OnFire()
    {
        if (audioName != HitMonster.Game.AudioName.NONE)
        {
            EvtaRio.Library.AudioController.Instance.PlaySound(audioName.ToString());
        }

        FireParticle.SetActive(false);
        // Turning the fire particle object off and on re-enables it for each shot.
        FireParticle.SetActive(true);
        SpawnProjectile();
    }

    void SpawnProjectile()
    {
        GameObject projectile = GameObjectSpawner.Spawn(Projectile, null);
        projectile.transform.position = FireAnchor.position;
        // The projectile takes the turret's rotation with 90 degrees subtracted from z.
        projectile.transform.rotation = Quaternion.Euler(gameObject.transform.rotation.eulerAngles.x,
        gameObject.transform.rotation.eulerAngles.y, gameObject.transform.rotation.eulerAngles.z - 90);
        DamageEffect damage = projectile.GetComponentInChildren<DamageEffect>();

        if (damage != null)
        {
            // Damage comes from the player's current weapon and upgrade data, not from this
            // turret's damageEffect.
            damage.SetDamage(new WeaponItemData(HitMonster.Feature.GamePlayData.Instance.playerController.WeaponData,HitMonster.Feature.GamePlayData.Instance.playerController.WeaponUpgradeData));               
        }

        FlyingObject flyingObject = projectile.GetComponent<FlyingObject>();
		Debug.Log (FireAnchor.position + "," + targetPoint);

		Vector3 a = targetPoint - FireAnchor.position;
		a = a.normalized;
		// z is dropped after normalizing, so the flight direction's x-y length is at most 1.
		a = new Vector3 (a.x, a.y, 0);
        flyingObject.SetFlightDirection(a);
    }

}
