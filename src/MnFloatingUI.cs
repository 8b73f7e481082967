/*
 * Creates a floating UI marker from the prefab, puts it under parent with a reset transform, and
 * points it at the given world target.
 */
using UnityEngine;

public class MnFloatingUI : Singleton<MnFloatingUI>
{
	public Camera floatingCam;
	public Transform parent;
	public GameObject prefab;
	
	public FloatingUI SpawnNew(Transform target)
	{
		GameObject temp = Instantiate(prefab);
		
		FloatingUI floatingUI = temp.GetComponent<FloatingUI>();
		
		temp.transform.parent = parent;
		temp.transform.Reset();
		floatingUI.target = target;
		
		return floatingUI;
	}
}
