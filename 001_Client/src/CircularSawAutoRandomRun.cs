/*
 * Moves MoveGameObject with DOTween between random points that alternate between the left and
 * right halves of the area bounded by minPostion and MaxPostion. MoveType stays true until the
 * tween's OnComplete clears it, so each leg starts only after the last one ends. With turn set,
 * the object first rotates about Y to face the side it is heading to.
 */
using DG.Tweening;
using HitMonster.Game;
using EvtaRio.Library;
using UnityEngine;

public class CircularSawAutoRandomRun : MonoBehaviour
{
    public float speed;
    public GameObject MoveGameObject;
    public Vector2 minPostion;
    public Vector2 MaxPostion;
    public AudioName moveSound;
    public bool turn;

    private bool MoveType;
    private float randomX;
    private float randomY;

    void Start()
    {
        randomX = gameObject.transform.position.x;
        randomY = gameObject.transform.position.y;

        if (turn)
        {
            if (randomX < 0)
            {
                MoveGameObject.transform.Rotate(0, 0, 0);
            }
            else
            {
                MoveGameObject.transform.Rotate(0, 180, 0);
            }
       }

    }

    void Update()
    {
        if (!MoveType)
        {
            MoveType = true;
            // 音效
            if (this.moveSound != AudioName.None)
            {
                AudioController.Instance.PlaySound(this.moveSound.ToString());
            }

            if (!turn)
            {
                // speed is passed as the tween's duration in seconds, so a larger value makes each
                // leg slower.
                MoveGameObject.transform.DOMove( RandomVector2Postion(),speed ).OnComplete(() => {
                    MoveType = false;
                });
            }
            else
            {
                var randV3 = RandomVector2Postion();
                var rotateV3 = Vector3.zero;
                // randomX already holds the new target here, so a target left of zero turns the
                // object 180 degrees.
                if (randomX < 0)
                {
                    rotateV3 = new Vector3(0, 180, 0);
                }
                MoveGameObject.transform.DORotate(rotateV3, 0.5f ).OnComplete(() => {
                    MoveGameObject.transform.DOMove( randV3,speed ).OnComplete(() => {
                        MoveType = false;
                    });
                });
            }
       }
    }

    private Vector3 RandomVector2Postion()
    {
        // Sides alternate. From a negative x, the new x falls between MaxPostion.x/2 and
        // MaxPostion.x, e.g. 2 to 4 for MaxPostion.x = 4. Otherwise it falls between minPostion.x
        // and minPostion.x/2, e.g. -4 to -2.
        if (randomX < 0)
        {
            randomX = Random.Range(0, MaxPostion.x / 2);
            randomX += MaxPostion.x / 2;
        }
        else
        {
            randomX = Random.Range(minPostion.x / 2, 0);
            randomX += minPostion.x / 2;
        }

        // Y alternates halves the same way. With minPostion.y = 0 and MaxPostion.y = 6, a y below
        // 3 moves into 3 to 6, and any other y moves into 0 to 3.
        if (randomY < MaxPostion.y / 2)
        {
            randomY= Random.Range(minPostion.y,MaxPostion.y / 2);
            randomY += MaxPostion.y / 2;
        }
        else
        {
            randomY = Random.Range(minPostion.y, MaxPostion.y / 2);
        }

        return new Vector3(randomX, randomY, 0);
    }
}
