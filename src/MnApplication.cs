/*
 * Global app settings. On Start it applies the target frame rate and vsync count and keeps the
 * screen from sleeping. It also saves PlayerPrefs on quit and maps quality names to quality
 * levels.
 */
using UnityEngine;

public class MnApplication : Singleton<MnApplication>
{
    public bool fullScreen = true;
    public int VSync, targetFPS;

    #region << CONSTRUCTOR >>
    void Start()
    {
        Init();
    }
    #endregion

    void Init()
    {
        SetTargetFPS(targetFPS);
    }

    void SetScreen()
    {
        Screen.fullScreen = fullScreen;
        // The fourth argument is the preferred refresh rate, taken from targetFPS.
        Screen.SetResolution(Screen.width, Screen.height, fullScreen, targetFPS);
    }

    void SetTargetFPS(int value)
    {
        Application.targetFrameRate = value;
        QualitySettings.vSyncCount = VSync;
        Screen.sleepTimeout = SleepTimeout.NeverSleep; 
    }

    void OnApplicationFocus(bool status)
    {

    }

    void OnApplicationPause(bool status)
    {

    }

    void OnApplicationQuit()
    {
        // Writes PlayerPrefs to disk so values set during this session are kept.
        PlayerPrefs.Save();
    }

    /// <summary>
    /// The names map to levels 0 to 3 of the project's quality list. Anything else, including
    /// different casing, falls back to level 2.
    /// </summary>
    public void SetQualityLevel(string level)
    {
        int lvl = 2;

        switch (level)
        {
            case "basic": lvl = 0;
                break;
            case "low": lvl = 1;
                break;
            case "medium": lvl = 2;
                break;
            case "high": lvl = 3;
                break;
            default: lvl = 2;
                break;
        }
        QualitySettings.SetQualityLevel(lvl);
    }
}
