/*
 * Exposes Unity lifecycle messages as inspector-assigned EventDelegate lists, with each message
 * running its own list and OnCall running onCall on demand. Awake and Start run once each, while
 * OnEnable and OnDisable run again every time the object or component is toggled.
 */
using UnityEngine;
using UnityEngine.Events;

using System.Collections.Generic;

public class SingleEventTrigger : MonoBehaviour {
	public List<EventDelegate> awake		= new List<EventDelegate>();
	public List<EventDelegate> start 	= new List<EventDelegate>();
	public List<EventDelegate> onEnable 	= new List<EventDelegate>();
	public List<EventDelegate> onDisable 	= new List<EventDelegate>();
	public List<EventDelegate> onDestroy = new List<EventDelegate>();

	public List<EventDelegate> onCall = new List<EventDelegate>();

	void Awake()
	{
		EventDelegate.Execute(awake);
	}
	void Start()
	{
		EventDelegate.Execute(start);
	}
	void OnEnable()
	{
		EventDelegate.Execute(onEnable);
	}
	void OnDisable()
	{
		EventDelegate.Execute(onDisable);
	}
	void OnDestroy()
	{
		EventDelegate.Execute(onDestroy);
	}
	public void OnCall()
	{
		EventDelegate.Execute(onCall);
	}
}
