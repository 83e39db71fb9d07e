/*
 * Tilts the weapon about z while the left button is held, 1 degree per frame against the vertical
 * mouse movement. It destroys itself on its first collision with an object on the monster layer.
 */
using UnityEngine;

public class SpellWeapon : MonoBehaviour
{
    [SerializeField] private EnterCollision EnterCollision;
    /// <summary>
    /// Starts at zero and updates only while held, so a new press compares against where the last
    /// drag ended.
    /// </summary>
    private Vector3 lastFrameMousePosition;

    private void Awake()
    {
        EnterCollision.EnterCallback += OnMonsterEnter;
    }

    private void OnMonsterEnter(Collision pCollision)
    {
        // Hits on other layers are ignored and the weapon keeps turning.
        if (pCollision.gameObject.layer != LayerMask.NameToLayer("MonsterLayer"))
        {
            return;
        }

        EnterCollision.enabled = false;

        Destroy(gameObject);
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButton(0))
        {
            if (Input.mousePosition.y > lastFrameMousePosition.y)
            {
                OnRotateDown();
            }
            else if (Input.mousePosition.y < lastFrameMousePosition.y)
            {
                OnRotateUp();
            }

            lastFrameMousePosition = Input.mousePosition;
        }
    }

    private void OnRotateUp()
    {
        this.transform.Rotate(0f, 0f, 1f);
    }

    private void OnRotateDown()
    {
        this.transform.Rotate(0f, 0f, -1f);
    }
}
