/*
 * Gets a floating UI marker for its object at Start, then shows, hides and destroys that marker
 * along with its own object.
 */
using UnityEngine;

public class FloatingWorld : MonoBehaviour
{
	public FloatingUI floatingUI;
	
	void Start()
	{
		floatingUI = Singleton<MnFloatingUI>.ins.SpawnNew(transform);
	}
	void OnEnable()
	{
		if(floatingUI)floatingUI.gameObject.SetActive(true);
	}
	void OnDisable()
	{
		if(floatingUI)floatingUI.gameObject.SetActive(false);
	}
	void OnDestroy()
	{
		if(floatingUI)Destroy(floatingUI.gameObject);
	}
}
