/*
 * Shows a body's name, tier and three stat bars. Each stat fraction sets its bar's fill and scales
 * a base value from DefaultValues into the displayed figure.
 */
using UnityEngine;

public class PowersPanel : MonoBehaviour 
{
	public UILabel[] infos;
	public UISprite[] sprites;
	public UILabel[] labels;
	
	//================================================== 
	// PUBLIC 
	//================================================== 
	public void Set(AssetBody assetBody)
	{
		infos[0].text = assetBody.assetName;
		infos[1].text = "T:" + assetBody.tier;
		
		sprites[0].fillAmount = assetBody.speed;
		sprites[1].fillAmount = assetBody.acceleration;
		sprites[2].fillAmount = assetBody.steerSpeed;
		
		// Each figure is base × (1 + stat). For example, a maxSpeed of 100 and a speed of 0.5 give
		// 100 × 2 × 1.5 = 300 Km/h. The arrays need at least 2, 3 and 3 entries.
		labels[0].text = "" + ((DefaultValues.RacingBody.maxSpeed * 2f) * (1 + assetBody.speed)).ToString("F0") + " Km/h";
		labels[1].text = "" + (DefaultValues.RacingBody.acceleration * (1 + assetBody.acceleration) * 100f).ToString("F1");
		labels[2].text = "" + (DefaultValues.RacingBody.steerSpeed * (1 + assetBody.steerSpeed)).ToString("F1");
	}
}
