/*
 * Registers every MsnBase on this object and its children in Awake and unregisters them in
 * OnDestroy; registerInactive also reaches components on inactive children.
 */
using UnityEngine;

public class MsnRegister : MonoBehaviour {
	public bool registerInactive = true;

	void Awake () {
		Registration(true);
	}
	void OnDestroy()
	{
		Registration(false);
	}
	private void Registration(bool value)
	{
		MsnBase[] baseArr = GetComponentsInChildren<MsnBase>(registerInactive);
		for(var i = 0; i < baseArr.Length; i++)
		{
			baseArr[i].RegisterBase(value);
		}
	}
}
