/*
 * Listens on eventType for (string, string) broadcasts and writes the second string into the NGUI
 * label when the first equals subType.
 */
using UnityEngine;

public class MsnLabel : MsnBase {
	public UILabel label;
	
	private void Listener(string _subType , string data)
	{
		if(_subType == subType)
		{
			label.text = data;
		}
	}
	protected override void Register(bool value)
	{
		if(value)
		{
			Messenger<string , string>.AddListener(eventType , Listener);
		}
		else
		{
			Messenger<string , string>.RemoveListener(eventType , Listener);
		}
	}
	
}
