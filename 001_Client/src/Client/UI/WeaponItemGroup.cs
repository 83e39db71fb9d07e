/*
 * Builds a paged weapon grid for one weapon group. Set clears the old cells and page toggles, then
 * asks GetListIDs for an ordered, padded list of IDs. It spawns a weapon cell, or an empty
 * placeholder for a blank ID, for each entry, then sizes the grid and sets up the toggles and
 * scroll snap. Both methods read weapon data through GetWeaponData. The ID order and the page math
 * in Set both assume ten cells per page, laid out as two runs of five.
 */
using Client.Models;
using Client.Models.GameSettingData;
using Client.Models.RuntimeDataStructure;
using HitMonster.Feature;
using EvtaRio.Library;
using System.Collections.Generic;
using System.Linq;
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Client.UI
{
    public class WeaponItemGroup : MonoBehaviour
    {
        #region Fields
        private const int PageMaxItems = 20;

        public Transform ContainerRoot;
        public GameObject ItemPrefab;
        public GameObject ItemEmptyPrefab;
        public Transform ToggleRoot;
        public GameObject TogglePrefab;

        HorizontalScrollSnap horizontalScrollSnap;
        PageView PageView;


        #endregion

        const int RowItemMax = 5;
        const int PageItemMax = 10;

        /// <summary>
        /// Destroy only takes effect at the end of the frame, so DetachChildren empties both
        /// parents at once; without it the cells spawned next in Set would sit beside the dying
        /// ones.
        /// </summary>
        private void ReleaseChilds()
        {
            for (int i = 0; i < ContainerRoot.childCount; i++)
            {
                GameObject child = ContainerRoot.GetChild(i).gameObject;
                Destroy(child);
            }
            ContainerRoot.DetachChildren();

            for (int i = 0; i < ToggleRoot.childCount; i++)
            {
                GameObject child = ToggleRoot.GetChild(i).gameObject;
                Destroy(child);
            }
            ToggleRoot.DetachChildren();
        }

        /// <summary>
        /// Cuts the list into consecutive slices of nSize, and the last slice holds the remainder;
        /// 12 IDs with size 5 give slices of 5, 5 and 2.
        /// </summary>
        public static List<List<string>> SplitList(List<string> locations, int nSize = RowItemMax)
        {
            List<List<string>> list = new List<List<string>>();
            for (int i = 0; i < locations.Count; i += nSize)
            {
                list.Add(locations.GetRange(i, Mathf.Min(nSize, locations.Count - i)));
            }

            return list;
        }
        public GridLayoutGroup gridLayoutGroup;

        /// <summary>
        /// Returns an empty list when the group has no IDs. Otherwise coin-priced weapons come
        /// first, and each price type is sorted by ascending price. The IDs are then dealt in runs
        /// of five, alternately to a top list and a bottom list, which are padded with empty
        /// strings and joined top then bottom.
        /// </summary>
        public List<string> GetListIDs(WeaponGroup group)
        {
            List<string> wList = GameData.Instance.GetWeaponGroupIDs(group);
            if (wList == null)
            {
                return new List<string>();
            }
            var playerData = RuntimeDataHolder.Instance.PlayerData;

            List<WeaponItemData> listCoin = new List<WeaponItemData>();
            List<WeaponItemData> listDiamond = new List<WeaponItemData>();

            for (int i = 0; i < wList.Count; i++)
            {
                string key = wList[i];
                if (string.IsNullOrEmpty(key))
                {
                    continue;
                }
                WeaponItemData itemData = GetWeaponData(playerData, key);
                if (itemData.Main.PriceType == ResourceType.COIN)
                {
                    listCoin.Add(itemData);
                }
                else
                {
                    listDiamond.Add(itemData);
                }
            }

            // List.Sort is not stable, so weapons with equal prices may come out in any order.
            listCoin.Sort((x, y) => x.Main.Price.CompareTo(y.Main.Price));
            listDiamond.Sort((x, y) => x.Main.Price.CompareTo(y.Main.Price));
            listCoin.AddRange(listDiamond);

            wList = new List<string>();
            for (int i = 0; i < listCoin.Count; i++)
            {
                wList.Add(listCoin[i].Main.ID);
            }

            List<string> list = new List<string>();
            List<string> list2 = new List<string>();
            bool bSet = true;
            for (int i = 0; i < wList.Count; i += RowItemMax)
            {
                if (bSet)
                {
                    list.AddRange(wList.GetRange(i, Mathf.Min(RowItemMax, wList.Count - i)));
                    bSet = false;
                }
                else
                {
                    list2.AddRange(wList.GetRange(i, Mathf.Min(RowItemMax, wList.Count - i)));
                    bSet = true;
                }
            }

            // Pads the bottom list to the top list's length, since the top list takes the extra
            // run when the run count is odd.
            for (int i = list2.Count; i < list.Count; i++)
            {
                list2.Add(string.Empty);
            }

            // Ceiling of the ID count over ten. With 12 IDs, runs 0-4 and 10-11 go to the top list
            // (7 entries) and run 5-9 goes to the bottom list (5, padded to 7). pageCount is 2, so
            // both lists are padded to 10 and the result has 20 entries.
            int pageCount = wList.Count / PageItemMax + (wList.Count % PageItemMax > 0 ? 1 : 0);
            for (int i = list.Count, ilen = pageCount * RowItemMax; i < ilen; ++i)
            {
                list.Add(string.Empty);
                list2.Add(string.Empty);
            }

            List<string> result = new List<string>();
            result.AddRange(list);
            result.AddRange(list2);
            return result;
        }

        public void Set(WeaponGroup group)
        {
            if (null == horizontalScrollSnap)
            {
                horizontalScrollSnap = GetComponent<HorizontalScrollSnap>();
            }
            if (null == PageView)
            {
                PageView = GetComponent<PageView>();
            }
            ReleaseChilds();

            var playerData = RuntimeDataHolder.Instance.PlayerData;

            var list = GetListIDs(group);

            for (int i = 0; i < list.Count; i++)
            {
                string key = list[i];

                if (string.IsNullOrEmpty(key))
                {
                    var obj1 = GameObjectSpawner.Spawn(ItemEmptyPrefab, ContainerRoot);
                    obj1.SetActive(true);
                }
                else
                {
                    var obj = GameObjectSpawner.Spawn(ItemPrefab, ContainerRoot);
                    obj.SetActive(true);
                    WeaponItemData itemData = GetWeaponData(playerData, key);
                    var item = obj.GetComponent<WeaponItem>();
                    item.DoInitialization(itemData);
                    // During play, the cell of the currently equipped weapon is clicked as soon as
                    // it is spawned.
                    if (SceneManager.GetActiveScene().name == "GamePlay" && GamePlayData.Instance.playerController.WeaponData.ID == key)
                    {
                        item.Click();
                    }
                }
            }

            // The padded list holds ten entries per page, so this gives the same page count as
            // GetListIDs; 20 entries give 2.
            int pageCount = list.Count / PageItemMax + (list.Count % PageItemMax > 0 ? 1 : 0);
            float defaultPage = 0;
            if (SceneManager.GetActiveScene().name == "GamePlay")
            {
                // The index in the joined list, divided by five, gives a page. Top-half indices
                // give pages 0 to pageCount-1 and bottom-half indices give pageCount onward, which
                // the subtraction folds back. With 2 pages, index 13 gives 2, folded to 0. An ID
                // that is not found gives -1, which integer division turns into page 0.
                int index = list.FindIndex(x => x == GamePlayData.Instance.playerController.WeaponData.ID);
                defaultPage = index / RowItemMax;
                if (defaultPage >= pageCount)
                {
                    defaultPage -= pageCount;
                }
            }

            // One page needs no page indicator, so the toggle row is hidden.
            if (pageCount == 1)
            {
                ToggleRoot.gameObject.SetActive(false);
            }
            else
            {
                ToggleRoot.gameObject.SetActive(true);
                for (int i = 0; i < pageCount; i++)
                {
                    var obj = GameObjectSpawner.Spawn(TogglePrefab, ToggleRoot);
                    obj.SetActive(true);
                }
            }

            // Fixed content widths for one, two and three pages, picked by pageCount - 1.
            List<float> pageWidth = new List<float>() { 680f, 1360f, 2060f };

            gridLayoutGroup.spacing = new Vector2(18f, gridLayoutGroup.spacing.y);
            float cellwidth = gridLayoutGroup.cellSize.x;
            float space = gridLayoutGroup.spacing.x;

            float width = cellwidth * PageItemMax / 2 + space * (PageItemMax / 2 - 1);
            width *= pageCount;

            width = pageWidth[pageCount - 1];

            RectTransform rectTransform = gridLayoutGroup.gameObject.GetComponent<RectTransform>();
            Vector2 newSize = new Vector2(width, rectTransform.sizeDelta.y);
            rectTransform.sizeDelta = newSize;

            // The snap starts on the first page and steps NextPage once per page to reach the
            // default page.
            if (horizontalScrollSnap.enabled)
            {
                horizontalScrollSnap.Initial(pageCount);
                for (int i = 0; i < defaultPage; ++i)
                {
                    horizontalScrollSnap.NextPage();
                }
            }
        }

        /// <summary>
        /// Owned weapons use the entry from the player's weapon container; any other ID gets data
        /// built by PlayerDataHelper with the value 1.
        /// </summary>
        private WeaponItemData GetWeaponData(Client.Models.SavedDataStructure.PlayerData pPlayerData, string pWeaponID)
        {
            var weaponItemContainer = Client.Models.DataHelper.PlayerDataHelper.GetWeaponItemContainer(pPlayerData);

            WeaponItemData data;
            if (weaponItemContainer.ContainsKey(pWeaponID))
            {
                weaponItemContainer.TryGetValue(pWeaponID, out data);
            }
            else
            {
                data = Client.Models.DataHelper.PlayerDataHelper.GetWeaponItemData(pWeaponID, 1);
            }
            return data;
        }
    }
}
