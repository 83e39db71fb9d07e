/*
 * A tappable gift icon. A click shows yes/no text 40600, and the dialog's callback runs the
 * ConfirmCallback set by the icon's owner. GainReward plays a sound and flies the reward amount as
 * diamonds from the child "anchor". The icon is destroyed one second later.
 */
using UnityEngine;
using EvtaRio.Library;
using HitMonster.Game;
using Client.Models.GameSettingData;
using System;
using Client.Models;

public class Gift : MonoBehaviour
{
    public Action ConfirmCallback;
    public void OnClick()
    {
        AudioController.Instance.PlaySound(AudioName.click_01.ToString());
        Client.UI.UIService.ShowYesNoUI(40600,
            pParameter =>
            {
                if(null != ConfirmCallback)
                {
                    ConfirmCallback();
                }
            });
    }

    public void GainReward(RewardData pReward)
    {
        AudioController.Instance.PlaySound(AudioName.treasure_01.ToString());
        MapHUDASync.Instance.FlyDiamond(pReward.RewardAmount, gameObject.transform.Find("anchor").position);

        GameObject.Destroy(gameObject, 1);
    }

}
