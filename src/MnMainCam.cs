/*
 * Moves to the target after each frame's updates and puts the camera on the selected viewpoint
 * transform; SetEffect keeps only one effect object active.
 */
using UnityEngine;

public class MnMainCam : Singleton<MnMainCam>
{
	public Transform[] points;
	public GameObject[] effects;
	public Camera cam;

	private Transform target;
	private int curCam;

	/// <summary>
	/// The saved cam setting names the first point: "0" chase, "1" inner.
	/// </summary>
	public void SetTarget(Transform value)
	{
		target = value;
		curCam = Singleton<MnPlayer>.ins.playerSave.cam == "1" ? 1 : 0;
	}

	public void ChangeCam(int index)
	{
		curCam = index;
	}

	public int NextCam()
	{
		// Wraps around: with 3 points and curCam 2 it gives 0. It only reports the index and does
		// not switch.
		return (curCam + 1) % points.Length;
	}

	public void SetEffect(int index)
	{
		for(int i = 0; i < effects.Length; i++) effects[i].SetActive(i == index);
	}

	private void LateUpdate()
	{
		if(!target) return;

		transform.position = target.position;
		cam.transform.position = points[curCam].position;
		cam.transform.rotation = points[curCam].rotation;
	}
}
