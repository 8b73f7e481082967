// Stand-in for the NGUI UI library: the widgets, button, grid, slider, popup list and alpha tween the scripts use.
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
}

public class UILabel : UIWidget
{
	public string text = "";
	public Color effectColor;
}

public class UISprite : UIWidget
{
	public float fillAmount = 1;
}

public class UI2DSprite : UIWidget
{
	public Sprite sprite2D;
	public float fillAmount = 1;

	/// <summary>
	/// Does nothing here, unlike NGUI, which resizes the widget to the sprite's pixel size.
	/// </summary>
	public void MakePixelPerfect() { }
}

public class UIButton : MonoBehaviour
{
	public List<EventDelegate> onClick = new List<EventDelegate>();
}

public class UIGrid : MonoBehaviour
{
	public float cellWidth = 100;

	public void Reposition()
	{
		int n = 0;
		for (int i = 0; i < transform.childCount; i++)
		{
			Transform t = transform.GetChild(i);
			if (t.gameObject.activeSelf) t.localPosition = new Vector3(cellWidth * n++, 0, 0);
		}
	}
}

public class UISlider : MonoBehaviour
{
	public float value;
}

public class UIPopupList : MonoBehaviour
{
	public static UIPopupList current;
	public List<string> items = new List<string>();
	public List<EventDelegate> onChange = new List<EventDelegate>();
	[SerializeField] string mSelected = "";

	public string value
	{
		get { return mSelected; }
		set
		{
			if (mSelected == value) return;
			mSelected = value;
			UIPopupList prev = current;
			current = this;
			try { EventDelegate.Execute(onChange); }
			finally { current = prev; }
		}
	}

	public void Clear() { items.Clear(); }
}

public class TweenAlpha : MonoBehaviour
{
	public float from = 1, to = 0, duration = 1;
	public float value = 1;
	public List<EventDelegate> onFinished = new List<EventDelegate>();
	float elapsed;

	public void PlayForward()
	{
		elapsed = 0;
		value = from;
		enabled = true;
	}

	void Update()
	{
		elapsed += Time.unscaledDeltaTime;
		float t = duration > 0 ? Mathf.Clamp01(elapsed / duration) : 1;
		// Only this field moves here; NGUI's TweenAlpha also applies it to the widget's alpha.
		value = Mathf.Lerp(from, to, t);
		if (t < 1) return;
		elapsed = 0;
		enabled = false;
		EventDelegate.Execute(onFinished);
	}
}
