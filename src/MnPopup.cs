using UnityEngine;
using System.Collections.Generic;

public class MnPopup : Singleton<MnPopup>
{
	public GameObject window;
	public UILabel text;
	public UILabel infoLabel;

	private List<EventDelegate> onOk;
	private List<EventDelegate> onCancel;

	/// <summary>
	/// Shows the localized key. The window is hidden before the lists run, so a list may show the
	/// next popup.
	/// </summary>
	public void Show(string key, List<EventDelegate> onOk, List<EventDelegate> onCancel = null)
	{
		this.onOk = onOk;
		this.onCancel = onCancel;
		text.text = Localization.Get(key);
		infoLabel.text = string.Empty;
		window.SetActive(true);
	}

	public void OK()
	{
		window.SetActive(false);
		EventDelegate.Execute(onOk);
	}

	public void Cancel()
	{
		window.SetActive(false);
		EventDelegate.Execute(onCancel);
	}
}
