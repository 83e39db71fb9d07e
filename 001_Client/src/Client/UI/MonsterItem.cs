/*
 * Represents one tile in the encyclopedia grid. DoInitialization stores the monster and picks its
 * normal or shadow icon. Each tile listens for BOOK_SELECT_MONSTER and shows its frame only when
 * the broadcast ID equals its own. Click sends its own data on that same event, so the book panel
 * and all tiles update together.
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
    public class MonsterItem : MonoBehaviour
    {
        public Image ItemImage;
        public Image ItemSelect;

        private MonsterDataList MonsterData;

        public void DoInitialization(MonsterDataList monsterData, bool playerOwned)
        {
            MonsterData = monsterData;

            // 被挖掘後會有圖示，而該怪物的圖片
            ItemImage.sprite = UIManager.GetMonsterUIIcon(playerOwned ? MonsterData.IconName : MonsterData.ShadowIconName);

            // 是否選中的框框
            ItemSelect.enabled = false;
        }

        private void OnEnable()
        {
            EventCenter.AddListener(GameEvent.BOOK_SELECT_MONSTER, OnSelectMonster);
        }

        private void OnDisable()
        {
            EventCenter.RemoveListener(GameEvent.BOOK_SELECT_MONSTER, OnSelectMonster);
        }

        private void OnSelectMonster(EventData data)
        {
            Notification<MonsterDataList> noti = data as Notification<MonsterDataList>;
            MonsterDataList monsterData = noti.Parameter;
            // Compares by ID, so exactly one tile is framed and all the others switch their frame
            // off.
            ItemSelect.enabled = (monsterData.ID == MonsterData.ID);
        }

        public void Click()
        {
            AudioController.Instance.PlaySound(AudioName.click_01.ToString());
            EventCenter.Notify(GameEvent.BOOK_SELECT_MONSTER, new Notification<MonsterDataList>(MonsterData));
        }
    }
}
