/*
 * Splits a currency reward into several flying icons, sent through GameData.MapHUD at 0.1 s
 * intervals by coroutines on this singleton.
 */
using System.Collections;
using Client.UI;
using EvtaRio.Library;
using UnityEngine;

public class MapHUDASync : MonoBehaviorSingleton<MapHUDASync>
{
    public void FlyMoney(int coins, Vector3 positon)
    {
        this.StopCoroutine("OnFlyMoney");
        this.StartCoroutine(OnFlyMoney(coins, positon));
    }

    IEnumerator OnFlyMoney(int coins, Vector3 positon)
    {
        // Five icons carry coins / 5 each and a sixth carries the remainder. For example, 23 gives
        // five icons of 4 and one of 3, and 3 gives five of 0 and one of 3.
        for (int i = 0; i < 5; ++i)
        {
            int coin = coins / 5;
            Singleton<GameData>.Instance.MapHUD.FlyMoney(GoldType.Gold, coin, positon);
            yield return new WaitForSeconds(0.1f);
        }

        int coin2 = coins % 5;
        if (coin2 > 0)
        {
            Singleton<GameData>.Instance.MapHUD.FlyMoney(GoldType.Gold, coin2, positon);
        }
    }

    public void FlyDiamond(int diamond, Vector3 positon)
    {
        this.StopCoroutine("OnFlyDiamond");
        this.StartCoroutine(OnFlyDiamond(diamond, positon));
    }

    IEnumerator OnFlyDiamond(int diamond, Vector3 positon)
    {
        // Sends one icon per diamond, each worth 1; zero or fewer diamonds send none.
        for (int i = 0; i < diamond; ++i)
        {
            Singleton<GameData>.Instance.MapHUD.FlyDiamond(GoldType.Diamond, 1, positon);
            yield return new WaitForSeconds(0.1f);
        }
    }

}
