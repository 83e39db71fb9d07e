/*
 * Destroys this object's parent once the ParticleSystem here is no longer alive; an object without
 * a ParticleSystem is left alone.
 */
using UnityEngine;

public class ParticleSystemAutoDestroyer : MonoBehaviour
{
    private ParticleSystem particle;
    // Use this for initialization
    void Start()
    {
        particle = GetComponent<ParticleSystem>();
    }

    // Update is called once per frame
    void Update()
    {
        if (particle != null && !particle.IsAlive())
        {
            UnityEngine.Object.Destroy(gameObject.transform.parent.gameObject);
        }
    }
}
