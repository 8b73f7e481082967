/*
 * Base for components that listen on Messenger. Subclasses supply Register, and RegisterBase calls
 * it only when the requested state differs from isRegistered, so repeated requests do nothing.
 */
using UnityEngine;

public abstract class MsnBase : MonoBehaviour{
	public string eventType ;
	public string subType;
	public bool workDisabled = true;
	protected bool isRegistered;
	
	protected abstract void Register(bool value);
	private void Awake()
	{
		if(workDisabled)
		{
			RegisterBase(true);
		}
	}
	private void OnEnable()
	{
		RegisterBase(true);
	}
	private void OnDisable()
	{
		// With workDisabled set, registration starts in Awake and survives disabling until
		// OnDestroy.
		if(!workDisabled)
		{
			RegisterBase(false);
		}
	}
	private void OnDestroy()
	{
		RegisterBase(false);
	}
	public void RegisterBase(bool value){
		if(isRegistered != value){
			Register(value); isRegistered = value;
		}
	}
}
