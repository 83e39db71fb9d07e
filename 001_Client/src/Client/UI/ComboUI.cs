/*
 * Counts consecutive MONSTER_HURT events as a combo. Each hit makes the canvas opaque, increments
 * and animates the number and, for a true payload, plays the special image. Update fades the
 * canvas linearly over comboContinuedTime. A CountDownTimer of the same length, registered with
 * TimerManager, hides the canvas and resets the count when no further hit arrives. Each hit
 * replaces the pending timer, so at most one is ever registered.
 */
using Client.Event;
using Client.Models;
using Client.Models.GameSettingData;
using Client.Models.SavedDataStructure;
using HitMonster.Game;
using EvtaRio.Library;
using UnityEngine;
using UnityEngine.UI;

namespace Client.UI
{
    public class ComboUI : BaseUI
    {
        [SerializeField]
        private CanvasGroup thisCanvas;

        [SerializeField]
        private Text comboText;

        [SerializeField]
        private Image speciaImage;

        [SerializeField]
        private Animator comboTextAnimator;

        [SerializeField]
        private Animator speciaImageAnimator;

        private CountDownTimer comboTime;

        /// <summary>
        /// Config value in seconds; it is both the fade length and the timer length.
        /// </summary>
        private float comboContinuedTime;

        private int comboNum;

        /// <summary>
        /// Seconds since the last hit, reset to zero on every hit so the fade restarts.
        /// </summary>
        private float nowComboContinuedTime;

        private void Awake()
        {
            EventCenter.AddListener(GameEvent.MONSTER_HURT, AddCombo);
            comboContinuedTime = GameSettingDataManager.GetData<ConfigData>(ConfigType.ComboContinuedTime.ToString()).Setting.ToFloat();
        }

        private void AddCombo(EventData eventData)
        {
            // The bool payload marks a special hit, which triggers Specia.
            Notification<bool> noti = eventData as Notification<bool>;
            
            nowComboContinuedTime = 0f;
             
            thisCanvas.alpha = 1f;
            comboNum++;

            comboText.text = string.Format("{0}", comboNum);

            comboTextAnimator.Play("ComboNumber");

            if (noti.Parameter)
            {
                Specia();
            }

            // Removes the previous timer so an earlier hit cannot reset the combo in the middle of
            // a streak.
            if (null != comboTime)
            {
                MonoBehaviorSingleton<TimerManager>.Instance.RemoveHeartbeat(comboTime);
                comboTime = null;
            }

            // When it fires, the callback hides the canvas, zeroes the count and unregisters
            // itself.
            comboTime = new CountDownTimer(comboContinuedTime, () =>
            {
                thisCanvas.alpha = 0f;
                comboNum = 0;
                MonoBehaviorSingleton<TimerManager>.Instance.RemoveHeartbeat(comboTime);
                comboTime = null;
            });
            MonoBehaviorSingleton<TimerManager>.Instance.AddHeartbeat(comboTime);
        }

        private void Update()
        {
            // With comboContinuedTime = 2, half a second after a hit the alpha is 1 - 0.5/2 =
            // 0.75. The fade stops once the elapsed time reaches the limit or the count is zero.
            if (nowComboContinuedTime < comboContinuedTime && comboNum != 0)
            {
                nowComboContinuedTime += Time.deltaTime;
                thisCanvas.alpha = 1f - (nowComboContinuedTime / comboContinuedTime);
            }
        }

        private void OnDestroy()
        {
            EventCenter.RemoveListener(GameEvent.MONSTER_HURT, AddCombo);
            if (null != comboTime)
            {
                MonoBehaviorSingleton<TimerManager>.Instance.RemoveHeartbeat(comboTime);
                comboTime = null;
            }
        }

        public void Specia()
        {
            speciaImage.gameObject.SetActive(true);
            speciaImageAnimator.Play("ComboSpecial");
        }
    }
}
