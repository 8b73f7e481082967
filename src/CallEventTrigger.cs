/*
 * Executes the inspector-assigned onCall delegate list right away each time OnCall is invoked.
 */
using UnityEngine;
using System.Collections.Generic;

public class CallEventTrigger : MonoBehaviour {
	public List<EventDelegate> onCall = new List<EventDelegate>();

	public void OnCall()
	{
		EventDelegate.Execute(onCall);
	}
}
