/*
 * Keeps an NGUI popup list and Localization.language in step. Awake fills the list with
 * Localization.knownLanguages and selects the current language. Start adds a change handler that
 * applies the picked item. OnEnable reapplies the list's current value.
 */
using UnityEngine;

[RequireComponent(typeof(UIPopupList))]
public class RefreshLanguage : MonoBehaviour
{
    UIPopupList mList;

    void Awake()
    {
        mList = GetComponent<UIPopupList>();
        Refresh();
    }
    static EventDelegate.Callback ach;

    void Start()
    {
        EventDelegate.Add(mList.onChange, delegate() {
            Localization.language = UIPopupList.current.value;
        });
    }
    void OnEnable()
    {
        Localization.language = mList.value;
    }
    public void Refresh()
    {
        // Determine the language list
        if (mList != null && Localization.knownLanguages != null)
        {
            // Clearing the list first keeps entries from being duplicated when Refresh runs again.
            mList.Clear();

            for (int i = 0, imax = Localization.knownLanguages.Length; i < imax; ++i)
                mList.items.Add(Localization.knownLanguages[i]);
            
            mList.value = Localization.language;
        }
    }
}
