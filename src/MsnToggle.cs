/*
 * Toggle broadcasts (subType, false), which deactivates every registered MsnToggle with the same
 * subType, this one included. It then reactivates this object, so the order of the two lines
 * matters.
 */
using UnityEngine;

public class MsnToggle : MsnBase {
	public void Toggle()
	{
		Messenger<string , bool>.Broadcast(eventType , subType , false);
		this.gameObject.SetActive(true);
	}
	private void Listener(string _subType , bool data)
	{
		if(_subType == subType)
		{
			this.gameObject.SetActive(data);
		}
	}
	protected override void Register(bool value)
	{
		if(value)
		{
			Messenger<string, bool>.AddListener(eventType , Listener);
		}
		else
		{
			Messenger<string, bool>.RemoveListener(eventType , Listener);
		}
	}
	
}
