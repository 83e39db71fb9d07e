/*
 * Destroys its own game object the first time the linked DamageEffect reports a hurt collision.
 */
using UnityEngine;

public class AutoDestroyWhenHurt : MonoBehaviour
{
    [SerializeField]
    private DamageEffect DamageEffect;

    private void Awake()
    {
        DamageEffect.HurtCallback = OnMonsterHurt;
    }

    private void OnMonsterHurt(Collision pCollision)
    {
        Destroy(gameObject);
    }
}
