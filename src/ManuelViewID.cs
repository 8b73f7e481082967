/*
 * Copies the inspector value manuelViewID into the attached PhotonView's viewID during Awake.
 */
using UnityEngine;

public class ManuelViewID : MonoBehaviour {
	public int manuelViewID;
	void Awake () {
		Set();
	}
	
	void Set()
	{
		GetComponent<PhotonView>().viewID = manuelViewID;
	}

}
