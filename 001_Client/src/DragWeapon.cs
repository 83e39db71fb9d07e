/*
 * Lets the player drag this weapon with the mouse. On the start-drag event it records the layer
 * sent with the event and ignores the drag when that layer is MonsterLayer. Otherwise it switches
 * PlayerController to weapon mode, moves the listed objects to the DragWeapon layer and makes the
 * Rigidbody kinematic without gravity, so Update can carry the weapon toward the cursor. The
 * stop-drag event undoes all of this.
 */
using System.Collections.Generic;
using EvtaRio.Library;
using UnityEngine;
using DG.Tweening;
using static Client.Event.GameEvent;
using HitMonster.Game;

public class DragWeapon : MonoBehaviour
{
    public List<GameObject> changeLayerObjs;
    /// <summary>
    /// -999 marks that no pressed layer is recorded.
    /// </summary>
    private int mouseDownFirstLayer = -999;
    private bool dragType;

    // Start is called before the first frame update
    void Start()
    {
        EventCenter.AddListener(GAME_PLAY_START_DRAG_WEAPON, OnStartDargWeapon );
        EventCenter.AddListener(GAME_PLAY_STOP_DRAG_WEAPON, OnStopDargWeapon);
    }

    // Update is called once per frame
    void Update()
    {
        if (dragType)
        {
            FollowMouse();
        }
    }

    private void FollowMouse()
    {
        Vector3 _mousePos = Input.mousePosition; // 获取鼠标位置  
        // Using minus the camera's z as the depth makes ScreenToWorldPoint land on the plane z = 0
        // when the camera sits on the negative z axis looking forward. The point is then pinned to
        // z = 0.
        Vector3 _mousePos_One = _mousePos + new Vector3(1, 1, -Camera.main.transform.position.z);
        _mousePos_One = Camera.main.ScreenToWorldPoint(_mousePos_One); // 将_mousePos转换到3D空间中（世界坐标）  
        _mousePos_One.z = 0;
        // Each frame the weapon covers 10 × deltaTime of the remaining gap, about a sixth at 60
        // frames per second, so it trails the cursor smoothly.
        gameObject.transform.position  = Vector3.Lerp(gameObject.transform.position, _mousePos_One , 10 * Time.deltaTime);
    }

    private void OnStartDargWeapon(EventData pData)
    {
        if (pData == null)
        {
            return;
        }

        // The event data must be a Notification<int>; any other type makes this cast yield null.
        Notification<int> dataResult = pData as Notification<int>;
        this.mouseDownFirstLayer = dataResult.Parameter;

        if (this.mouseDownFirstLayer == LayerMask.NameToLayer("MonsterLayer"))
        {
            return;
        }

        PlayerController.mouseType = PlayerController.MouseType.Weapon;
        foreach (GameObject changeObj in changeLayerObjs)
        {
            changeObj.layer = LayerMask.NameToLayer("DragWeapon");
        }
        gameObject.GetComponent<Rigidbody>().useGravity = false;
        gameObject.GetComponent<Rigidbody>().isKinematic = true;
        dragType = true;
    }

    private void OnStopDargWeapon(EventData data)
    {
        // Resets everything, even if the start event was ignored.
        PlayerController.mouseType = PlayerController.MouseType.Mouse;
        PlayerController.hasTriggeredHoldDownSpace = false;
        foreach (GameObject changeObj in changeLayerObjs)
        {
            changeObj.layer = LayerMask.NameToLayer("Weapon");
        }
        gameObject.GetComponent<Rigidbody>().useGravity = true;
        gameObject.GetComponent<Rigidbody>().isKinematic = false;

        this.mouseDownFirstLayer = -999;
        dragType = false;
    }

    void OnDestroy()
    {
        EventCenter.RemoveListener(GAME_PLAY_START_DRAG_WEAPON, OnStartDargWeapon);
        EventCenter.RemoveListener(GAME_PLAY_STOP_DRAG_WEAPON, OnStopDargWeapon);
    }
}
