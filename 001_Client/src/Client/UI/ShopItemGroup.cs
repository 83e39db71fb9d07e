/*
 * Builds the paged shop grid. Set clears old tiles and asks GetListIDs for an ordered list of shop
 * and store product IDs padded with blanks. It spawns a tile or an empty placeholder per entry,
 * adds one page toggle per page when there are several, widens the grid to fit every page, and
 * hands the page count to the scroll snap. GetShopData turns each ID into the data a tile
 * displays.
 */
using System.Collections.Generic;
using System.Linq;
using Client.IAP;
using Client.Models;
using GameSettingData = Client.Models.GameSettingData;
using EvtaRio.Library;
using UnityEngine;
using UnityEngine.UI;

namespace Client.UI
{
    public class ShopItemGroup : MonoBehaviour
    {
        private const int PageMaxItems = 20;
        public Transform ContainerRoot;
        public GameObject ItemPrefab;
        public GameObject ItemEmptyPrefab;

        public Transform ToggleRoot;
        public GameObject TogglePrefab;

        HorizontalScrollSnap horizontalScrollSnap;
        PageView PageView;
        /// <summary>
        /// A row holds five tiles and a page ten, so each page is two rows.
        /// </summary>
        private const int RowItemMax = 5;
        private const int PageItemMax = 10;

        public GridLayoutGroup gridLayoutGroup;
        private void ReleaseChilds()
        {
            // Destroy only takes effect at the end of the frame, so the children are detached
            // below to empty the roots at once and keep new tiles from mixing with dying ones.
            for (int i = 0; i < ContainerRoot.childCount; i++)
            {
                var child = ContainerRoot.GetChild(i).gameObject;
                Destroy(child);
                child = null;
            }

            ContainerRoot.DetachChildren();//这一步十分必要，不然Clear完还是不能添加！
            for (int i = 0; i < ToggleRoot.childCount; i++)
            {
                var child = ToggleRoot.GetChild(i).gameObject;
                Destroy(child);
                child = null;
            }

            ToggleRoot.DetachChildren();
        }

        /// <summary>
        /// Cuts the list into chunks of nSize with a shorter last chunk: 12 entries with size 5
        /// give 5, 5 and 2.
        /// </summary>
        public static List<List<string>> SplitList(List<string> locations, int nSize = RowItemMax)
        {
            var list = new List<List<string>>();
            for (int i = 0; i < locations.Count; i += nSize)
            {
                list.Add(locations.GetRange(i, Mathf.Min(nSize, locations.Count - i)));
            }
            return list;
        }


        /// <summary>
        /// Orders the IDs so that, with the grid sized to five cells per page in each row, the
        /// first half of the result fills the top row across all pages and the second half fills
        /// the bottom row. Rows of five alternate between the two lists. With 13 IDs, the top list
        /// gets 0-4 and 10-12 and the bottom list gets 5-9. The bottom list is padded to 8; two
        /// pages then make m equal to 10, so both lists are padded to 10 and the result has 20
        /// entries.
        /// </summary>
        public List<string> GetListIDs()
        {
            var shopData = GameSettingDataManager.GetDataDictionary<GameSettingData.ShopData>();
            List<string> pIDList = new List<string>(shopData.Keys);
            // Regular shop IDs come first, then the store products that are still on sale.
            pIDList.AddRange(GetDisplayedIAPGoodsList());

            if (pIDList == null)
            {
                return new List<string>();
            }
            List<string> oddList = new List<string>();
            List<string> evenList = new List<string>();
            var isOdd = true;
            for (int i = 0; i < pIDList.Count; i += RowItemMax)
            {
                var list = pIDList.GetRange(i, Mathf.Min(RowItemMax, pIDList.Count - i));
                if (isOdd)
                {
                    oddList.AddRange(list);
                    isOdd = false;
                }
                else
                {
                    evenList.AddRange(list);
                    isOdd = true;
                }
            }

            for (int i = evenList.Count; i < oddList.Count; i++)
            {
                evenList.Add(string.Empty);
            }
            // Pages are rounded up: 13 IDs give 1 page plus 1 for the remainder, so 2.
            var page = pIDList.Count / PageItemMax;
            page += pIDList.Count % PageItemMax > 0 ? 1 : 0;
            var m = page * RowItemMax;
            for (int i = oddList.Count; i < m; i++)
            {
                oddList.Add(string.Empty);
                evenList.Add(string.Empty);
            }

            List<string> groupList = new List<string>();
            groupList.AddRange(oddList);
            groupList.AddRange(evenList);
            return groupList;
        }

        private List<string> GetDisplayedIAPGoodsList()
        {
            var displayIAPGoodsList = new List<string>();
            var goodsDataDict = GameSettingDataManager.GetDataDictionary<GameSettingData.IAPGoodsData>();
            // Entries come out in the dictionary's enumeration order.
            foreach (var goodsDataKVP in goodsDataDict)
            {
                var storeId = goodsDataKVP.Key;
                // 如果是购买了以后就不可以再买的商品并且已经购买了, 则不显示在列表中.
                if (ProductUtility.IsFunctionalProduct(goodsDataKVP.Value.RewardID)
                    && IAPHandler.Purchase.HasPurchased(storeId))
                {
                    continue;
                }
                displayIAPGoodsList.Add(storeId);
            }

            return displayIAPGoodsList;
        }

        public void Set()
        {

            // The components are looked up once and cached for later calls.
            if (null == horizontalScrollSnap)
            {
                horizontalScrollSnap = GetComponent<HorizontalScrollSnap>();
            }
            if (null == PageView)
            {
                PageView = GetComponent<PageView>();
            }
            ReleaseChilds();
            var playerData = Singleton<RuntimeDataHolder>.Instance.PlayerData;
            var list = GetListIDs();

            var max = list.Count;
            for (int i = 0; i < max; i++)
            {
                string pID = list[i];
                // Blank entries from the padding become empty placeholders that hold their grid
                // cells.
                if (string.IsNullOrEmpty(pID))
                {
                    GameObject emptyGo = GameObjectSpawner.Spawn(ItemEmptyPrefab, ContainerRoot);
                    emptyGo.SetActive(true);
                    continue;
                }
                GameObject itemGo = GameObjectSpawner.Spawn(ItemPrefab, ContainerRoot);
                itemGo.SetActive(true);

                GameSettingData.ShopData shopData = GetShopData(pID);

                var shopItem = itemGo.GetComponent<ShopItem>();
                shopItem.DoInitialization(shopData);
            }

            var page = list.Count / PageItemMax;
            page += list.Count % PageItemMax > 0 ? 1 : 0;
            // A single page needs no toggles. With no IDs the page count is 0, so the else branch
            // shows the toggle root with no toggles.
            if(page==1)
            {
                ToggleRoot.gameObject.SetActive(false);
            }
            else
            {
                ToggleRoot.gameObject.SetActive(true);
                for (int i = 0; i < page; i++)
                {
                    GameObject toggleGo = GameObjectSpawner.Spawn(TogglePrefab, ToggleRoot);
                    toggleGo.SetActive(true);
                }
            }

            var itemWidth = gridLayoutGroup.cellSize.x;
            var spaceWidth = gridLayoutGroup.spacing.x;
            // Gives the width of one page: with 100-wide cells and 10 spacing, 5×100 + 4×10 = 540,
            // and two pages make 1080. The height is kept.
            var width = itemWidth * RowItemMax + spaceWidth * (RowItemMax - 1);
            width *= page;
            var rt = gridLayoutGroup.gameObject.GetComponent<RectTransform>();
            rt.sizeDelta = new Vector2(width, rt.sizeDelta.y);

            if(horizontalScrollSnap.enabled)
            {
                horizontalScrollSnap.Initial(page);
            }
        }

        private GameSettingData.ShopData GetShopData(string pID)
        {
            GameSettingData.ShopData shopData = null;

            // Store products take their title and price text from the purchase handler's
            // description; other IDs come from the game data.
            if (ProductUtility.HasProductID(pID))
            {
                var iapGoods = GameSettingDataManager.GetData<GameSettingData.IAPGoodsData>(pID);
                var desc = IAPHandler.Purchase.GetGoodsDescription(pID);
                shopData = new GameSettingData.ShopData(iapGoods.ID,
                    iapGoods.Icon,
                    iapGoods.RewardID,
                    desc.Title,
                    desc.PriceText);
            }
            else
            {
                shopData = Singleton<GameData>.Instance.GetShopData(pID);
            }

            return shopData;
        }
    }
}
