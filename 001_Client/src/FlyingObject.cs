/*
 * Moves the object on every physics step by Direction divided by speedModification, measured per
 * step rather than per second.
 */
using UnityEngine;

public class FlyingObject : MonoBehaviour
{
    public float FlootY;
    Vector3 Direction;

    public bool InFloot = true;
    public float speedModification = 1f;

    public void SetFlightDirection(Vector3 pDirection)
    {
        Direction = pDirection;
    }

    private void FixedUpdate()
    {
        if (InFloot)
        {
            // With InFloot set, movement stops once y is at or below FlootY, and the object is
            // held at that height.
            if (this.transform.position.y > FlootY)
                this.transform.position += Direction / speedModification;
            else
                this.transform.position = new Vector3(this.transform.position.x, FlootY, this.transform.position.z);
        }
        else
        {
            this.transform.position += Direction / speedModification;
        }
    }
}
