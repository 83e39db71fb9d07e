/*
 * Animates one coin thrown from the monster onto the UI canvas and pays its value when the coin
 * object is destroyed. Awake counts live coins in the static MoneyNumber and caches the canvas,
 * rigidbody, HUD money target and audio source. StartThrow places the coin over the monster, kicks
 * it with a random impulse and schedules RewardMoney after five seconds. RewardMoney drops physics
 * and tweens the coin to the money target, then destroys it. OnDestroy credits the coins. When the
 * last live coin goes, it may also request a save and resets TempMoney.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using HitMonster.Feature;
using HitMonster.Game.Monster;
using HitMonster.Game;
using DG.Tweening;
using EvtaRio.Library;
using Client.Models.DataHelper;
using Client.Models.GameSettingData;
using Client.Models;
using UnityEngine.UI;
using Client.Event;

namespace Client.UI
{
public class ThrowMoney : MonoBehaviour {
    public static int MoneyNumber = 0;
    /// <summary>
    /// 普通金幣
    /// </summary>
    public Sprite GoldSprite;
    /// <summary>
    /// 彩虹金幣
    /// </summary>
    public Sprite RainbowSprite;

    private int Currency;
    private Rigidbody2D rigidbody2;
    private RectTransform MoneyCoordinate;
    private RectTransform CanvasRect;

	[SerializeField]
	AudioName throwSound;
	AudioSource audioSource;

    void Awake()
    {
        MoneyNumber ++;
        this.CanvasRect = UIManager.MainCanvasTransform; //獲取Canvas
        this.rigidbody2 = gameObject.GetComponent<Rigidbody2D>();
        this.MoneyCoordinate = Singleton<GamePlayData>.Instance.gameHUD.MoneyCoordinate;
		this.audioSource = this.gameObject.GetComponent<AudioSource>();
    }

    public void StartThrow(GoldType goldType, int _currency)
    {
        if (goldType == GoldType.Rainbow)
        {
            gameObject.GetComponent<Image>().sprite = this.RainbowSprite;
        }
        else
        {
            gameObject.GetComponent<Image>().sprite = this.GoldSprite;
            // Only plain gold coins shrink to 0.7; rainbow coins keep their prefab scale.
            gameObject.transform.localScale = new Vector3(0.7f, 0.7f, 1f);
        }
        this.Currency = _currency;
        // The monster's world point becomes viewport coordinates from 0 to 1, taken from the
        // animator when lockType is set and from the puppet head otherwise.
        Vector2 monsterPosition = Camera.main.WorldToViewportPoint(MonsterController.Instance.lockType ? MonsterController.Instance.animator.transform.position : MonsterController.Instance.puppetMasterHead.transform.position);
        // Converts the viewport point to a position relative to the canvas centre. For example, on
        // a 1080-wide canvas, x 0.75 gives 0.75*1080 - 540 = 270.
        Vector2 thisPosition = new Vector2(monsterPosition.x * this.CanvasRect.sizeDelta.x - (this.CanvasRect.sizeDelta.x * 0.5f), monsterPosition.y * this.CanvasRect.sizeDelta.y - (this.CanvasRect.sizeDelta.y * 0.5f));
        gameObject.GetComponent<RectTransform>().anchoredPosition = thisPosition;

        // Integer Random.Range excludes its maximum, so x falls in -50..49 and y in 135..164,
        // giving a mostly upward throw.
        Vector2 direction = new Vector2(Random.Range(-50, 50), 150 + Random.Range(-15, 15)); //方向與力道
        rigidbody2.AddForce(direction, ForceMode2D.Impulse);
        Invoke("RewardMoney", 5);
    }

    public void RewardMoney()
    {
        // RewardMoney can also be called before the timer fires; cancelling keeps the scheduled
        // call from running it a second time.
        CancelInvoke("RewardMoney");
        // Removing the rigidbody stops physics from fighting the tween, and FixedUpdate stops
        // clamping once the reference compares as null.
        Destroy(rigidbody2);
		this.audioSource.Play();
        gameObject.GetComponent<RectTransform>().DOMove(MoneyCoordinate.position, 1f, false).OnComplete(() =>
        {
            gameObject.GetComponent<Image>().enabled = false;
            Destroy(gameObject);
        });
    }

    void FixedUpdate()
    {
        if (rigidbody2 == null)
            return;

        // Acts as a floor at local y -328.3: a coin that falls below it is snapped back onto the
        // line with its velocity zeroed.
        if (rigidbody2.GetComponent<RectTransform>().localPosition.y < -328.3f)
        {
            rigidbody2.velocity = Vector2.zero;
            rigidbody2.GetComponent<RectTransform>().localPosition = new Vector2(rigidbody2.GetComponent<RectTransform>().localPosition.x, -328.3f);
            rigidbody2.constraints = RigidbodyConstraints2D.FreezePositionY;
            rigidbody2.constraints = RigidbodyConstraints2D.None;
        }
    }

    void OnDestroy()
    {
        // MoneyNumber counts coins still alive, so it reaches zero only when the last thrown coin
        // is destroyed.
        MoneyNumber--;

        MonoBehaviorSingleton<EvtaRio.Library.TimerManager>.Instance.RemoveHeartbeat(this.countDownTimer);
        this.countDownTimer = null;

        // The coin's value is credited here, on destruction, whether the coin reached the HUD or
        // not.
        PlayerDataHelper.Earn(Singleton<RuntimeDataHolder>.Instance.PlayerData, ResourceType.COIN, Currency, false);
        EventCenter.Notify(GameEvent.RESOURCE_COIN, new Notification<int>(Currency));
        if (MoneyNumber == 0)
        {
            // A save is requested only in the GamePlay scene while the monster still has HP above
            // zero.
            if (SceneManager.GetActiveScene().name == "GamePlay" && MonsterController.Instance.monsterData.HPData.Value > 0)
            {
                EventCenter.Notify(GameEvent.SAVE_PLAYER_DATA, null);//免得沒存到地方去
            }
            Singleton<GamePlayData>.Instance.TempMoney = 0;
        }
    }

	private CountDownTimer countDownTimer;
}
}
