/*
 * Wraps the attached UILabel's text in the front and end strings 0.1 s after each enable, so every
 * re-enable wraps it again.
 */
using UnityEngine;

public class AddText : MonoBehaviour {
	public string front, end;

	void OnEnable () {
		Invoke ("LateStart", 0.1f);
	}

	void LateStart () {
		UILabel ulabel = GetComponent<UILabel> ();
		ulabel.text = front + ulabel.text + end;
	}
}
