/*
 * Sends one Messenger broadcast under eventName. The value of type picks the arity and argument:
 * NonType sends none, and the others send the matching field. A type value that matches no branch
 * sends nothing.
 */
using UnityEngine;

public class MsnBroadcast : MonoBehaviour {
	public ParameterType type;
	
	public bool _bool;
	public int _int;
	public float _float;
	public string _string;

	public string eventName = "Event";

	public void Broadcast()
	{
		if(type == ParameterType.NonType)
		{
			Messenger.Broadcast(eventName);
		}
		else if(type == ParameterType.Bool)
		{
			Messenger<bool>.Broadcast(eventName , _bool);
		}
		else if(type == ParameterType.Int)
		{
			Messenger<int>.Broadcast(eventName , _int);
		}
		else if(type == ParameterType.Float)
		{
			Messenger<float>.Broadcast(eventName , _float);
		}
		else if(type == ParameterType.String)
		{
			Messenger<string>.Broadcast(eventName , _string);
		}
	}

}
