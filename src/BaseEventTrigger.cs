/*
 * Runs the inspector-assigned onCall delegates after a delay: Call starts a coroutine that waits
 * delayTime seconds and then executes the list once.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BaseEventTrigger : MonoBehaviour {
	public float delayTime = 0;
	public List<EventDelegate> onCall = new List<EventDelegate>();

	public void Call()
	{
		StartCoroutine(DelayedCall());
	}

	private IEnumerator DelayedCall()
	{
		yield return new WaitForSeconds(delayTime);
		
		EventDelegate.Execute(onCall); 
		
		yield return null;
	}
}
