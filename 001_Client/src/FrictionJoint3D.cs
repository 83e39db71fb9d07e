/*
 * Damps motion by scaling a Rigidbody's linear and angular velocity by 1 minus Friction on every
 * physics step.
 */
using UnityEngine;

public class FrictionJoint3D : MonoBehaviour
{
    [Range(0f, 1f)]
    public float Friction;

    protected Rigidbody _rigidbody;

    private void Awake()
    {
        _rigidbody = GetComponent<Rigidbody>();
    }

    private void FixedUpdate()
    {
        // Friction 0.2 keeps 80 percent of the speed each step; 0 leaves motion alone and 1 stops
        // it at once.
        _rigidbody.velocity = _rigidbody.velocity * (1f - Friction);
        _rigidbody.angularVelocity = _rigidbody.angularVelocity * (1f - Friction);
    }
}
