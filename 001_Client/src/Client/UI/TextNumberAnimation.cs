/*
 * Animates a Text from its displayed number toward a new value with DOTween over Speed seconds.
 * Each tween update writes the rounded current value and the maximum into the text through
 * FormatString.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace Client.UI
{
public class TextNumberAnimation : MonoBehaviour {
	/// <summary>
	/// 動畫播放速度(秒)
	/// </summary>
	[SerializeField] 
	private float Speed;
	/// <summary>
	/// 數字文字
	/// </summary>
	[SerializeField]
	private Text HPText;
	/// <summary>
	/// 設定HP文字格式{0}{1}依序為目前值、最大值
	/// </summary>
	public string FormatString;

	/// <summary>
	/// 目標值
	/// </summary>
	private int targetValue;
	/// <summary>
	/// 目前的數值
	/// </summary>
	private float NowValue = float.NaN;
	private Tween tween;

	public void SetSpeed(float pSpeed)
	{
		this.Speed = pSpeed;
	}

	public void SetValue(int pCurrentValue, int pMaxValue)
	{
		// On the first call the count starts from the maximum, so a first SetValue(80, 100) counts
		// down from 100 to 80.
		if ( float.IsNaN ( this.NowValue ) )
		{
			this.NowValue = pMaxValue;
		}
		targetValue = pCurrentValue;
		// Killing the running tween makes the new one start from whatever value is shown now,
		// rather than running two tweens on NowValue.
		if (this.tween != null)
		{
			this.tween.Kill();
		}
		// SetUpdate(true) runs the tween independently of Time.timeScale, so it still animates
		// while the game is paused.
		this.tween = DOTween.To(() => this.NowValue, x => this.NowValue = x, this.targetValue, this.Speed)
			.SetUpdate(true)
			.OnUpdate (() => 
				{
					if(this.HPText != null)
					{
						this.HPText.text = string.Format(this.FormatString, this.NowValue.ToString("0"), pMaxValue);
					}
				})
			.OnComplete(() => this.NowValue = this.targetValue);
	}
}
}
