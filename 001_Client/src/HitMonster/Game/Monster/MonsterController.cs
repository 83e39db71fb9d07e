/*
 * Drives one ragdoll monster that the player hits, drags and knocks around, turning its health
 * into reaction bands, textures, voice clips, coins and NavMesh wandering. OnHurt is the main
 * entry point. It converts damage into coins through CheckThrowMoney, lowers HP through
 * monsterData, and knocks the body sideways with the NavMeshAgent briefly switched off. It then
 * either kills the monster, reviving it later in some stages, or feeds UnbalanceController, whose
 * callback is OnUnbalance. ClickReaction turns the HP ratio into a Reaction band, and the status
 * methods map that band plus the weapon's attribute to head and body textures read from JSON in
 * MonsterHitData. Event-center listeners added in Awake and removed in OnDestroy handle game end,
 * idle wandering, weapon changes and locking.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using Newtonsoft.Json;
using EvtaRio.Library;
using RootMotion.Dynamics;
using UnityEngine;
using UnityEngine.AI;
using Client;
using Client.Advertisements;
using Client.Event;
using Client.Models.GameSettingData;
using Client.UI;
using HitMonster.Feature;

namespace HitMonster.Game.Monster
{
    public class MonsterController : MonoBehaviour
    {
        /// <summary>
        /// Assigned in Start, so it stays null until a monster has started, and each monster that
        /// starts overwrites it.
        /// </summary>
        private static MonsterController instance;

        /// <summary>
        /// Health bands; ClickReaction only produces Dead, Serious, Minor and Health. The member
        /// names double as keys into the JSON reaction tables via ToString, so renaming one breaks
        /// the texture lookup for that band.
        /// </summary>
        public enum Reaction
        {
            Dead = 0,
            Serious = 1,
            Minor = 2,
            Health = 3,
            Hit = 4,
            Drag = 5,
        }

        public enum MonsterMaterial
        {
            body = 0,
            head = 1,
        }

        /// <summary>
        /// Keys for the clip lists set up in the inspector through monsterAudioPrefab.
        /// </summary>
        public enum MonsterAudio
        {
            Hit = 0,
            provocative = 1,
            Dead = 2,
            RareHit = 3,
            Drag = 4,
            Idle = 5,
            ChangeWeapon = 6,
        }

        /// <summary>
        /// Last band seen by the status methods, compared with ClickReaction to detect a band
        /// change.
        /// </summary>
        public Reaction NowReaction = Reaction.Health;

        /// <summary>
        /// Health ratio at or below which ClickReaction reports Dead.
        /// </summary>
        private const float DEAD_VALUE = 0.0f;
        public const float HURT_OVER_TIME = 0.5f;

        public MonsterData monsterData;
        public MonsterMaterialController monsterMaterialController;

        public Animator animator;
        public NavMeshAgent Agent;


        public MonsterAnimatorOverrideState monsterAnimatorOverrideState;

        /// <summary>
        /// Start stores the spawn point here; PlayIdleAudio later overwrites it with each random
        /// wander target.
        /// </summary>
        private Vector3 DefaultPostion;

        /// <summary>
        /// The first muscle's joint serves as the ragdoll root for distance checks, forces and
        /// effect placement.
        /// </summary>
        public GameObject puppetMasterRoot
        {
            get { return puppetMaster.muscles[0].joint.gameObject; }
        }

        /// <summary>
        /// Returns the first muscle whose name contains the substring; if none matches, it falls
        /// back to the first muscle, like puppetMasterRoot. The hand and foot getters below follow
        /// the same rule.
        /// </summary>
        public GameObject puppetMasterHead
        {
            get
            {
                foreach (var item in puppetMaster.muscles)
                {
                    if (item.name.IndexOf("Head") >= 0)
                        return item.joint.gameObject;
                }

                return puppetMaster.muscles[0].joint.gameObject;
            }
        }

        public GameObject puppetMasterLHand
        {
            get
            {
                foreach (var item in puppetMaster.muscles)
                {
                    if (item.name.IndexOf("L Hand") >= 0)
                        return item.joint.gameObject;
                }

                return puppetMaster.muscles[0].joint.gameObject;
            }
        }

        public GameObject puppetMasterRHand
        {
            get
            {
                foreach (var item in puppetMaster.muscles)
                {
                    if (item.name.IndexOf("R Hand") >= 0)
                        return item.joint.gameObject;
                }

                return puppetMaster.muscles[0].joint.gameObject;
            }
        }

        public GameObject puppetMasterLFoot
        {
            get
            {
                foreach (var item in puppetMaster.muscles)
                {
                    if (item.name.IndexOf("L Foot") >= 0)
                        return item.joint.gameObject;
                }

                return puppetMaster.muscles[0].joint.gameObject;
            }
        }

        public GameObject puppetMasterRFoot
        {
            get
            {
                foreach (var item in puppetMaster.muscles)
                {
                    if (item.name.IndexOf("R Foot") >= 0)
                        return item.joint.gameObject;
                }

                return puppetMaster.muscles[0].joint.gameObject;
            }
        }

        public PuppetMaster puppetMaster;
        public Transform AttachedRoot;
        public BehaviourPuppet behaviourPuppet;
        private Rigidbody HitPart;
        private SkinnedMeshRenderer meshRenderer;
        /// <summary>
        /// Weapon of the most recent accepted hit; null until OnHurt first runs, and read by the
        /// status methods and OnUnbalance.
        /// </summary>
        private WeaponData HitWeaponData;
        private UnbalanceController unbalanceController;
        public MonsterTalkController monsterTalkController;

        public Transform TalkAnchor;

        private float DeadValue;
        private float MinorValue;
        private float HealthValue;
        /// <summary>
        /// Status effect that picks which JSON reaction table drives the textures; set from the
        /// weapon on each hit and reset to NoneStatus by Revive.
        /// </summary>
        public MonsterHitDataType AttachAttribute;
        private MonsterHitData monsterHitData;
        private int AllMoney;
        /// <summary>
        /// Coins already thrown in the current life; it caps the final drop in CheckThrowMoney and
        /// is cleared by Revive.
        /// </summary>
        private int TotalThrowMoney;
        /// <summary>
        /// HurtAfterTime counts seconds since the last hit or drag start; once it reaches HurtTime,
        /// the Teaching_Time setting, Update shows the teaching UI.
        /// </summary>
        private float HurtAfterTime;
        private float HurtTime;
        /// <summary>
        /// True from OnDrag until the next get-up event; while set, the teaching timer does not
        /// advance.
        /// </summary>
        private bool DragType;
        /// <summary>
        /// Set when gameplay ends; from then on OnHurt ignores every hit.
        /// </summary>
        private bool Invincible;
        /// <summary>
        /// Deaths counted only in revive stages; every third one schedules an interstitial ad.
        /// </summary>
        private int deadNumber;
        public bool lockType;
        /// <summary>
        /// Timer that re-plays drag voice clips back to back while dragging; null when no loop is
        /// running.
        /// </summary>
        private CountDownTimer DragTimer;
        /// <summary>
        /// Damage carried over between hits because it was worth less than a whole coin, or the
        /// fractional remainder of a coin.
        /// </summary>
        private int TempInsufficientThrowMoneyDamage;

        /// <summary>
        /// Logs an error and returns null when asked before any monster has run Start.
        /// </summary>
        public static MonsterController Instance
        {
            get
            {
                if (instance == null)
                {
                    Debug.LogError("Get MonsterController Is Null");
                    return null;
                }

                return instance;
            }
        }

        #region Audio

        #region Callback

        /// <summary>
        /// Listeners are registered here and removed in OnDestroy, so a destroyed monster receives
        /// no further events.
        /// </summary>
        private void Awake()
        {
            EventCenter.AddListener(GameEvent.GAME_END_GAMEPLAY, GamePlayTimeUp);
            EventCenter.AddListener(GameEvent.MONSTER_CHANGE_IDLE, PlayIdleAudio);
            EventCenter.AddListener(GameEvent.CHANGE_WEAPON, ChangeWeaponPlayAudio);
            EventCenter.AddListener(GameEvent.MONSTER_ON_LOCK, LockMonster);
        }

        /// <summary>
        /// Also removes the drag audio timer so it cannot call back into this destroyed component.
        /// </summary>
        private void OnDestroy()
        {
            EventCenter.RemoveListener(GameEvent.GAME_END_GAMEPLAY, GamePlayTimeUp);
            EventCenter.RemoveListener(GameEvent.MONSTER_CHANGE_IDLE, PlayIdleAudio);
            EventCenter.RemoveListener(GameEvent.CHANGE_WEAPON, ChangeWeaponPlayAudio);
            EventCenter.RemoveListener(GameEvent.MONSTER_ON_LOCK, LockMonster);
            if (DragTimer != null)
            {
                TimerManager.Instance.RemoveHeartbeat(DragTimer);
                DragTimer = null;
            }
        }

        private void GamePlayTimeUp(EventData eventData)
        {
            Invincible = true;
        }

        #endregion

        [SerializeField] private AudioSource audioSource;

        private Dictionary<MonsterAudio, List<AudioClip>> MonsterAudioDictionary;

        [Serializable]
        public struct MonsterAudioPrefab
        {
            public MonsterAudio type;
            public List<AudioClip> prefab;
        }

        [SerializeField] private MonsterAudioPrefab[] monsterAudioPrefab;

        /// <summary>
        /// Unless ForcePlay is set, a clip that is already playing wins and the new one is dropped,
        /// not queued. Only the death clip is forced.
        /// </summary>
        public void PlayAudio(AudioClip audioClip, bool ForcePlay = false)
        {
            if (!ForcePlay)
            {
                if (audioSource.isPlaying)
                    return;
            }

            audioSource.clip = audioClip;
            audioSource.Play();
        }

        /// <summary>
        /// Returns null for a type that has no inspector entry.
        /// </summary>
        private List<AudioClip> GetMonsterAudioList(MonsterAudio key)
        {
            if (MonsterAudioDictionary.ContainsKey(key))
                return MonsterAudioDictionary[key];
            else
                return null;
        }

        /// <summary>
        /// Picks a uniformly random clip. The int overload of Random.Range excludes its upper
        /// bound, so a list of 3 yields index 0, 1 or 2; the list must hold at least one clip.
        /// </summary>
        private AudioClip GetMonsterAudio(List<AudioClip> list)
        {
            return list[UnityEngine.Random.Range(0, list.Count)];
        }

        /// <summary>
        /// Builds the lookup from the inspector array; if two entries share a type, the first
        /// entry's list is kept.
        /// </summary>
        private void InitMonsterAudio()
        {
            MonsterAudioDictionary = new Dictionary<MonsterAudio, List<AudioClip>>();
            foreach (MonsterAudioPrefab monsterAudio in monsterAudioPrefab)
            {
                if (!MonsterAudioDictionary.ContainsKey(monsterAudio.type))
                {
                    MonsterAudioDictionary.Add(monsterAudio.type, monsterAudio.prefab);
                }
            }
        }

        #endregion

        #region Life

        /// <summary>
        /// Reads configuration that the rest of this code depends on: the hit data for this
        /// monster's ID, the teaching delay, the walk speed and the reaction thresholds. The
        /// thresholds arrive as percentages and are divided by 100, so a Minor_Reaction_Value of 30
        /// becomes 0.3. It also adds the material, unbalance and talk controllers at run time and
        /// preloads the death effect that HeavyPressureStatusPerformed spawns later.
        /// </summary>
        private void Start()
        {
            instance = this;
            monsterHitData = GameSettingDataManager.GetData<MonsterHitData>(monsterData.ID);
            HurtTime = GameSettingDataManager
                .GetData<ConfigData>(ConfigType.Teaching_Time.ToString())
                .Setting.ToFloat();
            meshRenderer = gameObject.GetComponentInChildren<SkinnedMeshRenderer>();
            behaviourPuppet = gameObject.GetComponentInChildren<BehaviourPuppet>();
            // The renderer and hit data must be found before Init, because
            // SetMonsterResourceTexture below goes through this controller.
            monsterMaterialController = gameObject.AddComponent<MonsterMaterialController>();
            monsterMaterialController.Init(this, meshRenderer, monsterHitData);

            HeavyPressureStatus model = JsonConvert.DeserializeObject<HeavyPressureStatus>(
                monsterHitData.HeavyPressureStatus);
            Singleton<GameObjectHolder>.Instance.LoadMonsterEffectResource(model.DeadPerformance);

            Agent.autoRepath = true;
            Agent.speed = GameSettingDataManager
                .GetData<ConfigData>(ConfigType.Monster_Move_Speed.ToString()).Setting.ToFloat();
            DefaultPostion = Agent.gameObject.transform.position;
            DeadValue = DEAD_VALUE;
            MinorValue = GameSettingDataManager.GetData<ConfigData>("Minor_Reaction_Value").Setting.ToFloat() /
                         100f;
            HealthValue = GameSettingDataManager.GetData<ConfigData>("Health_Reaction_Value").Setting
                .ToFloat() / 100f;
            monsterMaterialController.SetMonsterResourceTexture();
            AllMoney = monsterData.MaxMoney;

            unbalanceController = gameObject.AddComponent<UnbalanceController>();
            // Hands OnUnbalance to the controller as its callback; OnHurt later feeds it each
            // weapon's Unbalance value.
            unbalanceController.Initialization(monsterData.Unbalance, OnUnbalance);

            monsterTalkController = gameObject.AddComponent<MonsterTalkController>();
            monsterTalkController.Initialization(TalkAnchor, monsterData);


            InitMonsterAudio();
        }

        private void Update()
        {
            // Ends a wander once the agent is within 0.1 units of its destination: it returns to
            // idle, faces the default rotation and allows talking again.
            if (animator.GetBool("Walk") && ClickAgentInDestination())
            {
                animator.SetBool("Walk", false);
                monsterAnimatorOverrideState.PlayIdle();
                Agent.gameObject.transform.rotation = Quaternion.identity;
                monsterAnimatorOverrideState.EnableTalk = true;
            }

            // A body flung 20 or more units from the world origin is pulled back by FixPostion.
            if (Vector3.Distance(Vector3.zero, puppetMasterRoot.transform.position) >= 20.0f)
            {
                FixPostion();
            }

            // The timer only advances while the monster is not dragged. On reaching HurtTime it
            // resets and shows the teaching UI, so the hint repeats every HurtTime seconds without
            // a hit.
            if (HurtAfterTime >= HurtTime)
            {
                HurtAfterTime = 0.0f;
                ControlTeachingUI.Instance.ShowTeaching();
            }
            else
            {
                if (!DragType)
                    HurtAfterTime += Time.deltaTime;
            }

            // Re-applied every frame, so the puppet stays dead for as long as health sits in the
            // Dead band.
            if (ClickReaction() == Reaction.Dead)
            {
                puppetMaster.state = PuppetMaster.State.Dead;
            }
        }

        #endregion

        #region GetUp

        /// <summary>
        /// Ignored while the object is inactive or locked. Ends a drag by re-enabling the agent,
        /// restores the base texture, and snaps a body that got up above ground level to y = 0.
        /// Turning the agent off and on afterwards makes it take up the new position.
        /// </summary>
        public void OnGetUpEvent()
        {
            if (!gameObject.activeSelf)
                return;
            if (lockType)
                return;
            if (DragType)
            {
                DragType = false;
                Agent.enabled = true;
                monsterTalkController.OnStopDrag();
            }

            monsterMaterialController.SetMonsterResourceTexture();
            if (Agent.gameObject.transform.position.y > 0)
            {
                Agent.gameObject.transform.position = new Vector3(Agent.gameObject.transform.position.x, 0,
                    Agent.gameObject.transform.position.z);
                Agent.enabled = false;
                Agent.enabled = true;
            }
        }

        /// <summary>
        /// Applies the same ground snap as OnGetUpEvent, then halts the agent and resets rotation
        /// before idling. Unlike OnGetUpEvent, it leaves the drag state and textures alone.
        /// </summary>
        public void OnRegainBalance()
        {
            if (!gameObject.activeSelf)
                return;
            if (lockType)
                return;
            Debug.Log("**OnRegainBalance**");
            if (Agent.gameObject.transform.position.y > 0)
            {
                Agent.gameObject.transform.position = new Vector3(Agent.gameObject.transform.position.x, 0,
                    Agent.gameObject.transform.position.z);
                Agent.enabled = false;
                Agent.enabled = true;
            }

            if (this.Agent.enabled && this.Agent.isOnNavMesh)
            {
                this.Agent.isStopped = true;
                Agent.gameObject.transform.rotation = Quaternion.identity;
            }


            monsterAnimatorOverrideState.PlayIdle();
        }

        #endregion

        #region Hurt

        /// <summary>
        /// value arrives as a negative HP change, which CheckThrowMoney flips into damage. Hits are
        /// ignored once HP is zero or after gameplay has ended. CheckThrowMoney runs before
        /// ChangeValue, so it still sees the pre-hit HP when deciding whether this hit finishes the
        /// monster.
        /// </summary>
        public void OnHurt(float value, string colliderName, WeaponData weaponData, bool hitDirection)
        {
            if (monsterData.HPData.Value <= 0)
            {
                return;
            }

            if (Invincible)
            {
                return;
            }

            // A hit restarts the teaching countdown and halts any wander.
            HurtAfterTime = 0.0f;
            if (this.Agent.enabled && this.Agent.isOnNavMesh)
            {
                this.Agent.isStopped = true;
            }

            HitWeaponData = weaponData;

            AttachAttribute = weaponData.Attribute;
            if (!lockType)
                monsterAnimatorOverrideState.CheckHitPlayAnumationEvent(colliderName);

            CheckThrowMoney(value.ToInt());
            // About 80% of hits draw from the Hit list and the rest from RareHit; the call is not
            // forced, so a clip already playing suppresses it.
            PlayAudio(GetMonsterAudio(UnityEngine.Random.Range(0f, 1f) <= 0.8f?GetMonsterAudioList(MonsterAudio.Hit):GetMonsterAudioList(MonsterAudio.RareHit)));
            monsterData.HPData.ChangeValue(value.ToInt());
            ConfigData criticalStrikeConfig = GameSettingDataManager.GetData<ConfigData>(ConfigType
                .Critical_Strike.ToString());

            // Critical flag: the int Random.Range gives 0 to 99, so a Critical_Strike setting of
            // 10 matches 11 of the 100 values.
            EventCenter.Notify(GameEvent.MONSTER_HURT,
                new Notification<bool>(UnityEngine.Random.Range(0, 100) <=
                                       criticalStrikeConfig.Setting.ToFloat()));

            if (monsterData.HPData.Value <= 0)
            {
                // Started by name so the final rainbow coin drop is spread out over time while the
                // death plays.
                StartCoroutine("ThrowLastMoney", monsterData.DeadMoney);
                // Stages whose ID starts with "1" end on death and raise MONSTER_DEAD. Any other
                // stage counts the death, schedules an interstitial after 3 s on every third
                // death, and revives the monster after 4 s.
                if (Singleton<GameData>.Instance.BattleStageID.Substring(0, 1) == "1")
                {
                    Dead();
                    EventCenter.Notify(GameEvent.MONSTER_DEAD, null);
                }
                else
                {
                    deadNumber++;
                    Dead();
                    if (deadNumber % 3 == 0)
                    {
                        this.Invoke("PlayInterstitialAdvertisement", 3f);
                    }

                    this.Invoke("Revive", 4f);
                }
            }
            else
            {
                // OnHitAnimationFinish is cancelled and rescheduled, so rapid hits keep pushing
                // the return to idle 0.5 s past the latest one.
                monsterMaterialController.HurtShow();
                if (!lockType)
                {
                    this.CancelInvoke("OnHitAnimationFinish");
                    this.Invoke("OnHitAnimationFinish", 0.5f);
                }

                // The agent is switched off before the body is moved, so the agent does not drive
                // the direct position change below; HurtMove turns it back on 0.1 s later.
                if (Agent.enabled && Agent.isOnNavMesh && !lockType)
                {
                    Agent.isStopped = true;
                    Agent.enabled = false;
                }


                if (!lockType)
                {
                    // Knockback: a true hitDirection moves x by +0.5 to +1, a false one by -1 to
                    // -0.5; y is lifted to 0.6 and z reset to 0. From x = 2, a true hit lands the
                    // body between x = 2.5 and 3.
                    Agent.gameObject.transform.position = new Vector3(Agent.gameObject.transform.position.x +
                                                                      (hitDirection
                                                                          ? UnityEngine.Random.Range(0.5f, 1f)
                                                                          : UnityEngine.Random.Range(-1f, -.5f)),
                        0.6f,
                        0);
                    monsterTalkController.OnHurt();
                    // Unity's StopCoroutine by name only stops a routine started by name, so both
                    // calls use the string form, and each new hit restarts the 0.1 s delay.
                    StopCoroutine("HurtMove");
                    StartCoroutine("HurtMove");
                    unbalanceController.AddUnbalance(weaponData.Unbalance);
                }
            }
        }


        private IEnumerator HurtMove()
        {
            yield return new WaitForSeconds(0.1f);
            Agent.enabled = true;
        }

        #endregion

        #region Drag

        /// <summary>
        /// Starts a drag: stops walking, pauses the teaching timer through DragType, and frees the
        /// body by turning the agent off. It also starts the drag voice loop. The loop timer runs
        /// for the chosen clip's length even if PlayAudio dropped that clip because another was
        /// still playing.
        /// </summary>
        public void OnDrag()
        {
            animator.SetBool("Walk", false);
            DragType = true;
            HurtAfterTime = 0.0f;
            Agent.enabled = false;
            monsterMaterialController.OnDrag();
            monsterTalkController.OnDrag();
            AudioClip dragAudio = GetMonsterAudio(GetMonsterAudioList(MonsterAudio.Drag));
            PlayAudio(dragAudio);
            DragTimer = new CountDownTimer(
                dragAudio.length,
                PlayAgainDragAudio);
            TimerManager.Instance.AddHeartbeat(DragTimer);
            monsterAnimatorOverrideState.EnableTalk = false;
        }

        /// <summary>
        /// Timer callback that chains itself: it removes the finished timer and stops once HP is
        /// zero. Otherwise it plays another random drag clip and schedules the next call after that
        /// clip's length.
        /// </summary>
        private void PlayAgainDragAudio()
        {
            TimerManager.Instance.RemoveHeartbeat(DragTimer);
            if (monsterData.HPData.Value <= 0)
                return;
            AudioClip dragAudio = GetMonsterAudio(GetMonsterAudioList(MonsterAudio.Drag));
            PlayAudio(dragAudio);
            DragTimer = new CountDownTimer(
                dragAudio.length,
                PlayAgainDragAudio);
            TimerManager.Instance.AddHeartbeat(DragTimer);
        }

        /// <summary>
        /// Locked monsters ignore this. Otherwise the drag voice loop ends and ReviveState runs a
        /// second later. DragType itself stays true until OnGetUpEvent.
        /// </summary>
        public void OnStopDrag()
        {
            if (!lockType)
            {
                monsterAnimatorOverrideState.EnableTalk = true;
                if (DragTimer != null)
                {
                    TimerManager.Instance.RemoveHeartbeat(DragTimer);
                    DragTimer = null;
                }

                Invoke("ReviveState", 1f);
            }
        }

        #endregion

        #region Dead

        /// <summary>
        /// The death clip is forced so it interrupts whatever is playing; the kill uses the
        /// puppet's current stateSettings.
        /// </summary>
        void Dead()
        {
            monsterTalkController.OnDead();
            PlayAudio(GetMonsterAudio(GetMonsterAudioList(MonsterAudio.Dead)), true);
            puppetMaster.Kill(puppetMaster.stateSettings);
        }

        public bool IsDead()
        {
            return puppetMaster.state == PuppetMaster.State.Dead;
        }

        #endregion

        #region ChangeState

        /// <summary>
        /// Toggles life: an Alive puppet is killed with HP set to 0, and any other state, dead or
        /// frozen, is resurrected at full HP. Unlike Revive, it resets no coins, attribute or
        /// scale.
        /// </summary>
        public void OnChangeState()
        {
            if (puppetMaster.state == PuppetMaster.State.Alive)
            {
                puppetMaster.Kill(puppetMaster.stateSettings);
                monsterData.HPData.SetValue(0);
            }
            else
            {
                puppetMaster.Resurrect();
                monsterData.HPData.SetValue(monsterData.HPData.MaxValue);
            }

            monsterMaterialController.SetMonsterResourceTexture();
        }

        #endregion

        #region Revice

        /// <summary>
        /// Returns the monster to a fresh life: full HP, NoneStatus, base textures, and a cleared
        /// coin counter so the next life can drop all MaxMoney again. The Y scale eases back to 1
        /// over 0.1 s, and the animator and puppet objects are shown again, undoing the
        /// heavy-pressure death that squashes and hides them.
        /// </summary>
        public void Revive()
        {
            puppetMaster.Resurrect();
            AttachAttribute = MonsterHitDataType.NoneStatus;
            monsterData.HPData.SetValue(monsterData.HPData.MaxValue);
            monsterMaterialController.SetMonsterResourceTexture();
            monsterTalkController.OnRevive();
            TotalThrowMoney = 0;
            gameObject.transform.DOScaleY(1f, 0.1f);
            animator.gameObject.SetActive(true);
            puppetMaster.gameObject.SetActive(true);
            puppetMaster.FixMusclePositions();
        }

        #endregion

        #region FixPostion

        /// <summary>
        /// Recovers a body that flew too far. The second constraints assignment replaces the first,
        /// leaving only the Z position frozen. Mapping and pin weights drop to 0 and the agent is
        /// off while the root is moved to (0, 7, 0) and the PuppetMaster fix-up calls run; then the
        /// weights and agent are restored. OnUnbalance runs in between, freezing the puppet and
        /// scheduling ReviveState.
        /// </summary>
        public void FixPostion()
        {
            puppetMasterRoot.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePosition;
            puppetMasterRoot.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionZ;
            puppetMaster.mappingWeight = 0f;
            puppetMaster.pinWeight = 0f;
            Agent.enabled = false;
            OnUnbalance();

            Agent.gameObject.transform.position = new Vector3(0, 7, 0);
            puppetMaster.FixMusclePositions();
            puppetMaster.FixTargetToSampledState(1f);
            puppetMaster.pinWeight = 1f;
            puppetMaster.mappingWeight = 1f;
            Agent.enabled = true;
        }

        #endregion

        #region OnEvent

        /// <summary>
        /// Runs 0.5 s after the latest surviving hit: halts the agent, idles, resets rotation and
        /// allows talking again.
        /// </summary>
        void OnHitAnimationFinish()
        {
            if (this.Agent.enabled && this.Agent.isOnNavMesh)
            {
                this.Agent.isStopped = true;
            }

            monsterAnimatorOverrideState.PlayIdle();
            Agent.gameObject.transform.rotation = Quaternion.identity;
            monsterAnimatorOverrideState.EnableTalk = true;
        }

        #endregion

        #region Status

        /// <summary>
        /// Returns true when the health band changed since the last check, updating NowReaction and
        /// AttachAttribute. The Dead band takes the weapon's DeadAttribute and other bands its
        /// normal Attribute. It also returns true on every call while the band stays Health.
        /// HitWeaponData is read here, so OnHurt must have run at least once.
        /// </summary>
        public bool ClickStatusEvent()
        {
            Debug.Log(ClickReaction().ToString() + "," + NowReaction);
            var reaction = ClickReaction();
            if (reaction != NowReaction)
            {
                NowReaction = reaction;
                AttachAttribute = NowReaction == Reaction.Dead
                    ? HitWeaponData.DeadAttribute
                    : HitWeaponData.Attribute;
                return true;
            }
            else
            {
                if (reaction == Reaction.Health)
                    return true;
                return false;
            }
        }

        /// <summary>
        /// Applies textures for the current band. On a band change it updates NowReaction and
        /// AttachAttribute as ClickStatusEvent does. With the band unchanged it continues only for
        /// ThunderStatus, so thunder re-applies on every call while other statuses apply once per
        /// band. For example, HP falling from 80% to 50% moves Health to Minor and runs the
        /// attribute's handler once.
        /// </summary>
        public void ClickAndChangeStatusEvent()
        {
            var reaction = ClickReaction();
            if (reaction != NowReaction)
            {
                NowReaction = reaction;
                AttachAttribute = NowReaction == Reaction.Dead
                    ? HitWeaponData.DeadAttribute
                    : HitWeaponData.Attribute;
            }
            else
            {
                if (reaction == NowReaction && AttachAttribute != MonsterHitDataType.ThunderStatus)
                    return;
                else
                {
                    if (AttachAttribute != MonsterHitDataType.ThunderStatus)
                        return;
                }
            }

            switch (AttachAttribute)
            {
                case MonsterHitDataType.NoneStatus:
                    NoneStatusPerformed();
                    break;
                case MonsterHitDataType.CuttingStatus:
                    CuttingStatusPerformed();
                    break;
                case MonsterHitDataType.HeavyPressureStatus:
                    HeavyPressureStatusPerformed();
                    break;
                case MonsterHitDataType.CombustionStatus:
                    CombustionStatusPerformed();
                    break;
                case MonsterHitDataType.PoisonStatus:
                    PoisonStatusPerformed();
                    break;
                case MonsterHitDataType.CorrosionStatus:
                    CorrosionStatusPerformed();
                    break;
                case MonsterHitDataType.ThunderStatus:
                    ThunderStatusPerformed();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Looks up the current band's name, for example "Minor", in the JSON reaction table and
        /// sets the head and body textures; a band missing from the table leaves the textures
        /// unchanged. The handlers below use the same lookup.
        /// </summary>
        public void NoneStatusPerformed()
        {
            NoneStatus Model = JsonConvert.DeserializeObject<NoneStatus>(monsterHitData.NoneStatus);
            if (Model.Reaction.ContainsKey(ClickReaction().ToString()))
                monsterMaterialController.SetHeadAndBodyReactionTexture(
                    Model.Reaction[ClickReaction().ToString()].head,
                    Model.Reaction[ClickReaction().ToString()].body);
        }

        /// <summary>
        /// Both branches run the same lookup, so the Dead band is treated like any other key.
        /// </summary>
        private void CuttingStatusPerformed()
        {
            CuttingStatus Model = JsonConvert.DeserializeObject<CuttingStatus>(monsterHitData.CuttingStatus);
            if (NowReaction == Reaction.Dead)
            {
                if (Model.Reaction.ContainsKey(ClickReaction().ToString()))
                    monsterMaterialController.SetHeadAndBodyReactionTexture(
                        Model.Reaction[ClickReaction().ToString()].head,
                        Model.Reaction[ClickReaction().ToString()].body);
            }
            else
            {
                if (Model.Reaction.ContainsKey(ClickReaction().ToString()))
                    monsterMaterialController.SetHeadAndBodyReactionTexture(
                        Model.Reaction[ClickReaction().ToString()].head,
                        Model.Reaction[ClickReaction().ToString()].body);
            }
        }

        /// <summary>
        /// At the Dead band the monster is squashed instead of retextured: the puppet freezes,
        /// internal collisions on kill are turned off, and the Y scale tweens to
        /// Heavy_Pressure_Value over Heavy_Pressure_Time seconds. Halfway through, after 0.5 s of a
        /// 1 s press for example, a timer hides the puppet and animator and spawns the
        /// DeadPerformance effect preloaded in Start on the ground below the root.
        /// </summary>
        private void HeavyPressureStatusPerformed()
        {
            HeavyPressureStatus Model = JsonConvert.DeserializeObject<HeavyPressureStatus>(monsterHitData.HeavyPressureStatus);
            if (NowReaction == Reaction.Dead)
            {
                puppetMaster.state = PuppetMaster.State.Frozen;
                puppetMaster.stateSettings.enableInternalCollisionsOnKill = false;
                gameObject.transform.DOScaleY(
                    GameSettingDataManager.GetData<ConfigData>("Heavy_Pressure_Value").Setting
                        .ToFloat(),
                    GameSettingDataManager.GetData<ConfigData>("Heavy_Pressure_Time").Setting
                        .ToFloat());
                CountDownTimer Timer = new CountDownTimer(
                    GameSettingDataManager.GetData<ConfigData>("Heavy_Pressure_Time").Setting
                        .ToFloat() * 0.5f, () =>
                    {
                        puppetMaster.gameObject.SetActive(false);
                        animator.gameObject.SetActive(false);
                        var GeEffect = GameObject.Instantiate(
                            Singleton<GameObjectHolder>.Instance.GetMonsterEffectResource(
                                Model.DeadPerformance)
                        );
                        var Position = puppetMasterRoot.transform.position;
                        GeEffect.transform.position = new Vector3(Position.x, 0, Position.z);
                        Debug.Log("TimeUpAction");
                    }, 1f, null);
                TimerManager.Instance.AddHeartbeat(Timer);
            }
            else
            {
                if (Model.Reaction.ContainsKey(ClickReaction().ToString()))
                    monsterMaterialController.SetHeadAndBodyReactionTexture(
                        Model.Reaction[ClickReaction().ToString()].head,
                        Model.Reaction[ClickReaction().ToString()].body);
            }
        }

        /// <summary>
        /// Both branches run the same lookup, so the Dead band is treated like any other key.
        /// </summary>
        private void CombustionStatusPerformed()
        {
            CombustionStatus Model = JsonConvert.DeserializeObject<CombustionStatus>(monsterHitData.CombustionStatus);
            if (NowReaction == Reaction.Dead)
            {
                if (Model.Reaction.ContainsKey(ClickReaction().ToString()))
                    monsterMaterialController.SetHeadAndBodyReactionTexture(
                        Model.Reaction[ClickReaction().ToString()].head,
                        Model.Reaction[ClickReaction().ToString()].body);
            }
            else
            {
                if (Model.Reaction.ContainsKey(ClickReaction().ToString()))
                    monsterMaterialController.SetHeadAndBodyReactionTexture(
                        Model.Reaction[ClickReaction().ToString()].head,
                        Model.Reaction[ClickReaction().ToString()].body);
            }
        }

        /// <summary>
        /// No special Dead handling; the Dead band is just another table key.
        /// </summary>
        private void PoisonStatusPerformed()
        {
            PoisonStatus Model = JsonConvert.DeserializeObject<PoisonStatus>(monsterHitData.PoisonStatus);
            if (Model.Reaction.ContainsKey(ClickReaction().ToString()))
                monsterMaterialController.SetHeadAndBodyReactionTexture(
                    Model.Reaction[ClickReaction().ToString()].head,
                    Model.Reaction[ClickReaction().ToString()].body);
        }

        /// <summary>
        /// At the Dead band the textures are left as they are; the other bands use the table.
        /// </summary>
        private void CorrosionStatusPerformed()
        {
            CorrosionStatus Model = JsonConvert.DeserializeObject<CorrosionStatus>(monsterHitData.CorrosionStatus);
            if (NowReaction == Reaction.Dead)
            {
            }
            else
            {
                if (Model.Reaction.ContainsKey(ClickReaction().ToString()))
                    monsterMaterialController.SetHeadAndBodyReactionTexture(
                        Model.Reaction[ClickReaction().ToString()].head,
                        Model.Reaction[ClickReaction().ToString()].body);
            }
        }

        /// <summary>
        /// Reached on every ClickAndChangeStatusEvent call while the attribute is ThunderStatus,
        /// not only on band changes.
        /// </summary>
        private void ThunderStatusPerformed()
        {
            ThunderStatus Model = JsonConvert.DeserializeObject<ThunderStatus>(monsterHitData.ThunderStatus);
            if (Model.Reaction.ContainsKey(ClickReaction().ToString()))
                monsterMaterialController.SetHeadAndBodyReactionTexture(
                    Model.Reaction[ClickReaction().ToString()].head,
                    Model.Reaction[ClickReaction().ToString()].body);
        }

        #endregion

        #region MonsterReaction

        /// <summary>
        /// Compares against the destination flattened to y = 0, while the agent's own y is kept, so
        /// a raised body counts as farther away.
        /// </summary>
        private bool ClickAgentInDestination()
        {
            Vector3 a = Agent.destination;
            a.y = 0.0f;
            return Vector3.Distance(Agent.gameObject.transform.position, a) < 0.1f;
        }

        /// <summary>
        /// Maps the HP ratio to a band using thresholds set in Start. With thresholds 0.3 and 0.7
        /// and MaxValue 100, HP 0 gives Dead, 20 gives Serious, 50 gives Minor, and 70 or more
        /// gives Health. A ratio below zero also counts as Dead.
        /// </summary>
        public Reaction ClickReaction()
        {
            var healthValue = monsterData.HPData.Value.ToFloat() / monsterData.HPData.MaxValue.ToFloat();
            if (healthValue <= DeadValue)
            {
                return Reaction.Dead;
            }

            if (healthValue < MinorValue && healthValue > 0)
                return Reaction.Serious;

            if (healthValue >= MinorValue && healthValue < HealthValue)
                return Reaction.Minor;

            return Reaction.Health;
        }

        #endregion

        /// <summary>
        /// Ignored while dead. The Notification&lt;bool&gt; parameter chooses the reaction: true
        /// plays an idle clip and, if the agent is usable, walks to a new random point; false only
        /// plays a provocative clip. DefaultPostion is updated even when the agent cannot move.
        /// </summary>
        private void PlayIdleAudio(EventData eventData)
        {
            if (puppetMaster.state == PuppetMaster.State.Dead)
                return;
            if ((eventData as Notification<bool>).Parameter)
            {
                PlayAudio(GetMonsterAudio(GetMonsterAudioList(MonsterAudio.Idle)));
                DefaultPostion = GetRandomLocation();
                if (Agent.enabled && Agent.isOnNavMesh)
                {
                    Agent.isStopped = false;
                    Agent.SetDestination(DefaultPostion);
                    monsterAnimatorOverrideState.PlayWalk();
                }
            }
            else
            {
                PlayAudio(GetMonsterAudio(GetMonsterAudioList(MonsterAudio.provocative)));
            }
        }

        /// <summary>
        /// Plays a weapon-change clip unless another clip is still playing.
        /// </summary>
        private void ChangeWeaponPlayAudio(EventData eventData)
        {
            PlayAudio(GetMonsterAudio(GetMonsterAudioList(MonsterAudio.ChangeWeapon)));
        }


        public bool GetDragType()
        {
            return DragType;
        }


        /// <summary>
        /// Turns damage into gold coins at MaxMoney coins per MaxValue HP, carrying remainders
        /// between hits. With MaxMoney 50 and MaxValue 100 the rate is 0.5. A 1-damage hit gives
        /// floor(0.5) = 0 coins and is carried; the next 1-damage hit then totals 2 and throws 1
        /// coin.
        /// </summary>
        void CheckThrowMoney(int DamageValue)
        {
            var RainbowMoney = monsterData.MaxMoney; //彩虹金幣數量
            var rainbowMoneyMoreDamage = RainbowMoney / monsterData.HPData.MaxValue.ToFloat(); //彩虹金幣傷害顯示比率
            DamageValue = DamageValue * -1;
            DamageValue += TempInsufficientThrowMoneyDamage;
            TempInsufficientThrowMoneyDamage = 0;
            if (Math.Floor((double)(DamageValue * rainbowMoneyMoreDamage)).ToInt() < 1)
            {
                TempInsufficientThrowMoneyDamage += DamageValue;
                return;
            }

            // If the hit exceeds the remaining pre-hit HP, every coin not yet thrown this life is
            // dropped, that is MaxMoney minus TotalThrowMoney. A hit that brings HP to exactly 0
            // takes the normal branch.
            if (monsterData.HPData.Value - DamageValue < 0)
            {
                var dropdAmount = RainbowMoney - TotalThrowMoney;
                for (int i = 0; i < dropdAmount; i++)
                {
                    TotalThrowMoney += 1;
                    Singleton<GamePlayData>.Instance.gameHUD.ThrowMoney(GoldType.Gold, 1);
                }
            }
            else
            {
                // Normal case: one coin per whole unit of damage times the rate. A 3-damage hit at
                // rate 0.5 throws floor(1.5) = 1 coin, and the 0.5 left over is turned back into
                // damage (0.5 × 2 = 1) and carried to the next hit.
                for (int i = 0; i < Math.Floor((double)(DamageValue * rainbowMoneyMoreDamage)).ToInt(); i++)
                {
                    TotalThrowMoney += 1;
                    Singleton<GamePlayData>.Instance.gameHUD.ThrowMoney(GoldType.Gold, 1);
                }

                var DezimalValue = (DamageValue.ToFloat() * rainbowMoneyMoreDamage) % 1;
                if (DezimalValue > 0f)
                {
                    TempInsufficientThrowMoneyDamage +=
                        (DezimalValue * (1.0f / rainbowMoneyMoreDamage)).ToInt();
                }
            }

            // TempMoney grows by this hit's damage, including carried damage, times the rate,
            // independent of how many coins were actually thrown.
            Singleton<GamePlayData>.Instance.TempMoney += (DamageValue * rainbowMoneyMoreDamage).ToInt();
        }

        /// <summary>
        /// Credits DeadMoney coins times Rainbow_Money_Currency to TempMoney up front, then throws
        /// the rainbow coins one by one. It waits 1 / DeadMoney seconds after each coin and twice
        /// that after coins 0, 5, 10 and so on. With DeadMoney 10 that is 0.2 s after coins 0 and 5
        /// and 0.1 s after the rest, 1.2 s in all; with 0 the loop does not run.
        /// </summary>
        private IEnumerator ThrowLastMoney(int DamageValue)
        {
            var delyTime = 1.0f / DamageValue.ToFloat();
            Singleton<GamePlayData>.Instance.TempMoney += (DamageValue * GameSettingDataManager.GetData<ConfigData>(
                ConfigType
                    .Rainbow_Money_Currency.ToString()).Setting.ToInt());
            for (int i = 0; i < DamageValue; i++)
            {
                TotalThrowMoney += 1;
                Singleton<GamePlayData>.Instance.gameHUD.ThrowMoney(GoldType.Rainbow,
                    GameSettingDataManager.GetData<ConfigData>(ConfigType
                        .Rainbow_Money_Currency.ToString()).Setting.ToInt());
                if (i % 5 == 0)
                {
                    yield return new WaitForSeconds(delyTime * 2.0f);
                }
                else
                {
                    yield return new WaitForSeconds(delyTime);
                }
            }
        }

        /// <summary>
        /// A true parameter locks the monster: the animator override gets the lock flag and the
        /// agent is switched off; false reverses both. Many handlers here return early while
        /// lockType is set.
        /// </summary>
        private void LockMonster(EventData pData)
        {
            lockType = (pData as Notification<bool>).Parameter;
            monsterAnimatorOverrideState.EnableLock = lockType;
            Agent.enabled = !lockType;
        }

        /// <summary>
        /// Knocks a live monster off balance: stops walking and the agent, freezes the puppet, and
        /// applies a velocity change to the root rigidbody. Random.Range(-1, 1) on ints yields -1
        /// or 0, so each side is picked half the time. Sideways and upward amounts come from the
        /// weapon's UnbalanceLR and UnbalanceUpDown ranges, added to the root's angular velocity
        /// components. Without a hit weapon, no force is added.
        /// </summary>
        private void OnUnbalance()
        {
            if (puppetMaster.state == PuppetMaster.State.Dead)
                return;
            animator.SetBool("Walk", false);
            if (Agent.enabled && Agent.isOnNavMesh)
            {
                Agent.isStopped = true;
            }

            puppetMaster.state = PuppetMaster.State.Frozen;
            var angularVelocity = puppetMasterRoot.GetComponent<Rigidbody>().angularVelocity;
            if (HitWeaponData != null)
                puppetMasterRoot.GetComponent<Rigidbody>().AddForce(
                    new Vector3(angularVelocity.x + (UnityEngine.Random.Range(-1, 1) >= 0
                                    ? UnityEngine.Random.Range(HitWeaponData.UnbalanceLRMin,
                                        HitWeaponData.UnbalanceLRMax)
                                    : UnityEngine.Random.Range(-HitWeaponData.UnbalanceLRMax,
                                        -HitWeaponData.UnbalanceLRMin)),
                        angularVelocity.y +
                        UnityEngine.Random.Range(HitWeaponData.UnbalanceUpDownMin, HitWeaponData.UnbalanceUpDownMax),
                        angularVelocity.z), ForceMode.VelocityChange);

            Invoke("ReviveState", 1f);
        }

        /// <summary>
        /// Leaves the puppet frozen while the player is still dragging and never wakes a dead one.
        /// Only OnStopDrag and OnUnbalance schedule this, so a skipped call waits for the next of
        /// those.
        /// </summary>
        private void ReviveState()
        {
            if (puppetMaster.state == PuppetMaster.State.Dead)
                return;
            if (PlayerController.mouseType == PlayerController.MouseType.Drag)
                return;
            puppetMaster.state = PuppetMaster.State.Alive;
        }

        /// <summary>
        /// Picks a wander target on the x axis at y = z = 0. x starts in [-2.5, 2.5] and is pushed
        /// 1 unit away from zero, giving [-3.5, -1) or [1, 3.5]; for example, 0.3 becomes 1.3 and
        /// -2.5 becomes -3.5. Draws repeat until the point is at least 1 unit from the agent's
        /// current destination.
        /// </summary>
        public Vector3 GetRandomLocation()
        {
            NavMeshTriangulation navMeshTriangulation = NavMesh.CalculateTriangulation();
            int i = UnityEngine.Random.Range(0, navMeshTriangulation.indices.Length - 3);
            Vector3 randomLocation;
            do
            {
                randomLocation = Vector3.zero;
                randomLocation.z = 0;
                randomLocation.y = 0;
                randomLocation.x = UnityEngine.Random.Range(-2.5f, 2.5f);
                randomLocation.x += randomLocation.x < 0 ? -1f : 1f;
                randomLocation.x = randomLocation.x > 3.5f ? 3.5f :
                    randomLocation.x < -3.5f ? -3.5f : randomLocation.x;
            } while (Vector3.Distance(randomLocation, Agent.destination) < 1);


            return randomLocation;
        }

        /// <summary>
        /// Scheduled by name from OnHurt on every third death in revive stages.
        /// </summary>
        private void PlayInterstitialAdvertisement()
        {
           AdvertisementsUtility.PlayInterstitialAdvertisement();
        }
    }
}
