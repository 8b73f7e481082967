/*
 * Listens on eventType for (string, bool) broadcasts, such as those MsnToggle sends, and executes
 * onCall when the string equals subType.
 */
using UnityEngine;
using System.Collections.Generic;

public class MsnEventNGUI : MsnBase {
	public List<EventDelegate> onCall = new List<EventDelegate>();
	
	private void Listener(string _subType , bool data)
	{
		if(_subType == subType)
		{
			EventDelegate.Execute(onCall);
		}
	}
	protected override void Register(bool value)
	{
		if(value)
		{
			Messenger<string , bool>.AddListener(eventType , Listener);
		}
		else
		{
			Messenger<string , bool>.RemoveListener(eventType , Listener);
		}
	}
	
}
