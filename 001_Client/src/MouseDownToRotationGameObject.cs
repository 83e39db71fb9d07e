/*
 * While the left mouse button is held, turns rotationObject each frame so its forward axis points
 * at the monster's puppet head.
 */
using HitMonster.Game.Monster;
using UnityEngine;

public class MouseDownToRotationGameObject : MonoBehaviour {

    [SerializeField]
    private GameObject rotationObject;

    // Update is called once per frame
    void Update ()
    {
        if (Input.GetMouseButton(0))
        {
            rotationObject.transform.LookAt(MonsterController.Instance.puppetMasterHead.transform);
        }
    }
}
