/*
 * In Start, broadcasts OnGamePause with subType "0" and the bool boxed as an object.
 */
using UnityEngine;

public class MsnTest : MonoBehaviour {
	public bool value;
	void Start()
	{
		Messenger<string , object>.Broadcast("OnGamePause" , "0" , value);
	}
	public void OnCalled(object value)
	{
		Debug.Log("OnCalled" + value);

	}
}
