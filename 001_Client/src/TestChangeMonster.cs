/*
 * Keeps exactly one monster from monsterList active and hands it to the player controller. Each
 * press of the change button moves to the next monster.
 */
using UnityEngine;
using System.Collections.Generic;
using HitMonster.Game.Monster;

public class TestChangeMonster : MonoBehaviour
{
    public PlayerController playerController;
    public List<MonsterController> monsterList;

    int Index;

    void Start()
    {
        ShowHidMonster();
    }

    public void OnChangeButton()
    {
        Index++;

        // Wraps around, e.g. with three monsters index 2 goes to 3 and then back to 0.
        if (Index > monsterList.Count - 1)
        {
            Index = 0;
        }

        ShowHidMonster();
    }

    private void ShowHidMonster()
    {
        // An empty list does nothing; every monster not selected is hidden and its Agent disabled.
        for (int i = 0; i < monsterList.Count; i++)
        {
            if (i == Index)
            {
                // The object is activated before Revive and before its Agent is enabled.
                monsterList[i].gameObject.SetActive(true);
                playerController.SetMonsterController(monsterList[i]);
                monsterList[i].Revive();
                monsterList[i].Agent.enabled = true;
            }
            else
            {
                monsterList[i].gameObject.SetActive(false);
                monsterList[i].Agent.enabled = false;
            }
        }
    }
}
