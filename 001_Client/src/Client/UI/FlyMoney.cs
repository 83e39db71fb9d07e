/*
 * Animates one earned coin, rainbow or diamond icon from a screen position to the HUD's currency
 * counter, and credits the amount when the icon is destroyed. StartFly picks the sprite and start
 * point, RewardMoney runs 0.1 s later and tweens toward the target, and the tween's completion
 * destroys the object. The static MoneyNumber counts live icons across all instances, so player
 * data is saved once, when the last one is gone.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Client.Models;
using Client;
using EvtaRio.Library;
using Client.Report;
using Client.Models.GameSettingData;

namespace Client.UI
{
    public class FlyMoney : MonoBehaviour {
        public Sprite GoldSprite;
        public Sprite RainbowSprite;
        public Sprite DiamondSprite;

        GoldType FlyType;

        int Currency;

        RectTransform MoneyCoordinate;
        RectTransform DiamondCoordinate;

        /// <summary>
        /// Incremented in Awake and decremented in OnDestroy, so it holds the number of icons
        /// alive. For example, three icons spawned together trigger one save, when the third is
        /// destroyed.
        /// </summary>
        public static int MoneyNumber = 0;

        private void Awake()
        {
            MoneyNumber++;
            MoneyCoordinate = Singleton<GameData>.Instance.MapHUD.MoneyCoordinate;
            DiamondCoordinate = Singleton<GameData>.Instance.MapHUD.DiamondCoordinate;
        }

        public void StartFly(GoldType goldType, int currency, Vector2 position)
        {
            FlyType = goldType;
            if (goldType == GoldType.Rainbow)
            {
                gameObject.GetComponent<Image>().sprite = RainbowSprite;
            }
            else if (goldType == GoldType.Diamond)
            {
                gameObject.GetComponent<Image>().sprite = DiamondSprite;
            }
            else
            {
                gameObject.GetComponent<Image>().sprite = GoldSprite;
                // Only gold icons are shrunk to 70%; rainbow and diamond keep the prefab scale.
                gameObject.transform.localScale = new Vector3(0.7f, 0.7f, 1);
            }

            Currency = currency;
            // The same random offset, up to 0.5 units, is added to the anchored position and then
            // again to the world position.
            Vector3 vec = UnityEngine.Random.insideUnitCircle * 0.5f;
            gameObject.GetComponent<RectTransform>().anchoredPosition = position + new Vector2(vec.x, vec.y);
            transform.position += vec;

            Invoke("RewardMoney", 0.1f);
        }

        public void RewardMoney()
        {
            CancelInvoke("RewardMoney");
            Vector3 vec = UnityEngine.Random.insideUnitCircle * 0.2f;
            vec.z = 0;
            // Only diamonds fly to the diamond counter; rainbow and gold both target the money
            // counter.
            Vector3 MoneyPosition = FlyType == GoldType.Diamond ? DiamondCoordinate.position : MoneyCoordinate.position;
            gameObject.GetComponent<RectTransform>().DOMove(MoneyPosition + vec, 0.9f).OnComplete(() =>
            {
                Destroy(gameObject);
            });
        }

        /// <summary>
        /// Crediting happens here and not when the tween ends, so the icon pays out Currency
        /// whenever it is destroyed. Rainbow is credited as COIN.
        /// </summary>
        private void OnDestroy()
        {
            MoneyNumber--;
            EventCenter.Notify(Event.GameEvent.RESOURCE_COIN, new Notification<int>(Currency));
            if (FlyType == GoldType.Diamond)
            {
                Models.DataHelper.PlayerDataHelper.Earn(
                        Singleton<RuntimeDataHolder>.Instance.PlayerData,
                        Models.GameSettingData.ResourceType.DIAMOND,
                        Currency,
                        false);
            }
            else
            {
                Models.DataHelper.PlayerDataHelper.Earn(
                        Singleton<RuntimeDataHolder>.Instance.PlayerData,
                        Models.GameSettingData.ResourceType.COIN,
                        Currency,
                        false);
            }

            if (MoneyNumber == 0)
            {
                EventCenter.Notify(Event.GameEvent.SAVE_PLAYER_DATA);
            }
        }
    }
}
