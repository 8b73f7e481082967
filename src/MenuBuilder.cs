using UnityEngine;

public class MenuBuilder : MonoBehaviour {
	public BuilderAll builderAll;
	
	void Start () {
		BuildMenuMotor ();
	}
	
	public void BuildMenuMotor () {
		builderAll.BuildMotor (255);
		builderAll.BuildRider (255);
	}
}
