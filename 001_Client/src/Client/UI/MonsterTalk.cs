/*
 * Shows a short-lived speech bubble pinned to a given transform. StartTalking fills the text,
 * anchors the bubble through PersistentAlignAnchor, stores the end callback and randomly flips the
 * background to one side. Update counts the configured talk time down; once it falls below zero,
 * Update calls the callback and destroys the bubble.
 */
using Client.Models;
using Client.Models.GameSettingData;
using EvtaRio.Library;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Client.UI
{
    public class MonsterTalk : BaseUI
    {
        private enum TalkLR
        {
            Left,
            Right
        }

        public const string PREFAB_NAME = "MonsterTalk";

        [SerializeField]
        private Text TalkText;
        [SerializeField]
        private Image background;
        /// <summary>
        /// Read once per instance from the Monster_Talk_TIme config entry. It is the bubble's
        /// remaining lifetime in seconds.
        /// </summary>
        private float TalkTime = GameSettingDataManager.GetData<ConfigData>(ConfigType.Monster_Talk_TIme.ToString()).Setting.ToFloat();
        private Action TalkEndCallback;

        public void StartTalking(string _text, Transform _transform, Action _action)
        {

            TalkText.text = _text;
            base.gameObject.GetComponent<PersistentAlignAnchor>().SetAnchor(_transform, null, false);
            TalkEndCallback = _action;

            // Integer Range(0, 2) returns 0 or 1, so each side is equally likely. With a
            // background 200 wide, 0 mirrors it and places it at x -100, while 1 places it at x
            // 100; the text then takes the same position.
            if (UnityEngine.Random.Range(0, 2) == 0)
            {
                background.GetComponent<RectTransform>().transform.localScale = new Vector3(-1, 1, 1);
                background.GetComponent<RectTransform>().anchoredPosition = new Vector2(background.GetComponent<RectTransform>().rect.width / -2, 0);
            }
            else
            {
                background.GetComponent<RectTransform>().transform.localScale = new Vector3(1, 1, 1);
                background.GetComponent<RectTransform>().anchoredPosition = new Vector3(background.GetComponent<RectTransform>().rect.width / 2, 0, 0);
            }
            TalkText.GetComponent<RectTransform>().anchoredPosition = background.GetComponent<RectTransform>().anchoredPosition;
        }

        void Update()
        {
            TalkTime -= Time.deltaTime;
            if (TalkTime < 0)
            {
                if (null != TalkEndCallback)
                {
                    TalkEndCallback();
                }
                Destroy(base.gameObject);
            }
        }
    }
}
