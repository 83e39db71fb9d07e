/*
 * Shows speech bubbles over a monster: idle taunts on a timer, plus lines when it is hurt, dies or
 * is dragged. Update counts time while nothing is being said and calls OnProvocative once TalkTime
 * seconds pass. CreatorTalk resets that timer, clones a hidden prefab under the HUD talk root and
 * passes TalkEnd as the finish callback. talkType records which kind of line is showing. The
 * GamePlayData MonsterTalkType flag blocks taunt, hurt and drag talk, but not the death line.
 */
using Client.Models.GameSettingData;
using Client.UI;
using HitMonster.Feature;
using EvtaRio.Library;
using System;
using UnityEngine;

namespace HitMonster.Game.Monster
{
public class MonsterTalkController : MonoBehaviour
{
    enum TalkType
    {
        Idle,
        Hurt,
        Dead,
        Flee
    }
    Transform Anchor;
    private MonsterData monsterData;
    private MonsterTalk monsterTalkPrefab;
    private MonsterTalk monsterTalk;
    private float ElapsedTime;
    private bool talkIng;
    private TalkType talkType;
    /// <summary>
    /// Read from the Monster_Talk_CD config when the component is created, and used as seconds.
    /// </summary>
    private float TalkTime = GameSettingDataManager.GetData<ConfigData>(
                    ConfigType.Monster_Talk_CD.ToString()).Setting.ToFloat();

    public void Initialization(Transform _anchor, MonsterData _monsterData)
    {
        Anchor = _anchor;
        monsterData = _monsterData;
        // The prefab itself stays hidden; only its clones are shown.
        monsterTalkPrefab = UIManager.GetUI("MonsterTalk", UIManager.CanvasTarget.World) as MonsterTalk;
        monsterTalkPrefab.gameObject.SetActive(false);
        GameHUD gameHUD = UIManager.GetUI("GameHUD_new", UIManager.CanvasTarget.World) as GameHUD;
        gameHUD.gameObject.SetActive(false);
        monsterTalkPrefab.gameObject.transform.SetParent(gameHUD.TalkRoot);
    }

    private void Update()
    {
        // The timer is paused while a bubble is active. With TalkTime 5, a taunt appears after 5
        // quiet seconds.
        if (!talkIng)
        {
            ElapsedTime += Time.deltaTime;
            if (ElapsedTime >= TalkTime)
            {
                OnProvocative();
            }
        }
    }

    /// <summary>
    /// 執行怪物說話的程式碼
    /// <para> 播放怪物說話物件 </para>
    /// <para> 取得要輸出的文字列表的隨機一項文字 </para>
    /// </summary>
    /// <param name="_text">csv table文字</param>
    private void CreatorTalk(string _text)
    {
        TalkIng();
        // Clones are parented to GamePlayData's gameHUD.TalkRoot, not to the GameHUD fetched in
        // Initialization.
        monsterTalk = Instantiate<MonsterTalk>(monsterTalkPrefab, Singleton<GamePlayData>.Instance.gameHUD.TalkRoot);
        monsterTalk.gameObject.SetActive(true);
        monsterTalk.StartTalking(_text, Anchor, TalkEnd);
    }

    /// <summary>
    /// 怪物挑釁對白
    /// <para> 取得怪物挑釁文字列表 </para>
    /// </summary>
    public void OnProvocative()
    {
        if (talkType == TalkType.Dead) return;

        // Only an idle bubble is destroyed here. Other bubbles are left on screen while the
        // reference is replaced.
        if (monsterTalk != null && talkType == TalkType.Idle)
        {
            Destroy(monsterTalk.gameObject);
        }

        if (!Singleton<GamePlayData>.Instance.MonsterTalkType) return;
        talkType = TalkType.Idle;
        // Integer Random.Range excludes its upper bound, so the index spans 0 to Length-1.
        CreatorTalk(LocalizationManager.Instance.GetLocalizedString(monsterData.ProvocativeTextIDs[UnityEngine.Random.Range(0, monsterData.ProvocativeTextIDs.Length)].ToInt()));

    }

    /// <summary>
    /// 怪物受傷對白
    /// <para> 取得怪物受傷文字列表 </para>
    /// </summary>
    public void OnHurt()
    {
        // A bubble of another kind is ended at once, so the hurt line takes over.
        if (monsterTalk != null && talkType != TalkType.Hurt)
        {
            Destroy(monsterTalk.gameObject);
            TalkEnd();
        }

        if (!Singleton<GamePlayData>.Instance.MonsterTalkType) return;

        var percentage = GameSettingDataManager.GetData<ConfigData>(ConfigType.Monster_Hurt_Talk_Proportion.ToString()).Setting.ToFloat();
        // The roll is 0.00 to 0.99 in steps of 0.01. A proportion of 0.3 passes on 31 of 100
        // values, and a proportion of 1 or more always passes.
        if (UnityEngine.Random.Range(0, 100).ToFloat() / 100 <= percentage)
        {
            // A hurt bubble that is still showing is not replaced by another hurt line.
            if (monsterTalk != null && talkType == TalkType.Hurt) return;
            talkType = TalkType.Hurt;
            CreatorTalk(LocalizationManager.Instance.GetLocalizedString(monsterData.HurtTextIDs[UnityEngine.Random.Range(0, monsterData.HurtTextIDs.Length)].ToInt()));
        }
    }

    /// <summary>
    /// 怪物死亡對白
    /// <para> 取得怪物死亡文字列表 </para>
    /// </summary>
    public void OnDead()
    {
        // Any current bubble is removed, and the death line is spoken even when MonsterTalkType is
        // off.
        if (monsterTalk != null)
        {
            Destroy(monsterTalk.gameObject);
        }
        talkType = TalkType.Dead;
        CreatorTalk(LocalizationManager.Instance.GetLocalizedString(monsterData.DeadTextIDs[UnityEngine.Random.Range(0, monsterData.DeadTextIDs.Length)].ToInt()));
    }

    private void TalkIng()
    {
        talkIng = true;
        ElapsedTime = 0;
    }

    /// <summary>
    /// 觸發游標可拖曳事件
    /// <para> 怪物對話</para>
    /// <para> 對話計時歸零 </para>
    /// <para> 如果對話object存在 則立即刪除</para>
    /// <para> 將對話完成倒數計時歸零 </para>
    /// </summary>
    public void OnDrag()
    {
        if (monsterTalk != null)
        {
            Destroy(monsterTalk.gameObject);
        }

        if (!Singleton<GamePlayData>.Instance.MonsterTalkType) return;
        talkType = TalkType.Idle;
        // Marks talking without spawning a bubble, so the taunt timer stays at zero until
        // OnStopDrag.
        TalkIng();
    }

    /// <summary>
    /// 觸發游標放開拖曳事件
    /// </summary>
    public void OnStopDrag()
    {
        TalkEnd();
    }

    /// <summary>
    /// 執行怪物復活代碼
    /// </summary>
    public void OnRevive()
    {
        talkIng = false;
        talkType = TalkType.Idle;
        ElapsedTime = 0;
        // Sets the shared flag back on, which re-enables talking for every reader of GamePlayData.
        Singleton<GamePlayData>.Instance.MonsterTalkType = true;
    }

    /// <summary>
    /// 計時結束
    /// </summary>
    private void TalkEnd()
    {
        talkIng = false;
        // Dead is kept so that the end of the death line does not reopen taunts, which
        // OnProvocative skips while Dead.
        talkType = talkType == TalkType.Dead ? TalkType.Dead : TalkType.Idle;
    }





}
}
