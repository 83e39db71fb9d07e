/*
 * Runs the monster encyclopedia screen. Initial resets it to group 0, has MonsterItemGroup build
 * the tiles and then broadcasts BOOK_SELECT_MONSTER for the group's first ID. That one event
 * updates this panel (through OnSelectMonster and UpdateSelectedMonster) and the highlight frame
 * on every MonsterItem. The render texture group rttg exists only between OnEnable and OnDisable,
 * and Update waits until it has finished loading. While an owned monster is shown, Update
 * alternates between a cooldown and a speech bubble that shows a random taunt. OnChallenge looks
 * for the stage tied to the selected monster and posts MAP_ENTER_BATTLE.
 */
using Client.Event;
using Client.Models;
using Client.Models.DataHelper;
using Client.Models.GameSettingData;
using Client.Models.SavedDataStructure;
using HitMonster.Game;
using HitMonster.Game.Monster;
using EvtaRio.Library;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Client.UI
{
    public class BookMenu : BaseUI
    {
        public GameObject ResRoot;

        public MonsterItemGroup MonsterItemGroup;

        /// <summary>
        /// The monster from the last BOOK_SELECT_MONSTER broadcast; Update reads its taunt IDs and
        /// OnChallenge matches stages against its ID.
        /// </summary>
        private MonsterDataList SelectedMonsterData;
        public Text NameText;
        public Text InfoText;
        public RawImage RTImage;

        /// <summary>
        /// Used both as a MonsterGroup enum value and as an index into listToggle, so the toggle
        /// order under GroupButtons must match the enum order.
        /// </summary>
        private int CurrentGroup = 0;
        public GameObject GroupButtons;
        /// <summary>
        /// Filled in Initial; OnGroup and SetToggle rely on Initial having run first.
        /// </summary>
        private Toggle[] listToggle;

        public ToggleGroup toggleGroup;

        /// <summary>
        /// Recreated on every enable and destroyed on every disable, so each opening of the book
        /// gets a fresh render group.
        /// </summary>
        private RenderToTextureGroup rttg = null;

        public GameObject GuiMonsterTalkRoot;//怪物說話的框框
        public Vector3 MonsterTalkPosition;//怪物說話的框框的位置
        public RisingText RisingText;
        public GameObject MonsterTalkBackground;//怪物說話的框框的背景
        /// <summary>
        /// Ownership of the selected monster; it decides the real or placeholder text, the
        /// silhouette flag passed to rttg.Load and whether taunts run.
        /// </summary>
        private bool HasMonster;
        /// <summary>
        /// Seconds left before the next taunt; it only counts down while StartTalking is false.
        /// </summary>
        private float TalkCDTime;
        /// <summary>
        /// Seconds left for the current bubble; it only counts down while StartTalking is true.
        /// </summary>
        private float TalkEndTime;
        private bool StartTalking = false;

        /// <summary>
        /// When true, the challenge root is shown instead of the normal monster root, and the
        /// challenge button may appear.
        /// </summary>
        private bool IsFromGate = false;

        //挑戰按鈕
        public GameObject ChallengeButton;
        public RisingText TextChallengeButton;//TEXT

        public GameObject MonsterRoot;
        public GameObject ChallengeMonsterRoot;

        private void Start()
        {
            // Stores the designed bubble position before any random offset is applied, so each
            // taunt jitters around the same base instead of drifting further each time.
            MonsterTalkPosition = GuiMonsterTalkRoot.transform.localPosition;
            GuiMonsterTalkRoot.SetActive(false);

            GetTalkTime();
        }

        private void OnEnable()
        {
            // Paired with DestroyImmediate in OnDisable; Update dereferences rttg without a null
            // check, so it must exist whenever the component is enabled.
            rttg = MonsterRenderTextureUtility.CreateRenderTextureGroup();
            EventCenter.AddListener(GameEvent.BOOK_SELECT_MONSTER, OnSelectMonster);
            EventCenter.AddListener(GameEvent.LANGUAGE_CHANGE, OnLanguageChange);
        }

        private void OnDisable()
        {
            if (null != rttg)
            {
                DestroyImmediate(rttg.gameObject);
            }

            EventCenter.RemoveListener(GameEvent.BOOK_SELECT_MONSTER, OnSelectMonster);
            EventCenter.RemoveListener(GameEvent.LANGUAGE_CHANGE, OnLanguageChange);
        }

        /// <summary>
        /// Repeats the text choice from UpdateSelectedMonster for the new language; the
        /// localization keys here and there must stay in sync.
        /// </summary>
        private void OnLanguageChange(EventData data)
        {
            //若怪物已解鎖
            if (HasMonster)
            {
                NameText.text = LocalizationManager.Instance.GetLocalizedString(SelectedMonsterData.Name.ToInt());
                InfoText.text = LocalizationManager.Instance.GetLocalizedString(SelectedMonsterData.Info.ToInt());
            }
            else
            {
                NameText.text = LocalizationManager.Instance.GetLocalizedString(10000);//？？？
                InfoText.text = LocalizationManager.Instance.GetLocalizedString(10001);//在搞啥，快抓到怪物才能顯示怪物資訊
            }
            //挑戰按鈕
            TextChallengeButton.text = LocalizationManager.Instance.GetLocalizedString(41400);//挑戰這隻怪物
        }

        public void Initial(bool isFromGate)
        {
            IsFromGate = isFromGate;

            // Moving to last sibling makes this panel draw above its siblings under the same
            // parent.
            this.transform.SetAsLastSibling();
            ResRoot.SetActive(false);

            listToggle = GroupButtons.transform.GetComponentsInChildren<Toggle>();

            // Exactly one of the two roots is visible, chosen by where the book was opened from.
            MonsterRoot.SetActive(!IsFromGate);
            ChallengeMonsterRoot.SetActive(IsFromGate);

            CurrentGroup = 0;
            MonsterItemGroup.Set((MonsterGroup)CurrentGroup);
            SetToggle(CurrentGroup);

            // Selecting by broadcast, after Set has spawned the tiles, lets the tiles highlight
            // the first monster as well as this panel.
            var monsterIDs = Singleton<GameData>.Instance.GetMonsterGroupIDs((MonsterGroup)CurrentGroup);
            if (null != monsterIDs)
            {
                MonsterDataList monsterData = Singleton<GameData>.Instance.GetMonsterData(monsterIDs[0]);
                EventCenter.Notify(GameEvent.BOOK_SELECT_MONSTER, new Notification<MonsterDataList>(monsterData));
            }

            // Reloads both countdowns so a reopened book starts a full cooldown.
            GetTalkTime();
            OnLanguageChange(null);
        }

        //取得下次說話間隔的時間&開始說話但閒置太久的時間
        private void GetTalkTime()
        {
            // Both values come from config. Update calls this again as soon as a bubble appears,
            // so the bubble gets its full display time and the following cooldown starts at full
            // length.
            TalkCDTime = GameSettingDataManager.GetData<ConfigData>(ConfigType.Monster_Talk_CD.ToString()).Setting.ToFloat();
            TalkEndTime = GameSettingDataManager.GetData<ConfigData>(ConfigType.Monster_Talk_TIme.ToString()).Setting.ToFloat();
        }

        private void Update()
        {
            // Until the model is loaded, no taunt timing runs and no bubble is shown.
            if (!rttg.IsLoadDone)
            {
                return;
            }
            //怪物說話的框框----------------------
            if (HasMonster)
            {
                if (!StartTalking)
                {
                    //表單秒數扣除Time.deltaTime
                    TalkCDTime -= Time.deltaTime;
                    if (TalkCDTime < 0f)
                    {
                        GuiMonsterTalkRoot.SetActive(true);

                        //隨機驅使玩家點擊怪物的文字 API
                        var talkIndex = Random.Range(0, SelectedMonsterData.ProvocativeTextID.Length);
                        string talk_content = LocalizationManager.Instance.GetLocalizedString(SelectedMonsterData.ProvocativeTextID[talkIndex].ToInt());
                        RisingText.text = talk_content;

                        //隨機位置
                        Vector3 _RandomPos = Random.insideUnitCircle * 10;//圓面積內,半徑10

                        //隨機float範圍 (int)
                        var _randomlocalFlip = Random.Range(0, 2);
                        if (_randomlocalFlip == 1)
                        {
                            // Mirrors the background and shifts the root left by the bubble width
                            // so the mirrored bubble sits on the other side; with a width of 200
                            // the x offset is -200.
                            MonsterTalkBackground.GetComponent<RectTransform>().localScale = new Vector3(-1, 1, 1);
                            GuiMonsterTalkRoot.transform.localPosition = MonsterTalkPosition + _RandomPos + new Vector3(MonsterTalkBackground.GetComponent<RectTransform>().rect.width / -1f, 0, 0);
                        }
                        else
                        {
                            MonsterTalkBackground.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
                            GuiMonsterTalkRoot.transform.localPosition = MonsterTalkPosition + _RandomPos;
                        }

                        // Idle2 plays while the bubble is up and Idle1 once it hides.
                        rttg.PlayIdle2();
                        GetTalkTime();
                        StartTalking = true;
                    }
                }
                else
                {
                    //表單秒數扣除Time.deltaTime
                    TalkEndTime -= Time.deltaTime;
                    if (TalkEndTime < 0f)
                    {
                        GuiMonsterTalkRoot.SetActive(false);

                        rttg.PlayIdle1();
                        StartTalking = false;
                    }
                }
            }
            else
            {
                // An unowned monster never taunts, and a bubble left over from a previously
                // selected owned monster is hidden.
                if (GuiMonsterTalkRoot.activeSelf) { GuiMonsterTalkRoot.SetActive(false); }
            }
            //----------------------------------
        }

        public void OnClose()
        {
            AudioController.Instance.PlaySound(AudioName.click_02.ToString());
            gameObject.SetActive(false);
        }

        /// <summary>
        /// Out-of-range indices are ignored. The grid is rebuilt only when the toggle at that index
        /// is on, so a call for a toggle that has just been turned off does nothing. The current
        /// selection is kept.
        /// </summary>
        public void OnGroup(int group)
        {
            if (group < 0 || group >= listToggle.Length)
            {
                return;
            }

            if (listToggle[group].isOn)
            {
                SetToggle(group);

                CurrentGroup = group;
                MonsterItemGroup.Set((MonsterGroup)CurrentGroup);
            }
        }

        private void SetToggle(int group)
        {
            for (int i = 0; i < listToggle.Length; i++)
            {
                // The chosen group's toggle gets UI_Button04 and all the others get UI_Button05.
                listToggle[i].image.sprite = UIManager.GetUIIcon((group == i) ? "UI_Button04" : "UI_Button05");
            }
        }

        private void OnSelectMonster(EventData data)
        {
            // Assumes every BOOK_SELECT_MONSTER payload is a Notification<MonsterDataList>.
            Notification<MonsterDataList> noti = data as Notification<MonsterDataList>;
            MonsterDataList monsterData = noti.Parameter;
            UpdateSelectedMonster(monsterData);
        }

        private void UpdateSelectedMonster(MonsterDataList pMonsterData)
        {
            // A null monster is ignored, so the previous selection and its text stay.
            if (null == pMonsterData)
            {
                return;
            }

            //選取怪物
            SelectedMonsterData = pMonsterData;

            //有玩家有這隻怪物
            HasMonster = Singleton<RuntimeDataHolder>.Instance.PlayerData.HasMonster(pMonsterData.ID);

            if (HasMonster)
            {
                //有怪物面顯示怪物名和資訊
                NameText.text = LocalizationManager.Instance.GetLocalizedString(SelectedMonsterData.Name.ToInt());
                InfoText.text = LocalizationManager.Instance.GetLocalizedString(SelectedMonsterData.Info.ToInt());
            }
            else
            {
                NameText.text = LocalizationManager.Instance.GetLocalizedString(10000);//？？？
                InfoText.text = LocalizationManager.Instance.GetLocalizedString(10001);//在搞啥，快抓到怪物才能顯示怪物資訊
            }

            //產生怪物圖片
            MonsterTextureData data = MonsterTextureUtiltiy.ToMonsterTextureData(pMonsterData);
            // The third argument is true when the player does not own the monster.
            rttg.Load(pMonsterData.ModelName, data, !HasMonster);

            SetChallengeButton(pMonsterData.ID);
        }

        public void NextAndLasttPageSound()
        {
            AudioController.Instance.PlaySound(AudioName.click_01.ToString());
        }

        /// <summary>
        /// Outside the gate mode the button is always hidden. In gate mode both conditions must
        /// hold: the final stage from config is passed and the monster is owned.
        /// </summary>
        private void SetChallengeButton(string monsterID)
        {
            if (IsFromGate)
            {
                //打完最終地圖才可以打實際地圖
                ConfigData finalConfig = GameSettingDataManager.GetData<ConfigData>(ConfigType.FinalStageID.ToString());
                bool hasPassFinalStage = Singleton<RuntimeDataHolder>.Instance.PlayerData.HasPassStage(finalConfig.Setting) && Singleton<RuntimeDataHolder>.Instance.PlayerData.HasMonster(monsterID);

                ChallengeButton.SetActive(hasPassFinalStage);
            }
            else
            {
                ChallengeButton.SetActive(false);
            }
        }

        /// <summary>
        /// Collects stages whose numeric key is in [20000, 30000), for example 20500 but not 30000.
        /// It enters the first stage whose MonsterIDs string equals the selected ID; if none
        /// matches, nothing happens.
        /// </summary>
        public void OnChallenge()
        {
            GameSettingDataDictionary<StageData> stageDataDictionary = GameSettingDataManager.GetDataDictionary<StageData>();
            List<StageData> datas = new List<StageData>();

            foreach (KeyValuePair<string, StageData> pair in stageDataDictionary)
            {
                int key = pair.Key.ToInt();

                if (key >= 20000 && key < 30000)
                {
                    //集合正式的地圖資料
                    datas.Add(pair.Value);
                }
            }

            //開始搜尋是否有可以挑戰的地圖
            for (int i = 0; i < datas.Count; i++)
            {
                if (datas[i].MonsterIDs == SelectedMonsterData.ID)
                {
                    AudioController.Instance.PlaySound(AudioName.battle_begin.ToString());
                    Singleton<GameData>.Instance.BattleStageID = datas[i].ID;//GameData存挑戰該地圖的ID
                    EventCenter.Notify(GameEvent.MAP_ENTER_BATTLE, new Notification<string>(datas[i].ID));//進入挑戰
                    break;
                }
            }
        }
    }
}
