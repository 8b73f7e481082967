/*
 * Listens on eventType for (string, float) broadcasts and sets the NGUI slider's value when the
 * string equals subType.
 */
using UnityEngine;

public class MsnSlider : MsnBase {
	public UISlider slider;
	
	private void Listener(string _subType , float data)
	{
		if(_subType == subType)
		{
			slider.value = data;
		}
	}
	protected override void Register(bool value)
	{
		if(value)
		{
			Messenger<string , float>.AddListener(eventType , Listener);
		}
		else
		{
			Messenger<string , float>.RemoveListener(eventType , Listener);
		}
	}
	
}
