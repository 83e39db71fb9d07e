/*
 * Shows a notice dialog with at most one button that can also close itself after a delay. SetUI
 * sets the text, the caller value and the callback, and decides whether auto-closing is on. While
 * it is on, Update adds unscaled frame time. Once the delay has passed, it calls OnConfirmButton,
 * the same path as pressing the button, so the callback receives the stored value either way.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace EvtaRio.Library
{
    public class TipsUI : BaseUI
    {
        public enum UIType
        {
            OneBtn,
            NoBtn,
            NoControll = NoBtn,
            NORMAL_IN_CENTER = NoBtn
        }

        public RisingText contentText;

        public GameObject cancelBtnGobj;

        public Action<object> onConfirmBtnCallback;

        public bool autoDestroy = false;
        public float autoDestroyTime;

        public float time;

        private object param;

        public void SetUI(UIType uiType, string pText, object pParam = null, Action<object> pOnConfirmBtnCallback = null)
        {
            // In this overload only NoBtn auto-closes, and it always does so after one second.
            // OneBtn waits for a press.
            autoDestroy = false;

            if (uiType == UIType.NoBtn)
            {
                cancelBtnGobj.SetActive(false);

                autoDestroy = true;
                autoDestroyTime = 1;
                time = 0;
            }

            contentText.text = pText;
            this.param = pParam;
            this.onConfirmBtnCallback = pOnConfirmBtnCallback;

            transform.SetAsLastSibling();
        }
        /// <summary>
        /// This overload always auto-closes after the given seconds, even for OneBtn, and labels
        /// the button with the localized string for id 40502.
        /// </summary>
        public void SetUI(UIType uiType, string pText, float autoDestroyTime, object pParam = null, Action<object> pOnConfirmBtnCallback = null)
        {
            autoDestroy = true;
            this.autoDestroyTime = autoDestroyTime;
            time = 0;

            if (uiType == UIType.NoBtn) cancelBtnGobj.SetActive(false);

            if (null != cancelBtnGobj)
            {
                RisingText btnText = cancelBtnGobj.GetComponentInChildren<RisingText>();
                if (null != btnText)
                {
                    btnText.text = LocalizationManager.Instance.GetLocalizedString(40502);
                }                
            }
            contentText.text = pText;
            this.param = pParam;
            this.onConfirmBtnCallback = pOnConfirmBtnCallback;

            transform.SetAsLastSibling();
        }

        private void Update()
        {
            if (autoDestroy)
            {
                // Unscaled time lets the notice close even while Time.timeScale is 0.
                time += Time.unscaledDeltaTime;
                if (time >= autoDestroyTime)
                {
                    // Cleared before closing so the timeout fires only once.
                    autoDestroy = false;

                    OnConfirmButton();
                }
            }
        }

        public void OnConfirmButton()
        {
            UIManager.HideUI(this);
            if (null != onConfirmBtnCallback) onConfirmBtnCallback.Invoke(param);
        }
    }
}
