/*
 * Runs a modal confirm dialog with one or two buttons that stores a caller value and callbacks,
 * then returns that value through whichever button is pressed. Call SetUI before either button can
 * be used. It fills the message, sets the button labels from localized defaults or from caller
 * strings, and moves the dialog to the last sibling so it draws above its siblings. Each button
 * handler hides the dialog through UIManager and only then invokes its callback.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace EvtaRio.Library
{
    public class ConfirmUI : BaseUI
    {
        public enum UIType
        {
            OneBtn,
            TwoBtn,
            NoControll,
            YESNO,
            CommonTwoButton,
            OKCANCEL,
            SHOW_TEXT_YES_NO,
            BuyWeapon,
            OK = OneBtn,
        }

        public RisingText contentText;

        public GameObject confirmBtnGobj;
        public GameObject cancelBtnGobj;

        public Action<object> onConfirmBtnCallback;
        public Action<object> onCancelBtnCallback;

        /// <summary>
        /// Set on every SetUI call and passed unchanged to whichever callback fires, so one dialog
        /// can serve different requests.
        /// </summary>
        private object param;

        public void SetUI(UIType uiType, string pText, object pParam = null, Action<object> pOnConfirmBtnCallback = null, Action<object> pOnCancelBtnCallback = null)
        {
            // OneBtn hides the cancel button and any other type shows it, so each call resets the
            // visibility left by the previous use.
            if (uiType == UIType.OneBtn) cancelBtnGobj.SetActive(false);
            else cancelBtnGobj.SetActive(true);

            contentText.text = pText;
            this.param = pParam;
            this.onConfirmBtnCallback = pOnConfirmBtnCallback;
            this.onCancelBtnCallback = pOnCancelBtnCallback;
            // This overload always replaces both button labels with the localized default strings.
            if (null != confirmBtnGobj)
            {
                RisingText btnText = confirmBtnGobj.GetComponentInChildren<RisingText>();
                if (null != btnText)
                {
                    btnText.text = LocalizationManager.Instance.GetLocalizedString(40500);
                }
            }
            if (null != cancelBtnGobj)
            {
                RisingText btnText = cancelBtnGobj.GetComponentInChildren<RisingText>();
                if (null != btnText)
                {
                    btnText.text = LocalizationManager.Instance.GetLocalizedString(40501);
                }
            }
            // Moving to last sibling makes a reused dialog render on top of UI opened after it was
            // first shown.
            transform.SetAsLastSibling();
        }
        /// <summary>
        /// A null or empty label falls back to the localized default. If the lookup also returns
        /// empty, the label keeps whatever text it had before.
        /// </summary>
        public void SetUI(UIType uiType, string pText, object pParam = null, Action<object> pOnConfirmBtnCallback = null, string confirmBtnText = "", Action<object> pOnCancelBtnCallback = null, string cancelBtnText = "")
        {
            if (uiType == UIType.OneBtn) cancelBtnGobj.SetActive(false);
            else cancelBtnGobj.SetActive(true);

            contentText.text = pText;
            this.param = pParam;
            this.onConfirmBtnCallback = pOnConfirmBtnCallback;
            this.onCancelBtnCallback = pOnCancelBtnCallback;
            if (string.IsNullOrEmpty(confirmBtnText))
            {
                confirmBtnText = LocalizationManager.Instance.GetLocalizedString(40500);
            }
            if (null != confirmBtnGobj && !string.IsNullOrEmpty(confirmBtnText))
            {
                RisingText btnText = confirmBtnGobj.GetComponentInChildren<RisingText>();
                if (null != btnText)
                {
                    btnText.text = confirmBtnText;
                }
            }

            if (string.IsNullOrEmpty(cancelBtnText))
            {
                cancelBtnText = LocalizationManager.Instance.GetLocalizedString(40501);
            }
            if (null != cancelBtnGobj && !string.IsNullOrEmpty(cancelBtnText))
            {
                RisingText btnText = cancelBtnGobj.GetComponentInChildren<RisingText>();
                if (null != btnText)
                {
                    btnText.text = cancelBtnText;
                }
            }
            transform.SetAsLastSibling();
        }
        /// <summary>
        /// The dialog is hidden first and the callback runs second. A null callback means the
        /// button only closes the dialog.
        /// </summary>
        public void OnConfirmButton()
        {
            UIManager.HideUI(this);
            if (null != onConfirmBtnCallback) onConfirmBtnCallback.Invoke(param);
        }
        public void OnCancelButton()
        {
            UIManager.HideUI(this);
            if (null != onCancelBtnCallback) onCancelBtnCallback.Invoke(param);
        }
    }
}
