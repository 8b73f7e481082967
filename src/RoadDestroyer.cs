/*
 * Destroys a road piece's root object when its RoadBorder collider leaves this trigger.
 */
using UnityEngine;

public class RoadDestroyer : MonoBehaviour
{
	void OnTriggerExit(Collider other)
	{
		if (other.name == "RoadBorder")
		{
			Destroy(other.transform.root.gameObject);
		}
	}
}
