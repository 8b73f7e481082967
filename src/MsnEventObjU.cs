/*
 * Listens on eventType for (string, object) broadcasts and passes the object to onCall when the
 * string equals subType.
 */
using UnityEngine;

public class MsnEventObjU : MsnBase {
	public EventObject onCall;
	private void Listener(string _subType , object _value)
	{
		if(_subType == subType)
		{
			onCall.Invoke(_value);
		}
	}
	protected override void Register(bool value)
	{
		if(value)
		{
			Messenger<string , object>.AddListener(eventType , Listener);
		}
		else
		{
			Messenger<string , object>.RemoveListener(eventType , Listener);
		}
	}
	
}
