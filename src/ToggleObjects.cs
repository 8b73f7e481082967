using UnityEngine;

/// <summary>
/// Shows trueObjects while status is true and falseObjects while it is false.
/// </summary>
public class ToggleObjects : MonoBehaviour
{
	public bool status;
	public GameObject[] trueObjects;
	public GameObject[] falseObjects;

	public void True()
	{
		SetStatus(true);
	}

	public void False()
	{
		SetStatus(false);
	}

	public void SetStatus(bool value)
	{
		status = value;
		foreach(GameObject obj in trueObjects) obj.SetActive(value);
		foreach(GameObject obj in falseObjects) obj.SetActive(!value);
	}
}
