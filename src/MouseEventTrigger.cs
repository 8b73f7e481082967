/*
 * Forwards Unity's mouse messages to inspector-assigned EventDelegate lists, one list per message.
 * Unity sends these messages only when the object has a collider the pointer can hit. OnMouseOver
 * has no list.
 */
using UnityEngine;
using System.Collections.Generic;

public class MouseEventTrigger : MonoBehaviour {

	/// <summary>
	/// OnMouseUpAsButton fires only when the button is released over the same collider it was
	/// pressed on, while OnMouseUp fires on any release after a press here.
	/// </summary>
	public List<EventDelegate> onMouseUpAsButton = new List<EventDelegate>();
	public List<EventDelegate> onMouseEnter		 = new List<EventDelegate>();
	public List<EventDelegate> onMouseDown		 = new List<EventDelegate>();
	public List<EventDelegate> onMouseDrag		 = new List<EventDelegate>();
	public List<EventDelegate> onMouseUp		 = new List<EventDelegate>();
	public List<EventDelegate> onMouseExit		 = new List<EventDelegate>();
	private void OnMouseUpAsButton()
	{
		EventDelegate.Execute(onMouseUpAsButton);
	}
	private void OnMouseEnter()
	{
		EventDelegate.Execute(onMouseEnter);
	}
	private void OnMouseOver() 
	{
	}
	private void OnMouseDown()
	{
		EventDelegate.Execute(onMouseDown);
	}
	private void OnMouseDrag()
	{
		EventDelegate.Execute(onMouseDrag);
	}
	private void OnMouseUp()
	{
		EventDelegate.Execute(onMouseUp);
	}
	private void OnMouseExit()
	{
		EventDelegate.Execute(onMouseExit);
	}
}
