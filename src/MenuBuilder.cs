/*
 * Builds the menu's bike and rider on start, passing byte.MaxValue as both ids.
 */
using UnityEngine;

public class MenuBuilder : MonoBehaviour {
	public BuilderAll builderAll;
	
	void Start () {
		BuildMenuMotor ();
	}
	
	public void BuildMenuMotor () {
		builderAll.BuildMotor (byte.MaxValue);
		builderAll.BuildRider (byte.MaxValue);
	}
}
