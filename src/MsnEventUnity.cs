/*
 * Listens on eventType for single-string broadcasts, such as MsnTickBox selections, and invokes
 * onCall when the string equals subType.
 */
using UnityEngine;
using UnityEngine.Events;

public class MsnEventUnity : MsnBase {
	public UnityEvent onCall;
	private void Listener(string _subType)
	{
		if(_subType == subType)
		{
			onCall.Invoke();
		}
	}
	protected override void Register(bool value)
	{
		if(value)
		{
			Messenger<string>.AddListener(eventType , Listener);
		}
		else
		{
			Messenger<string>.RemoveListener(eventType , Listener);
		}
	}
	
}
