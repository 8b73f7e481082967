/*
 * SelectThis broadcasts subType on eventType, so every registered tick box with an equal,
 * non-empty subType hides its checkmark, this one included. This checkmark is shown only after the
 * broadcast, so the two lines must keep their order.
 */
using UnityEngine;

public class MsnTickBox : MsnBase {
	public GameObject checkMark;
	public void SelectThis()
	{
		Messenger<string>.Broadcast(eventType , subType);
		checkMark.SetActive(true);
	}
	private void Listener(string _subType)
	{
		if(_subType != string.Empty && _subType == subType)
		{
			checkMark.SetActive(false);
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
