/*
 * Accumulates unbalance points that decay each frame and fires a callback once they reach a
 * threshold, then resets to zero.
 */
using UnityEngine;

namespace HitMonster.Game.Monster
{
public class UnbalanceController:MonoBehaviour
{
    private int unbalanceNum;
    private float nowUnbalanceNum;
    private System.Action unbalanceFunction;
    public void Initialization(int pUnbalanceNum, System.Action pUnbalanceFunction)
    {
        unbalanceNum = pUnbalanceNum;
        // Uses +=, so repeated initialization adds callbacks, and all of them fire.
        unbalanceFunction += pUnbalanceFunction;
    }

    // Update is called once per frame
    void Update()
    {
        if (nowUnbalanceNum > 0)
        {
            // Decays by 0.1 per frame, not per second, so the decay rate depends on frame rate.
            nowUnbalanceNum -= 0.1f;
        }
        else
        {
            nowUnbalanceNum = 0;
        }
    }

    public void AddUnbalance(int pUnbalance)
    {
        nowUnbalanceNum += pUnbalance;
        if (nowUnbalanceNum >= unbalanceNum)
        {
            unbalanceFunction();
            nowUnbalanceNum = 0;
        }
    }
}
}
