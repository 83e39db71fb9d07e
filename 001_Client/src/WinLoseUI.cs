/*
 * Shows the win or lose panel and reveals the map and retry buttons once a timer, scaled by that
 * panel's ScaleAnimation speed, reaches 1. Each button hides this UI and raises RETURN_TO_MAP or
 * PLAY_AGAIN.
 */
using Client.Event;
using HitMonster.Feature;
using EvtaRio.Library;
using UnityEngine;
using HitMonster.Game;

public class WinLoseUI : BaseUI
{
    public GameObject WinObject;
    public GameObject LoseObject;
    public bool Win;
    float time = 0;

    public GameObject MapBtn;
    public GameObject AgainBtn;
    float timeSpeed = 1.0f;

    protected override void Awake()
    {
        SetUI(Win);
    }
    public void SetUI(bool win)
    {
        Win = win;
        WinObject.SetActive(win ? true : false);
        LoseObject.SetActive(!win ? true : false);
        ScaleAnimation scaleAnimation = win ? WinObject.GetComponent<ScaleAnimation>() : LoseObject.GetComponent<ScaleAnimation>();
        // The button delay follows the speed of whichever panel is shown.
        timeSpeed = scaleAnimation.timeSpeed;
        MapBtn.SetActive(false);
        AgainBtn.SetActive(false);
    }

    private void Update()
    {
        if (MapBtn.activeSelf && AgainBtn.activeSelf)
        {
            return;
        }
        // With timeSpeed 2 the buttons appear after 0.5 seconds, and with 1 after one second; once
        // both are active, Update stops counting.
        time += Time.deltaTime * timeSpeed;
        if (time >= 1.0f)
        {
            MapBtn.SetActive(true);
            AgainBtn.SetActive(true);
        }
    }

    public void OnMap()
    {
        UIManager.HideUI(this);
        AudioController.Instance.PlaySound(AudioName.click_01.ToString());
        EventCenter.Notify(GameEvent.RETURN_TO_MAP, null);
    }

    public void OnAgain()
    {
        UIManager.HideUI(this);
        AudioController.Instance.PlaySound(AudioName.click_01.ToString());
        EventCenter.Notify(GameEvent.PLAY_AGAIN, null);
    }
}
