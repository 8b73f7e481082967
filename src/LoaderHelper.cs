/*
 * Inspector-configured hooks for UI events. The first pair loads through MnLoader, with its
 * loading screen and Photon pause. The U pair calls Application.LoadLevel directly.
 */
using UnityEngine;

public class LoaderHelper : MonoBehaviour
{
    public int levelNo;
    public string levelName;

    #region << FUNC >>
    public void LoadLevelNo()
    {
        MnLoader.ins.LoadLevel(levelNo);
    }
    public void LoadLevelName()
    {
        MnLoader.ins.LoadLevel(levelName);
    }

    public void LoadLevelNoU()
    {
        Application.LoadLevel(levelNo);
    }
    public void LoadLevelNameU()
    {
        Application.LoadLevel(levelName);
    }
    #endregion
}
