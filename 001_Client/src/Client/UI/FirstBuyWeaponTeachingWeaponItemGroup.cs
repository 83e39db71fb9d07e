/*
 * Builds the paged weapon grid for the first-purchase weapon tutorial. GetListIDs orders one
 * weapon group's IDs as coin weapons and then diamond weapons, each sorted by price. It then
 * rearranges them into a two-row, five-column-per-page layout, padding gaps with empty strings.
 * Set clears the old children and spawns a cell, or an empty placeholder, for each entry. It also
 * adds one page toggle per page, widens the grid to fit every page, and hands the page count to
 * the scroll snap. Only one weapon ID keeps its button clickable, and in the GamePlay scene the
 * player's current weapon is preselected.
 */
using Client.Models;
using Client.Models.DataHelper;
using Client.Models.GameSettingData;
using Client.Models.RuntimeDataStructure;
using Client.Models.SavedDataStructure;
using DG.Tweening;
using HitMonster.Feature;
using EvtaRio.Library;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Client.UI
{
    public class FirstBuyWeaponTeachingWeaponItemGroup : MonoBehaviour
    {
        private const int PageMaxItems = 20;
        public Transform ContainerRoot;
        public GameObject ItemPrefab;
        public GameObject ItemEmptyPrefab;
        public Transform ToggleRoot;
        public GameObject TogglePrefab;
        /// <summary>
        /// Fetched lazily from this GameObject on the first Set call, so both components must live
        /// on the same object as this script.
        /// </summary>
        HorizontalScrollSnap horizontalScrollSnap;
        PageView PageView;
        /// <summary>
        /// Each page is two rows of RowItemMax cells, so one page holds PageItemMax = 10 weapons.
        /// </summary>
        private const int RowItemMax = 5;
        private const int PageItemMax = (RowItemMax * 2);
        public GridLayoutGroup gridLayoutGroup;
        public GameObject keyHead;

        /// <summary>
        /// Clears both the weapon cells and the page toggles so Set can rebuild them from scratch.
        /// </summary>
        void ReleaseChilds()
        {
            // 移除所有Item
            for (int i = 0; i < ContainerRoot.childCount; ++i)
            {
                GameObject item = ContainerRoot.GetChild(i).gameObject;
                Object.Destroy(item);
                item = null;
            }

            // Destroy only takes effect at the end of the frame, so detaching makes childCount
            // drop to zero at once and keeps dying children from mixing with the cells spawned
            // next.
            ContainerRoot.DetachChildren();

            // 移除所有分级目录
            for (int i = 0; i < ToggleRoot.childCount; ++i)
            {
                GameObject item = ToggleRoot.GetChild(i).gameObject;
                Object.Destroy(item);
                item = null;
            }

            ToggleRoot.DetachChildren();
        }

        /// <summary>
        /// Cuts the list into consecutive chunks of nSize, with a shorter last chunk; for example,
        /// 12 IDs with size 5 give chunks of 5, 5 and 2.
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


        /// <summary>
        /// Returns IDs in display order, with empty strings marking placeholder cells; a null or
        /// empty ID source yields an empty list.
        /// </summary>
        public List<string> GetListIDs(WeaponGroup group)
        {
            List<string> list = GameData.Instance.GetWeaponGroupIDs(group);

            if (null == list)
            {
                return new List<string>();
            }

            PlayerData pPlayerData = RuntimeDataHolder.Instance.PlayerData;

            List<WeaponItemData> coinList = new List<WeaponItemData>();
            List<WeaponItemData> diamondList = new List<WeaponItemData>();
            for (int i = 0; i < list.Count; i++)
            {
                string id = list[i];

                if (string.IsNullOrEmpty(id))
                {
                    continue;
                }

                // Falls back to default item data when the player has no entry for this ID, so the
                // price fields are always read from some record.
                WeaponItemData _WeaponItemData = GetWeaponData(pPlayerData, id);

                if (_WeaponItemData.Main.PriceType == ResourceType.COIN)
                {
                    coinList.Add(_WeaponItemData);
                }
                else
                {
                    diamondList.Add(_WeaponItemData);
                }
            }

            // List.Sort is not stable, so weapons with equal prices may appear in any order.
            coinList.Sort((WeaponItemData x, WeaponItemData y) => { return x.Main.Price.CompareTo(y.Main.Price); });
            diamondList.Sort((WeaponItemData x, WeaponItemData y) => { return x.Main.Price.CompareTo(y.Main.Price); });

            // Coin weapons come first; every price type other than COIN is grouped after them.
            coinList.AddRange(diamondList);

            list = new List<string>();
            for (int i = 0; i < coinList.Count; i++)
            {
                list.Add(coinList[i].Main.ID);
            }

            // 特殊排序begin 

            List<string> listEven = new List<string>();
            List<string> listOdd = new List<string>();
            bool isEven = true;
            // Alternating five-item chunks go to the top-row list and the bottom-row list; for 12
            // IDs, listEven gets items 0-4 and 10-11 and listOdd gets items 5-9.
            for (int i = 0; i < list.Count; i += RowItemMax)
            {
                if (isEven)
                {
                    listEven.AddRange(list.GetRange(i, Mathf.Min(RowItemMax, list.Count - i)));
                    isEven = false;
                }
                else
                {
                    listOdd.AddRange(list.GetRange(i, Mathf.Min(RowItemMax, list.Count - i)));
                    isEven = true;
                }
            }

            // Pads the bottom row up to the top row's length, so in the 12-ID example listOdd
            // becomes 5-9 plus two blanks.
            for (int i = listOdd.Count; i < listEven.Count; i++)
            {
                listOdd.Add(string.Empty);
            }

            // Number of pages, rounded up: 12 IDs give 12/10 = 1, plus 1 for the remainder, which
            // is 2.
            int pages = list.Count / PageItemMax;
            pages += (list.Count % PageItemMax) > 0 ? 1 : 0;
            int targetCount = pages * RowItemMax;
            // 补上空的占位单元
            for (int i = listEven.Count; i < targetCount; i++)
            {
                listEven.Add(string.Empty);
                listOdd.Add(string.Empty);
            }

            // If the grid fills row by row and is exactly pages*5 cells wide, this half fills the
            // top row and the next half the bottom row, so page k shows chunk 2k above chunk 2k+1.
            List<string> resultList = new List<string>();
            // 偶数组放前面
            resultList.AddRange(listEven);
            // 奇数在后面
            resultList.AddRange(listOdd);
            // 特殊排序end 

            return resultList;
        }

        /// <summary>
        /// Rebuilds the grid for a group; it is called by the menu on open, on a group switch and
        /// on a refresh event.
        /// </summary>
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

            PlayerData pPlayerData = RuntimeDataHolder.Instance.PlayerData;

            List<string> listID = GetListIDs(group);
            for (int i = 0; i < listID.Count; i++)
            {
                string id = listID[i];
                if (string.IsNullOrEmpty(id))
                {
                    // Placeholder cells keep the following weapons in their intended row and
                    // column.
                    GameObject item = GameObjectSpawner.Spawn(ItemEmptyPrefab, ContainerRoot);
                    item.SetActive(true);
                    continue;
                }

                GameObject itemObj = GameObjectSpawner.Spawn(ItemPrefab, ContainerRoot);
                itemObj.SetActive(true);

                // 只有id为10207（AKM）的按键才打开
                if (id != "10207")
                {
                    // Every other cell keeps its visuals but does not respond to clicks.
                    itemObj.GetComponent<Button>().enabled = false;
                }

                WeaponItemData _WeaponItemData = GetWeaponData(pPlayerData, id);

                FirstBuyWeaponTeachingWeaponItem _Item = itemObj.GetComponent<FirstBuyWeaponTeachingWeaponItem>();
                _Item.DoInitialization(_WeaponItemData);
                if (SceneManager.GetActiveScene().name == "GamePlay")
                {
                    // Calling Click raises SELECT_WEAPON, which highlights this cell and records
                    // the selection in the menu.
                    if (GamePlayData.Instance.playerController.WeaponData.ID == id)
                    {
                        _Item.Click();
                    }
                }
            }

            int pages = listID.Count / PageItemMax;
            pages += (listID.Count % PageItemMax) > 0 ? 1 : 0;
            float fSelect = 0;
            if (SceneManager.GetActiveScene().name == "GamePlay")
            {
                int itemIndex = listID.FindIndex(x => x == GamePlayData.Instance.playerController.WeaponData.ID);
                fSelect = itemIndex / RowItemMax;
                if (fSelect >= pages)
                {
                    fSelect -= pages;
                }
            }

            // With one page the toggles are hidden; with no IDs, pages is 0, so the root is shown
            // but empty and the grid width below becomes 0.
            if (1 == pages)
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

            float _width = gridLayoutGroup.cellSize.x;
            float _spaceWidth = gridLayoutGroup.spacing.x;
            // Width of one page: with a cell width of 100 and spacing of 10, that is 5*100 + 4*10
            // = 540, and two pages give 1080.
            float _sum = _width * RowItemMax + _spaceWidth * (RowItemMax - 1);
            _sum *= pages;

            RectTransform _rt = gridLayoutGroup.gameObject.GetComponent<RectTransform>();
            _rt.sizeDelta = new Vector2(_sum, _rt.sizeDelta.y);

            // The scroll snap is only told the page count while the component is enabled.
            if (horizontalScrollSnap.enabled)
            {
                horizontalScrollSnap.Initial(pages);
            }
        }
        /// <summary>
        /// Prefers the player's own weapon record from the container and otherwise builds one
        /// through GetWeaponItemData.
        /// </summary>
        WeaponItemData GetWeaponData(PlayerData pPlayerData, string pWeaponID)
        {
            Dictionary<string, WeaponItemData> WeaponItemContainer = PlayerDataHelper.GetWeaponItemContainer(pPlayerData);

            if (WeaponItemContainer.ContainsKey(pWeaponID))
            {
                return WeaponItemContainer[pWeaponID];
            }

            return Client.Models.DataHelper.PlayerDataHelper.GetWeaponItemData(pWeaponID, 1);
        }
    }
}
