/*
 * Turns mouse and touch input into gameplay: dragging the monster's ragdoll, clicking the monster
 * or empty space to attack, and holding or swiping on space to use weapons. Update runs every
 * frame. While the button is held it raycasts and records the layer first hit in the press. It
 * then either drags the monster, by freezing its PuppetMaster and joining FollowMouseObject to the
 * head rigidbody, or fires the hold-down-space gesture. On release it undoes the drag and passes a
 * click to Beat or a swipe to the gesture handler. SetWeapon rebuilds the WeaponManager contents
 * from Awake and on CHANGE_WEAPON, and MONSTER_ON_LOCK events can force the drag to end.
 */
using UnityEngine;
using RootMotion.Dynamics;
using Client.Event;
using System.Collections.Generic;
using EvtaRio.Library;
using Client.Models;
using Client.Models.GameSettingData;
using Client.Models.RuntimeDataStructure;
using HitMonster.Game.Monster;
using Client.Game;
using Client.UI;

public class PlayerController : MonoBehaviour 
{
    /// <summary>
    /// Single-layer bit masks filled in Initialized; Update compares them by equality with 1
    /// &lt;&lt; hitLayer, so each must hold exactly one bit.
    /// </summary>
    private int layerMask,DragWeaponlayerMask;
    /// <summary>預設武器 10101 直手</summary>
    public const string defaultWeaponID = "10101";
    /// <summary>
    /// Built at level 1 in Awake before SetWeapon runs, because SetWeapon falls back to it when no
    /// click weapon is registered.
    /// </summary>
    public WeaponItemData defaultWeaponItemData;
    public enum MouseType { Mouse,Weapon,Drag,DragWeapon}
    /// <summary>
    /// Static, so the mode is shared by every PlayerController; Update copies it into
    /// priorFrameMouseType at the end of each frame it finishes.
    /// </summary>
    public static MouseType mouseType = MouseType.Mouse ;
    /// <summary>切換滑鼠模式</summary>
    
    public KeyCode keyCode = KeyCode.Mouse0;    
    [SerializeField]
    private MonsterController monsterController;
    public WeaponData WeaponData { get; private set; }
    public WeaponUpgradeData WeaponUpgradeData { get; private set; }
    //觸碰物件
    public PuppetMaster puppetMaster;
    private Vector3 startMousePosition;
    public GameObject FollowMouseObject;
    private PuppetMaster.State NowState;
    /// <summary>
    /// Static; set when the hold-down-space gesture fires and cleared on release, so the gesture
    /// fires at most once per press.
    /// </summary>
    public static bool hasTriggeredHoldDownSpace;
    private GameObject nowTouchMonsterPart;
    private MouseType TempMouseType;
    /// <summary>
    /// Negative means no drag depth yet; DragMonster fills it with the camera-to-collider distance,
    /// and StopDrag and StopFollowMouse reset it to -1000.
    /// </summary>
    public static float MousePostionZ = -1000;
    /// <summary> 移動距離要大於這個</summary>	
    private const float mouseMoveMentTolerance = 0.25f;
    private WeaponManager weaponManager;
    private PlayerGestureHandler gestureHandler;
    private bool isPassedFirstStage;
    private ControlTeachingUI controlTeachingUI;
    private bool tempFirstTeachingType = true;
    /// <summary>暫存滑鼠模式</summary>
    private MouseType priorFrameMouseType;
    /// <summary>
    /// Vector3.zero marks the start of a press; StopDrag resets it to zero.
    /// </summary>
    private Vector3 priorFrameMousePosition;
    /// <summary>怪物是被鎖定的</summary>
    private bool lockMonsterType;
    const int MouseDownDefaultLayer = -9999;
    /// <summary>
    /// Any negative value means no layer is recorded for the current press; release sets -999,
    /// which counts as unset too.
    /// </summary>
    int mouseDownFirstLayer = MouseDownDefaultLayer;
    /// <summary>
    /// Written by Rays and read later in Update and DragMonster; it keeps the last hit when a
    /// frame's ray misses.
    /// </summary>
    RaycastHit raycastHit;
    bool dragTempType; // 拖曳時暫存觸發教學類型
    bool toucLock; // 觸控鎖 鎖上時 要約制 他不會觸發UI 又不會觸發遊戲 只會單純給UI回應用的
    /// <summary>
    /// weaponManager and gestureHandler must exist before SetWeapon, which clears the manager; the
    /// upgrade key is the weapon id plus "_1", e.g. "10101" gives "10101_1".
    /// </summary>
    void Awake()
    {
        weaponManager = new WeaponManager();
        WeaponData _MainData = GameSettingDataManager.GetData<WeaponData>(Singleton<RuntimeDataHolder>.Instance.PlayerData.SelectWeapon);
        WeaponUpgradeData _UpgradeData = GameSettingDataManager.GetData<WeaponUpgradeData>(Singleton<RuntimeDataHolder>.Instance.PlayerData.SelectWeapon + "_1");

        defaultWeaponItemData = Client.Models.DataHelper.PlayerDataHelper.GetWeaponItemData(defaultWeaponID, 1);
        gestureHandler = new PlayerGestureHandler();
        gestureHandler.OnChangeWeapon(_MainData.CreateCD);
        this.SetWeapon(_MainData, _UpgradeData);

        EventCenter.AddListener(GameEvent.CHANGE_WEAPON, this.OnChangeWeapon);
        EventCenter.AddListener(GameEvent.MONSTER_ON_LOCK, LockMonster);
    }

    /// <summary>
    /// MONSTER_HURT is added only in Initialized for players who have not passed the first stage,
    /// but it is removed here in every case.
    /// </summary>
    void OnDestroy()
    {
        if (weaponManager != null)
        {
            weaponManager.Clear();
        }
        EventCenter.RemoveListener(GameEvent.CHANGE_WEAPON, this.OnChangeWeapon);
        EventCenter.RemoveListener(GameEvent.MONSTER_HURT, FirstBuyWeaponTeach);
        EventCenter.RemoveListener(GameEvent.MONSTER_ON_LOCK, LockMonster);
    }

    private void Start()
    {     
        Initialized();
    }

    /// <summary>
    /// Calls Initialized again after Start, so the layer masks and teaching setup are rebuilt for
    /// the new controller.
    /// </summary>
    public void SetMonsterController(MonsterController mo)
    {
        monsterController = mo;
        Initialized();
    }

    void Initialized()
    {
        layerMask = 1 << LayerMask.NameToLayer("MonsterLayer");
        DragWeaponlayerMask = 1 << LayerMask.NameToLayer("Weapon");
        FollowMouseObject.SetActive(false);
        isPassedFirstStage = Singleton<RuntimeDataHolder>.Instance.PlayerData.HasPassStage(StageData.FIRST_STAGE_ID) ? true : false;
        if (!isPassedFirstStage)
        {
            controlTeachingUI = UIManager.GetUI("ControlTeachingUI", UIManager.CanvasTarget.NGUICamera) as ControlTeachingUI;
            controlTeachingUI.ShowDragTeachingUI();
            // Shows the buy-weapon teaching when the monster's HP falls to a threshold; listened
            // to only before the first stage is cleared.
            EventCenter.AddListener(GameEvent.MONSTER_HURT, FirstBuyWeaponTeach);
        }
    }
    /// <summary>
    /// Resets to plain mouse mode and drops the touched part before swapping weapons; the payload
    /// is cast to Notification&lt;WeaponItemData&gt;.
    /// </summary>
    void OnChangeWeapon(EventData pData)
    {
        mouseType = MouseType.Mouse;
        nowTouchMonsterPart = null;
        WeaponItemData _ItemData = (pData as Notification<WeaponItemData>).Parameter;
        WeaponData _MainData = _ItemData.Main;
        WeaponUpgradeData _UpgradeData = _ItemData.Sub;
        gestureHandler.OnChangeWeapon(_MainData.CreateCD);
        this.SetWeapon(_MainData,_UpgradeData);
    }

    /// <summary>
    /// Destroys every current weapon and builds the new one. Only weapons with SpawnTiming
    /// CHANGE_WEAPON stay active and are placed at once; other weapons wait inactive in the manager
    /// for their trigger.
    /// </summary>
    void SetWeapon(WeaponData pData, WeaponUpgradeData pUpData)
    {
        Debug.Log($"Weapon ID: {pData.ID}");
        Singleton<RuntimeDataHolder>.Instance.PlayerData.SelectWeapon = pData.ID;
        GameSceneChecker.Instance.SetOriginPointFlag(pData.IsOccupyingOriginPoint);
        WeaponData = pData;
        WeaponUpgradeData = pUpData;
        weaponManager.DestroyAll();
        GameObject _Weapon = WeaponGenerator.GenerateWeapon(pData);
        DamageEffect _Damage = _Weapon.GetComponentInChildren<DamageEffect>();
        if (_Damage != null)
        {
            _Damage.SetDamage(new WeaponItemData(WeaponData, pUpData));
        }

        if (pData.SpawnTiming != SpawnTiming.CHANGE_WEAPON)
        {
            _Weapon.SetActive(false);
        }
        else
        {
            Vector3 _Pos;
            if (pData.IsOccupyingOriginPoint)
            {
                _Pos = Vector3.zero;
            }
            else
            {
                // The integer Random.Range(-3, 3) returns -3..2; the three negative results give x
                // = -3 and 0..2 give x = 3, so each side has an even chance.
                _Pos = new Vector3(Random.Range(-3, 3) < 0 ? -3 : 3, 5, 0);
            }
            _Weapon.transform.position = _Pos;
        }
        weaponManager.SetWeapon(pData.SpawnTiming, _Weapon);

        controlTeachingUI = UIManager.GetUI("ControlTeachingUI", UIManager.CanvasTarget.NGUICamera) as ControlTeachingUI;
        controlTeachingUI.ShowTeachingUI(pData.SpawnTiming);

        // With no weapon under either click timing, the default weapon is built and stored under
        // its own SpawnTiming.
        if (weaponManager.GetWeapon(SpawnTiming.CLICK_MONSTER) == null
            && weaponManager.GetWeapon(SpawnTiming.CLICK_MONSTER_AND_CLICK_SPACE) == null)
        {
            GameObject _Weapon2 = WeaponGenerator.GenerateWeapon(defaultWeaponItemData.Main);
            DamageEffect _Damage2 = _Weapon2.GetComponentInChildren<DamageEffect>();
            if (_Damage2 != null)
            {
                _Damage2.SetDamage(defaultWeaponItemData);
            }

            if (defaultWeaponItemData.Main.SpawnTiming != SpawnTiming.CHANGE_WEAPON)
            {
                _Weapon2.SetActive(false);
            }
            weaponManager.SetWeapon(defaultWeaponItemData.Main.SpawnTiming, _Weapon2);
        }
    }

    /// <summary>
    /// Raycasts from the pointer with no distance or layer limit and stores the hit in raycastHit.
    /// </summary>
    bool Rays()
    {
        Ray _ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        Debug.DrawRay(_ray.origin,_ray.direction * 100,Color.green,4f);
        return Physics.Raycast(_ray.origin, _ray.direction,out raycastHit);
    }

    void Update()
    {
        // No per-frame input is handled until a monster controller is set.
        if(monsterController == null)
        {
            return;
        }

        // Runs before the release handling below resets the mode, so a release in Weapon mode
        // always sends the stop-drag-weapon event.
        if(mouseType == MouseType.Weapon && Input.GetMouseButtonUp(0))
        {
            EventCenter.Notify(GameEvent.GAME_PLAY_STOP_DRAG_WEAPON, null);
        }

        if (Input.GetMouseButton(0))
        {   
            if (Rays())
            {
                int _ChildrenNowLayer = raycastHit.collider.gameObject.layer;
                // Locks in the layer of the first hit of this press; later frames in the same
                // press keep it.
                if(mouseDownFirstLayer < 0)
                {
                    mouseDownFirstLayer = raycastHit.collider.gameObject.layer;
                }
                // 只有PRIOR 為0 時 = 表示剛開始按
                if (priorFrameMousePosition == Vector3.zero)
                {
                    priorFrameMousePosition = raycastHit.point;
                }
                // Starts a drag once the hit point moves at least 0.25 units while the press began
                // on the monster layer, e.g. from (0,1,0) to (0,1.3,0) is 0.3, so the head becomes
                // the touched part.
                if (Vector3.Distance(priorFrameMousePosition, raycastHit.point) >= mouseMoveMentTolerance && layerMask == (1 << mouseDownFirstLayer))
                {
                    nowTouchMonsterPart = monsterController.puppetMasterHead;
                }

                /// 只允許怪物碰撞傳遞數值 否則 就是移動武器
                if (layerMask == (1 << _ChildrenNowLayer)
                    && mouseType != MouseType.Drag)
                {
                    if (nowTouchMonsterPart != null && nowTouchMonsterPart == raycastHit.collider.gameObject)
                    {
                        priorFrameMousePosition = raycastHit.point;      
                    }
                }
                else if (mouseType != MouseType.Drag)
                {
                    EventCenter.Notify(GameEvent.GAME_PLAY_START_DRAG_WEAPON, new Notification<int>(mouseDownFirstLayer));
                }
            }
            //至少滑鼠按一下時 為絕對座標 才可以切換拖曳 或者 移動武器 或者敲怪模式
            //當時按到怪物時
            if (nowTouchMonsterPart != null && layerMask == (1 << mouseDownFirstLayer))
            {   
                if (mouseType != MouseType.Drag)
                {
                    // Saves the mode from before the first Drag frame so StopDrag can restore it.
                    TempMouseType = mouseType;                                    
                }
                mouseType = MouseType.Drag;
                DragMonster(raycastHit);
                this.FollowMouse();
                priorFrameMousePosition = raycastHit.point;
                // Zeroing the start position keeps the release from being read as a swipe.
                startMousePosition = Vector3.zero;
            }
            else if (!hasTriggeredHoldDownSpace
                && nowTouchMonsterPart == null
                && !(layerMask == (1 << mouseDownFirstLayer)))
            {
                // 再此排除 點擊到UI
                if (OnDownUI())
                {
                    return;
                }
                if (mouseType == MouseType.Drag)
                {
                    return;
                }
                hasTriggeredHoldDownSpace = true;                
                gestureHandler.OnHoldDownSpace(raycastHit, monsterController.puppetMasterHead.transform.position, weaponManager);
                //有武器可以拖曳
                if (weaponManager.GetWeapon(SpawnTiming.CHANGE_WEAPON) != null)
                {
                    mouseType = MouseType.Weapon;
                }
                else if (weaponManager.GetWeapon(SpawnTiming.HOLD_DOWN_SPACE) != null)
                {
                    mouseType = MouseType.DragWeapon;
                }
            }
        }
        // The press frame also passes GetMouseButton above, so the hold logic has already run by
        // now; the start position is in screen pixels.
        if (Input.GetMouseButtonDown(0))
        {
            if (OnDownUI())
            {
                return;
            }
            startMousePosition = Input.mousePosition;
        }
        if (Input.GetMouseButtonUp(0))
        {
            // The cleanup runs before the UI check, so drag state is reset even when the release
            // lands on UI.
            mouseDownFirstLayer = -999;
            StopFollowMouse(FollowMouseObject);
            StopDrag();
            hasTriggeredHoldDownSpace = false;
            if (OnUPUI())
            {
                return;
            }
            //上次不是拖拉MOUSE模式 就是 點擊模式
            if (priorFrameMouseType != MouseType.Drag)
            {
                this.Beat();
            }
            Vector3 endMousePosition = Input.mousePosition;
            // A swipe needs a recorded start, which drags and UI presses leave unset, and any
            // change in pixel position.
            if (startMousePosition != Vector3.zero && startMousePosition != endMousePosition)
            {
                Vector3 swipeStartWorldPosition = ScreenToWorldPosition(startMousePosition);
                Vector3 swipeStopWorldPosition = ScreenToWorldPosition(endMousePosition);
                gestureHandler.OnSwipe(weaponManager, swipeStartWorldPosition, swipeStopWorldPosition);
            }
        }
        priorFrameMouseType = mouseType;
    }

    /// <summary>
    /// Projects a screen point onto TouchLayer colliders within the camera's far clip plane; a miss
    /// throws, and the exception leaves Update.
    /// </summary>
    private Vector3 ScreenToWorldPosition(Vector3 pMousePosition)
    {
        Ray ray = Camera.main.ScreenPointToRay(pMousePosition);
        RaycastHit hit;
        int _layerMask = 1 << LayerMask.NameToLayer("TouchLayer");
        if (Physics.Raycast(ray.origin, ray.direction, out hit, Camera.main.farClipPlane, _layerMask))
        {
            return hit.point;
        }
        else
        {
            throw new System.Exception("Can't get right world position");
        }
    }

    /// <summary>
    /// Before the first stage is cleared, the first drag hides the drag teaching and sets
    /// dragTempType, so StopDrag shows the weapon teaching afterwards.
    /// </summary>
    void DragMonster(RaycastHit Hit)
    {
        if (!isPassedFirstStage){
            dragTempType = true;
            controlTeachingUI.HidDragTeaching();
        }
        EventCenter.Notify(GameEvent.DRAG_MONSTER, null);
        // The depth is measured only on the first drag frame and then kept until the drag ends.
        if (MousePostionZ < 0)
        {//把怪物位置當作z
            MousePostionZ = Vector3.Distance(Hit.collider.transform.position, Camera.main.transform.position);

        }

        // Grabs only jointed ragdoll parts, and only when nothing is held yet; dead puppets are
        // ignored.
        if (Hit.collider.GetComponent<Joint>() != null && puppetMaster == null)
        {
            //播放死亡或者掃地階段的怪物碰到攻擊及採取無視
            if (Hit.collider.gameObject.GetComponentInParent<PuppetMaster>().state == PuppetMaster.State.Dead)
                return;

            puppetMaster = Hit.collider.gameObject.GetComponentInParent<PuppetMaster>();
            // The state is saved for StopDrag to restore. Frozen with pinWeight 0 lets the ragdoll
            // hang from the joint, which always links to the head's rigidbody whatever part was
            // hit.
            NowState = puppetMaster.state;
            puppetMaster.state = PuppetMaster.State.Frozen;
            puppetMaster.pinWeight = 0;
            FollowMouseObject.GetComponent<ConfigurableJoint>().connectedBody =
                monsterController.puppetMasterHead.GetComponent<Rigidbody>();
            monsterController.OnDrag();
            
        }
    }

    /// <summary>
    /// The teaching reminder shows once per controller, after a drag, before the first stage is
    /// cleared.
    /// </summary>
    void StopDrag()
    {
        nowTouchMonsterPart = null;
        if(!isPassedFirstStage)
        {
            if(tempFirstTeachingType && dragTempType)
            {
                controlTeachingUI = UIManager.GetUI("ControlTeachingUI", UIManager.CanvasTarget.NGUICamera) as ControlTeachingUI;
                controlTeachingUI.ShowTeachingUI(WeaponData.SpawnTiming);
                tempFirstTeachingType = false;
            }            
        }
        // The monster is released only when something is held and lockMonsterType is not set.
        if (puppetMaster != null && !lockMonsterType)
        {
            EventCenter.Notify(GameEvent.DROP_MONSTER, null);
            mouseType = TempMouseType;
            FollowMouseObject.GetComponent<ConfigurableJoint>().connectedBody = null;
            // A monster that died while held keeps its Dead state.
            if (puppetMaster.state != PuppetMaster.State.Dead)
            {
                puppetMaster.state = NowState;
            }
            puppetMaster.pinWeight = 1f;
            MousePostionZ = -1000f;
            puppetMaster = null;
            monsterController.OnStopDrag();

        }
        //在Dragging遇到武器所以重置
        if (mouseType == MouseType.Drag)
        {
            mouseType = MouseType.Mouse;
        }
        priorFrameMousePosition = Vector3.zero;
    }
    /// <summary>
    /// Turns the pointer, offset by one pixel on each axis, into a world point at the drag depth.
    /// It clamps y to 0.2..6 and x to -6..6 and flattens z to 0. The target eases in with factor
    /// 7*deltaTime, about 0.117 per frame at 60 fps.
    /// </summary>
    void FollowMouse()
    {
        if (!FollowMouseObject.activeSelf)
        {
            // On the first frame it snaps to the pointer instead of easing in from where it was
            // left.
            FollowMouseNow(FollowMouseObject);
        }
        FollowMouseObject.SetActive(true);
        Vector3 v = Input.mousePosition;
        v = v + new Vector3(1.0f, 1.0f, MousePostionZ);
        v = Camera.main.ScreenToWorldPoint(v);
        if (v.y < 0.2f)
        {//不可推到地下
            v.y = 0.2f;
        }
        else if (v.y > 6f)
        { //也不可飛到天花板
            v.y = 6f;
        }

        if (v.x < -6f)
        {
            v.x = -6f;
        }
        else if (v.x > 6f)
        {
            v.x = 6f;
        }
        v.z = 0;
        FollowMouseObject.transform.position = Vector3.Lerp(FollowMouseObject.transform.position, v, 7f * Time.deltaTime);
    }

    /// <summary>
    /// The snap clamps only the floor height and keeps the world z from the projection.
    /// </summary>
    void FollowMouseNow(GameObject go)
    {
        FollowMouseObject.SetActive(true);
        Vector3 v = Input.mousePosition;
        v.z = MousePostionZ;
        v = Camera.main.ScreenToWorldPoint(v);
        if (v.y < 0.2f)
        {//不可推到地下
            v.y = 0.2f;
        }
        go.transform.position = v; 
    }

    void StopFollowMouse(GameObject go)
    {
        // Resetting the depth lets the next drag measure it anew.
        MousePostionZ = -1000f;
        go.SetActive(false);

    }

    /// <summary>
    /// Click handling on release. A hit on a jointed rigidbody counts as a monster click; any other
    /// monster- or touch-layer hit counts as a space click.
    /// </summary>
    void Beat()
    {
        Ray _ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        Debug.DrawRay(_ray.origin, _ray.direction * 100, Color.blue, 4f);
        RaycastHit hit;
        // << binds tighter than |, so the two layer bits are combined.
        int _layerMask = 1 << LayerMask.NameToLayer("MonsterLayer") | 1 << LayerMask.NameToLayer("TouchLayer");
        if (Physics.Raycast(_ray.origin, _ray.direction, out hit, Camera.main.farClipPlane, _layerMask))
        {
            if (hit.rigidbody != null && hit.collider.gameObject.GetComponent<Joint>() != null)
            {
                gestureHandler.OnClickMonster(hit, weaponManager);
            }
            else
            {
                gestureHandler.OnClickSpace(hit, weaponManager);
            }
        }
    }

    public void OnChangeState()
    {
        monsterController.OnChangeState();
    }

    /// <summary>
    /// Returns true when the press should be left to the UI. If the teaching UI is open, the tap
    /// only dismisses it, or swaps the drag teaching for the weapon teaching, and returns false so
    /// the game still gets the press.
    /// </summary>
    bool OnDownUI()
    {
        // 在UGUI之上
        if (UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject())
        {
            if (ControlTeachingUI.Instance != null && ControlTeachingUI.Instance.gameObject.activeSelf)
            {
                if (ControlTeachingUI.Instance.GetDragTeachingActive())
                {
                    ControlTeachingUI.Instance.HidDragTeaching();
                    ControlTeachingUI.Instance.ShowTeachingUI(WeaponData.SpawnTiming);
                }
                else
                {
                    ControlTeachingUI.Instance.HidTeaching();
                }
                return false;
            }
            return true;
        }
        else if (Input.touchCount == 1 && UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject(Input.GetTouch(0).fingerId))
        {
            if (ControlTeachingUI.Instance != null && ControlTeachingUI.Instance.gameObject.activeSelf)
            {
                ControlTeachingUI.Instance.HidTeaching();
                return false;
            }
            // A single touch over UI sets toucLock, so the matching release is also treated as a
            // UI press by OnUPUI.
            toucLock = true;
            return true;
        }
        return false;
    }
    /// <summary>
    /// Also true once after a locked touch press; it clears the lock as it returns.
    /// </summary>
    bool OnUPUI()
    {
        // 在UGUI之上
        if (UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject())
        {
            return true;
        }
        else if (toucLock)
        {
            toucLock = false;
            return true;
        }

        return false;
    }

    /// <summary>
    /// Aims the camera at the monster agent and clamps yaw to 170..190 degrees. eulerAngles are
    /// 0..360, so a yaw of 350 becomes 190. Pitch is then forced to 8.84.
    /// </summary>
    void CameraRange(Transform target)
    {
        Transform _cameraTransform = Camera.main.transform;
        _cameraTransform.LookAt(monsterController.Agent.gameObject.transform);
        if (_cameraTransform.rotation.eulerAngles.y > 190f)
        {
            Vector3 _targetRotation = _cameraTransform.rotation.eulerAngles;
            _targetRotation.y = 190f;
            Quaternion _rotation = _cameraTransform.rotation;
            _rotation.eulerAngles = _targetRotation;
            _cameraTransform.rotation = _rotation;
        }
        if (_cameraTransform.rotation.eulerAngles.y < 170f)
        {
            Vector3 _targetRotation = _cameraTransform.rotation.eulerAngles;
            _targetRotation.y = 170f;
            Quaternion _rotation = _cameraTransform.rotation;
            _rotation.eulerAngles = _targetRotation;
            _cameraTransform.rotation = _rotation;
        }

        Vector3 _rot = _cameraTransform.rotation.eulerAngles;
        _rot.x = 8.84f;
        Quaternion _rottation = _cameraTransform.rotation;
        _rottation.eulerAngles = _rot;
        _cameraTransform.rotation = _rottation;
        // 隨時確定遊戲鏡頭是正的
    }
    /// <summary>
    /// 怪物血量低於設定值時跳出購買武器教學
    /// 條件: 尚未持有武器10207 且當前持有的鑽石至少15個
    /// </summary>
    /// <param name="eventData"></param>
    void FirstBuyWeaponTeach(EventData eventData)
    {
        // The HP threshold is read from config as a string and parsed with ToFloat on each hurt
        // event.
        if (Singleton<HitMonster.Feature.GamePlayData>.Instance.monsterData.HPData.Value <= GameSettingDataManager.GetData<ConfigData>(ConfigType.FirstBuyWeaponTeachMonsterHP.ToString()).Setting.ToFloat())
        {
            Client.Models.SavedDataStructure.PlayerData _playerData = Singleton<RuntimeDataHolder>.Instance.PlayerData;
            Dictionary<string, Client.Models.RuntimeDataStructure.WeaponItemData> _weaponContainer = Client.Models.DataHelper.PlayerDataHelper.GetWeaponItemContainer(_playerData);
            if (_weaponContainer.ContainsKey("10207"))
            {
                return;
            }

            if (_playerData.ResourceDataContainer.GetAmount((byte)Client.Models.GameSettingData.ResourceType.DIAMOND) >= 15)//破關獎勵也是一百多顆 所以用十五顆當下線
            {               
                UIManager.GetUI("FirstBuyWeaponTeaching", UIManager.CanvasTarget.NGUICamera);
            }
        }
    }

    /// <summary>
    /// The payload is cast to Notification&lt;bool&gt;; a true lock forces the follow object off
    /// and runs StopDrag, whose release step is skipped while the lock is set.
    /// </summary>
    void LockMonster(EventData eventData)
    {
        Notification<bool> notification = eventData as Notification<bool>;
        lockMonsterType = notification.Parameter;
        if (lockMonsterType)
        {
            StopFollowMouse(FollowMouseObject);
            StopDrag();
        }        
    }
}
