/*
 * Each frame, moves a UI element over a world target. It maps the target through the main camera's
 * viewport into the floating UI camera, keeps it inside the screen margins, and shrinks it with
 * depth.
 */
using UnityEngine;

public class FloatingUI : MonoBehaviour
{
	public Transform target;
	public UILabel label;
	public UI2DSprite sprite;
	
	Vector3 viewPos;
	Vector3 uiPos;
	
	void Update()
	{
		Follow();
		Scale();
	}
	
	void Follow()
	{
		viewPos = Camera.main.WorldToViewportPoint(target.transform.position);

		// Behind the camera the viewport point is mirrored, so x is flipped and y snaps to 0 or 1
		// (before clamping), keeping the marker on an edge.
		if(viewPos.z < 0)
		{
			viewPos.x = 1 - viewPos.x;
			viewPos.y = Mathf.CeilToInt(-viewPos.y);
		}
		viewPos.x = Mathf.Clamp(viewPos.x, 0.02f, 0.98f);
		viewPos.y = Mathf.Clamp(viewPos.y, 0f, 0.96f);
		viewPos.z *= 0.002f;
		
		uiPos = Singleton<MnFloatingUI>.ins.floatingCam.ViewportToWorldPoint(viewPos);
		
		transform.position = uiPos;
	}
	void Scale()
	{
		// Scale falls from 1 to 0.35 as |uiPos.z| rises from 0 to 0.25.
		transform.localScale = Vector3.one * Mathf.Lerp(1f, 0.35f, Mathf.Abs(uiPos.z) * 4);
	}
}
