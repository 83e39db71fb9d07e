/*
 * Drives a monster's idle animation by swapping the clip behind the "Idle" state of an
 * AnimatorOverrideController. Update counts time while talking is enabled and not locked, then
 * picks a new idle clip and broadcasts MONSTER_CHANGE_IDLE. A MONSTER_HURT event resets that count
 * and pauses it for a configured delay, using a CountDownTimer on TimerManager. Awake registers
 * the hurt listener, and OnDestroy removes it along with any pending timer.
 */
using Client.Event;
using Client.Models.GameSettingData;
using EvtaRio.Library;
using System.Collections.Generic;
using UnityEngine;

namespace HitMonster.Game.Monster
{
    public class MonsterAnimatorOverrideState : MonoBehaviour
    {
        private Animator animator;
        /// <summary>
        /// The last entry is used as the rage idle; the entries before it are ordinary idles.
        /// </summary>
        public List<AnimationClip> IdleList;
        public float ChangeIdleTime;
        private float IdleElapsedTime;

        [System.Serializable]
        public struct MonsterHitPlayAnimationData
        {
            [Space(-10)]
            [Header("部位碰撞區設定")]
            public Collider[] HitJoins;
            [Space(-10)]
            [Header("播放動畫名稱設定")]
            public string animationName;
        }

        public List<string> HitAmimNames;

        protected AnimatorOverrideController animatorOverrideController;
        /// <summary>
        /// Read from game config when the component is created; it sets how long auto idle changes
        /// pause after a hit.
        /// </summary>
        private float stopChangeTime = ObjectExtensions.ToFloat(GameSettingDataManager.GetData<ConfigData>(ConfigType.ChangeMonsterAnimatorTime.ToString()).Setting);
        public bool EnableTalk = true;
        /// <summary>
        /// Blocks automatic idle changes on its own, whatever EnableTalk holds.
        /// </summary>
        public bool EnableLock = false;//額外在設定中的是否能說話
        private CountDownTimer stopTimer;

        private void Awake()
        {
            Initialized();
            EventCenter.AddListener(GameEvent.MONSTER_HURT, OnMonsterHurt);
        }

        private void Start()
        {

        }

        private void Update()
        {
            if (EnableTalk&& !EnableLock)
            {
                if (IdleElapsedTime >= ChangeIdleTime)//自動換動作
                {
                    // Values 0 to 99, so the ordinary branch runs about 90% of the time.
                    int Pro = UnityEngine.Random.Range(0, 100);
                    if (Pro < 90)
                    {
                        // Unity's int Range excludes its maximum, so this picks from 0 to Count-2
                        // and never the rage clip; with 4 clips the choice is 0, 1 or 2.
                        int index = UnityEngine.Random.Range(0, IdleList.Count-1);
                        animatorOverrideController["Idle"] = IdleList[index];
                        EventCenter.Notify(GameEvent.MONSTER_CHANGE_IDLE, new Notification<bool>(true));//自動換動作
                        // Clearing EnableTalk stops auto changes until a hurt timer sets it back.
                        EnableTalk = false;
                    }
                    else
                    {
                        // The rage branch leaves EnableTalk set, so timing continues and another
                        // change can follow.
                        animatorOverrideController["Idle"] = IdleList[IdleList.Count - 1];//怒氣
                        EventCenter.Notify(GameEvent.MONSTER_CHANGE_IDLE, new Notification<bool>(false));//怒氣
                    }
                    IdleElapsedTime = 0f;
                }
                else
                {
                    IdleElapsedTime += Time.deltaTime;
                }          
            }
        }
        

        private void OnMonsterHurt(EventData eventData)
        {
            IdleElapsedTime = 0f;//重置計時
            // Any earlier timer is removed first so only one countdown is pending; repeated hits
            // restart the full delay.
            if (stopTimer != null)
            {
                TimerManager.Instance.RemoveHeartbeat(stopTimer);
                stopTimer = null;
            }
            EnableTalk = false;
            // When the delay ends, the callback re-enables talking, unregisters itself and clears
            // the field.
            stopTimer = new CountDownTimer(stopChangeTime, () => {
                EnableTalk = true;
                TimerManager.Instance.RemoveHeartbeat(stopTimer);
                stopTimer = null;
              
            });
            TimerManager.Instance.AddHeartbeat(stopTimer);
        }

        public void PlayWalk()
        {
            animator.SetBool("Walk", true);
            animator.Play("Walk");
        }

        public void PlayIdle()
        {
            animator.SetBool("Walk", false);
            animator.Play("Idle");
        }

        public void PlayIdle1()
        {
            // The first clip is always chosen here.
            animatorOverrideController["Idle"] = IdleList[0];
        }

        public void PlayIdle2()
        {
            // Picks from 1 to Count-2, skipping both the first clip and the rage clip.
            int index = UnityEngine.Random.Range(1, IdleList.Count - 1);
            animatorOverrideController["Idle"] = IdleList[index];
        }

        private void Initialized()
        {
            animator = base.gameObject.GetComponent<Animator>();
            if (animator == null)
            {
                Debug.LogError(string.Format("{0} Not Find Animator Component.", gameObject.name));
            }
            // The "Idle" indexer used elsewhere needs the runtime controller to be an
            // AnimatorOverrideController; the `as` cast yields null otherwise.
            animatorOverrideController = animator.runtimeAnimatorController as AnimatorOverrideController;
            animator.runtimeAnimatorController = animatorOverrideController;

            IdleElapsedTime = 0f;
        }

        /// <summary>
        /// 初始化向上區域事件(EX.被piapia...)
        /// </summary>
        private void InitUpAnimationEvent()
        {
            string[] animationEventClipNames = { "Up01", "Up02" };
            foreach (string animationEventClipName in animationEventClipNames)
            {
                foreach (var clip in animator.runtimeAnimatorController.animationClips)
                {
                    if (animationEventClipName == clip.name)
                    {
                        AnimationEvent animationEvent = new AnimationEvent();
                        // The event fires at 90% of the clip, e.g. 1.8 s into a 2 s clip, and
                        // Unity calls UpOver on this object by name.
                        animationEvent.time = clip.length * 0.9f;
                        animationEvent.functionName = "UpOver";
                        clip.AddEvent(animationEvent);
                    }
                }
            }

        }

        private void InitMonsterHitPlayAnimation()
        {
            //設定動畫事件代表說撥放結束
            foreach (string animName in HitAmimNames)
            {
                foreach (var clip in animator.runtimeAnimatorController.animationClips)
                {
                    if (animName == clip.name)
                    {
                        AnimationEvent animationEvent = new AnimationEvent();
                        // Placed at the very end of the clip, so the named method runs once the
                        // hit clip has played out.
                        animationEvent.time = clip.length;
                        animationEvent.functionName = "MonsterHitPlayAnimationPlayedOutEvent";
                        clip.AddEvent(animationEvent);
                    }

                }
            }

        }

        int hitAmimIndex=0;
        /// <summary>
        /// 檢查並觸發部位碰撞區播放動畫事件
        /// </summary>
        public void CheckHitPlayAnumationEvent(string colliderName)
        {          
            // The collider name is not used; hit clips play in turn, so 3 names play indices 0, 1,
            // 2, 0 and so on.
            animator.Play(HitAmimNames[hitAmimIndex]);
             hitAmimIndex++;
            if (hitAmimIndex>= HitAmimNames.Count)
            {
                hitAmimIndex = 0;
            }          
        }

        #region 動畫事件
        private void UpOver()
        {
            Debug.Log("UpOver");
            PlayIdle();
        }
        #endregion

        private void OnDestroy()
        {
            // Unregistering keeps EventCenter from calling back into a destroyed component.
            EventCenter.RemoveListener(GameEvent.MONSTER_HURT, OnMonsterHurt);
            if (stopTimer != null)
            {
                TimerManager.Instance.RemoveHeartbeat(stopTimer);
                stopTimer = null;
            }
        }
    }
}
