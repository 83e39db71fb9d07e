/*
 * Shows one control hint at a time. Each SpawnTiming maps to a gesture object and a localized text
 * ID, and the text background is resized to the text width plus 40. Awake stores the latest
 * instance in the static Instance. The drag hint takes priority: while it is active,
 * ShowTeachingUI and ShowTeaching return early until HidDragTeaching clears it. Any MONSTER_HURT
 * hides the hint, and after GAME_END_GAMEPLAY ShowTeaching will not reopen it.
 */
using Client.Event;
using Client.Models.GameSettingData;
using EvtaRio.Library;
using UnityEngine;
using UnityEngine.UI;

namespace Client.UI
{
    public class ControlTeachingUI : BaseUI
    {
        private static ControlTeachingUI instance;
        public const string PREFAB_NAME = "ControlTeachingUI";

        [SerializeField]
        private LocalizedText text;

        [SerializeField]
        private RectTransform TextBackground;

        [SerializeField]
        private GameObject DragTeaching;

        [SerializeField]
        private GameObject SwipedTeaching;

        [SerializeField]
        private GameObject ClickTeaching;

        [SerializeField]
        private GameObject TowTeaching;

        [SerializeField]
        private GameObject GunTeaching;

        /// <summary>
        /// Set by GAME_END_GAMEPLAY; nothing here clears it, so from then on ShowTeaching stays
        /// silent for this instance.
        /// </summary>
        private bool GamePlayEndType;

        /// <summary>
        /// Localization IDs passed to LocalizedText.SetText, one per hint.
        /// </summary>
        private const int CHANGE_WEAPON = 41101;
        private const int HOLD_DOWN_SPACE = 41102;
        private const int SWIPED = 41103;
        private const int CLICK_MONSTER = 41104;
        private const int CLICK_MONSTER_AND_CLICK_SPACE = 41105;
        private const int DRAG_MONSTER = 41108;

        public static ControlTeachingUI Instance
        {
            get { return instance; }
        }

        protected override void Awake()
        {
            base.Awake();
            instance = this;
            EventCenter.AddListener(GameEvent.GAME_END_GAMEPLAY, GamePlayEnd);
            EventCenter.AddListener(GameEvent.MONSTER_HURT, OnMonsterHurt);
        }
        /// <summary>
        /// Forces the drag hint on and the other gestures off, whatever hint is showing.
        /// </summary>
        public void ShowDragTeachingUI()
        {
            SwipedTeaching.SetActive(false);
            ClickTeaching.SetActive(false);
            TowTeaching.SetActive(false);
            GunTeaching.SetActive(false);
            DragTeaching.SetActive(true);

            text.SetText(DRAG_MONSTER);

            // SetText must run first so preferredWidth measures the new string; a text 260 wide
            // gives a background 300 wide.
            TextBackground.sizeDelta = new Vector2(text.GetComponent<Text>().preferredWidth + 40, TextBackground.sizeDelta.y);

            gameObject.SetActive(true);
        }

        public void ShowTeachingUI(SpawnTiming mode)
        {
            // A drag hint on screen blocks every other hint.
            if (DragTeaching.activeSelf)
            {
                return;
            }

            DragTeaching.SetActive(false);
            SwipedTeaching.SetActive(false);
            ClickTeaching.SetActive(false);
            TowTeaching.SetActive(false);
            GunTeaching.SetActive(false);

            // CLICK_SPACE reuses the combined click-and-space text. Any mode not listed leaves all
            // gestures hidden and the previous text in place.
            switch (mode)
            {
                case SpawnTiming.CHANGE_WEAPON:
                    text.SetText(CHANGE_WEAPON);
                    TowTeaching.SetActive(true);
                    break;
                case SpawnTiming.HOLD_DOWN_SPACE:
                    text.SetText(HOLD_DOWN_SPACE);
                    GunTeaching.SetActive(true);
                    break;
                case SpawnTiming.SWIPED:
                    text.SetText(SWIPED);
                    SwipedTeaching.SetActive(true);
                    break;
                case SpawnTiming.CLICK_MONSTER:
                    text.SetText(CLICK_MONSTER);
                    ClickTeaching.SetActive(true);
                    break;
                case SpawnTiming.CLICK_SPACE:
                case SpawnTiming.CLICK_MONSTER_AND_CLICK_SPACE:
                    text.SetText(CLICK_MONSTER_AND_CLICK_SPACE);
                    ClickTeaching.SetActive(true);
                    break;
            }

            TextBackground.sizeDelta = new Vector2(text.GetComponent<Text>().preferredWidth + 40, TextBackground.sizeDelta.y);

            gameObject.SetActive(true);
        }

        private void GamePlayEnd(EventData eventData)
        {
            GamePlayEndType = true;
        }

        /// <summary>
        /// Only the root is deactivated; the child gesture states are kept, so ShowTeaching brings
        /// back the last hint.
        /// </summary>
        public void HidTeaching()
        {
            gameObject.SetActive(false);
        }

        /// <summary>
        /// Reopens the last hint unless the drag hint is active or gameplay has ended.
        /// </summary>
        public void ShowTeaching()
        {
            if (DragTeaching.activeSelf)
            {
                return;
            }

            if (GamePlayEndType)
            {
                return;
            }

            gameObject.SetActive(true);
        }

        /// <summary>
        /// Clearing DragTeaching first is what lets later ShowTeachingUI and ShowTeaching calls
        /// through again.
        /// </summary>
        public void HidDragTeaching()
        {
            DragTeaching.SetActive(false);

            HidTeaching();
        }

        private void OnMonsterHurt(EventData eventData)
        {
            HidTeaching();
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            EventCenter.RemoveListener(GameEvent.GAME_END_GAMEPLAY, GamePlayEnd);
            EventCenter.RemoveListener(GameEvent.MONSTER_HURT, OnMonsterHurt);
        }

        public bool GetDragTeachingActive()
        {
            return DragTeaching.activeSelf;
        }
    }
}
