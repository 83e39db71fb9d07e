/*
 * A bar that slides its fill to the ratio of a current value to a maximum (the monster's HP bar in
 * GameHUD), tweened over Speed seconds on unscaled time like TextNumberAnimation beside it.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class SliderAnimation : MonoBehaviour
{
    /// <summary>
    /// 動畫播放速度(秒)
    /// </summary>
    [SerializeField]
    private float Speed;
    [SerializeField]
    private Image Bar;

    private float nowRatio = 1.0f;

    public void SetValue(int pCurrentValue, int pMaxValue)
    {
        float targetRatio = (float)pCurrentValue / pMaxValue;
        DOTween.To(() => this.nowRatio, x => this.nowRatio = x, targetRatio, this.Speed)
            .SetUpdate(true)
            .OnUpdate(() => this.Bar.fillAmount = this.nowRatio);
    }
}
