/*
 * Builds the paged monster grid for one group. Set clears the previous tiles and page toggles and
 * pads the ID list to whole pages of PageItemMax. For each entry it spawns either an empty
 * placeholder or a MonsterItem. It adds one page toggle per page, but only when there is more than
 * one page. Finally it widens the grid to cover every page and re-initialises the
 * HorizontalScrollSnap with the page count.
 */
using Client.Models;
using Client.Models.DataHelper;
using Client.Models.GameSettingData;
using Client.Models.SavedDataStructure;
using EvtaRio.Library;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Client.UI
{
    public class MonsterItemGroup : MonoBehaviour
    {
        public Transform ContainerRoot;
        public GameObject ItemPrefab;
        public GameObject ItemEmptyPrefab;

        public Transform ToggleRoot;
        public GameObject TogglePrefab;

        private HorizontalScrollSnap horizontalScrollSnap;

        /// <summary>
        /// RowItemMax only feeds the width calculation, and PageItemMax only the paging.
        /// </summary>
        private const int RowItemMax = 3;
        private const int PageItemMax = 3;

        public GridLayoutGroup gridLayoutGroup;

        /// <summary>
        /// Destroy takes effect at the end of the frame, so DetachChildren removes the old objects
        /// from the roots at once; the tiles and toggles spawned right afterwards in Set then never
        /// share a parent with them.
        /// </summary>
        private void ReleaseChilds()
        {
            //清除
            for (int i = 0; i < ContainerRoot.childCount; i++)
            {
                GameObject gameObject = ContainerRoot.GetChild(i).gameObject;
                Destroy(gameObject);
                gameObject = null;
            }
            ContainerRoot.DetachChildren();

            for (int i = 0; i < ToggleRoot.childCount; i++)
            {
                GameObject gameObject = ToggleRoot.GetChild(i).gameObject;
                Destroy(gameObject);
                gameObject = null;
            }
            ToggleRoot.DetachChildren();
        }

        /// <summary>
        /// A null group gives an empty list. Otherwise it rounds up to whole pages and pads with
        /// empty strings: 7 IDs give 3 pages, a target of 9 and two empty strings appended.
        /// </summary>
        public List<string> GetListIDs(MonsterGroup group)
        {
            var list = Singleton<GameData>.Instance.GetMonsterGroupIDs(group);
            if (null == list)
            {
                return new List<string>();
            }

            int left = list.Count;
            int pages = list.Count / PageItemMax;//頁數
            pages += list.Count % PageItemMax > 0 ? 1 : 0;
            int target = pages * PageItemMax;
            for (int i = left; i < target; i++)
            {
                list.Add(string.Empty);
            }

            return list;
        }

        public void Set(MonsterGroup group)
        {
            if (null == horizontalScrollSnap)
            {
                horizontalScrollSnap = GetComponent<HorizontalScrollSnap>();
            }

            ReleaseChilds();

            List<string> list = GetListIDs(group);

            for (int i = 0; i < list.Count; i++)
            {
                var id = list[i];

                // Padding entries become empty placeholder cells so the last page keeps its grid
                // shape.
                if (string.IsNullOrEmpty(id))
                {
                    var emptyItem = GameObjectSpawner.Spawn(ItemEmptyPrefab, ContainerRoot);
                    emptyItem.SetActive(true);
                }
                else
                {
                    GameObject item = GameObjectSpawner.Spawn(ItemPrefab, ContainerRoot);
                    item.SetActive(true);

                    // The player's own copy of the monster is preferred; the static item data is
                    // the fallback.
                    MonsterDataList monsterData = GetMonsterData(Singleton<RuntimeDataHolder>.Instance.PlayerData, id);
                    bool playerOwned = Singleton<RuntimeDataHolder>.Instance.PlayerData.HasMonster(id);
                    MonsterItem monsterItem = item.GetComponent<MonsterItem>();
                    monsterItem.DoInitialization(monsterData, playerOwned);
                }
            }

            // The list is already padded, so this is Count / 3. An empty list gives 0 pages, which
            // takes the else branch and shows the toggle root with no toggles.
            int pages = list.Count / PageItemMax;//頁數
            pages += list.Count % PageItemMax > 0 ? 1 : 0;

            if (pages == 1)
            {
                ToggleRoot.gameObject.SetActive(false);
            }
            else
            {
                ToggleRoot.gameObject.SetActive(true);
                for (int i = 0; i < pages; i++)
                {
                    GameObject item = GameObjectSpawner.Spawn(TogglePrefab, ToggleRoot);
                    item.SetActive(true);
                }
            }

            //Container寬度大於切換頁碼
            float itemWidth = gridLayoutGroup.cellSize.x;
            float spaceWidth = gridLayoutGroup.spacing.x;
            float width = itemWidth * RowItemMax + spaceWidth * (RowItemMax - 1);
            width *= pages;

            RectTransform trans = gridLayoutGroup.gameObject.GetComponent<RectTransform>();
            Vector2 newSize = new Vector2(width, trans.sizeDelta.y);
            trans.sizeDelta = newSize;

            // The component is looked up once and cached; it is initialised only when enabled.
            if (horizontalScrollSnap.enabled)
            {
                horizontalScrollSnap.Initial(pages);
            }
        }

        private MonsterDataList GetMonsterData(PlayerData pPlayerData, string pMonsterID)
        {
            var datas = PlayerDataHelper.GetMonsterContainer(pPlayerData);
            if (datas.ContainsKey(pMonsterID))
            {
                return datas[pMonsterID];
            }

            return PlayerDataHelper.GetMonsterItemData(pMonsterID);
        }
    }
}
