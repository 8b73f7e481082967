/*
 * Removes a traffic car's whole rigidbody object when its TrafficCar collider enters this trigger.
 */
using UnityEngine;

public class CarDestroyer : MonoBehaviour
{
	void OnTriggerEnter(Collider other)
	{
		if (other.name == "TrafficCar")
		{
			Destroy(other.attachedRigidbody.gameObject);
		}
	}
}
