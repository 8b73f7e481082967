/*
 * Sets a sprite's fill to a value scaled by maxFillRatio.
 */
using UnityEngine;

public class FillMeter : MonoBehaviour
{
	public UISprite fill;
	public UILabel label;
	public float maxFillRatio = 1;
	
	public void Fill(float value)
	{
		fill.fillAmount = value * maxFillRatio;
	}
}
