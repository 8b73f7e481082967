/*
 * Scene loader that shows a loading screen with a percent label and fill bar, and halts Photon
 * message dispatch while the scene changes. LoadLevel pauses the queue and shows the screen, then
 * either loads directly or runs LoadLevelAsync. LoadLevelAsync holds scene activation back while
 * it feeds the load progress to UpdateProgress, and releases it once the display reaches 100.
 * OnLevelWasLoaded resumes the queue and hides the screen.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class MnLoader : Singleton<MnLoader>
{
    public float progress = 0;

    public GameObject loadingScreens;
    public UILabel label;
    public UI2DSprite sprite;

    private AsyncOperation asyncLoad;
    public bool loadAsync = true;

    public void LoadLevel(int val, bool showDefault = true)
    {
        // Pausing the queue stops incoming network messages from being handled before the new
        // scene exists; OnLevelWasLoaded turns it back on.
        PhotonNetwork.isMessageQueueRunning = false;
        SetLoadingScreen(showDefault);

        if (loadAsync) StartCoroutine(LoadLevelAsync(val));
        else Application.LoadLevel(val);
    }
    public void LoadLevel(string val, bool showDefault = true)
    {
        PhotonNetwork.isMessageQueueRunning = false;
        SetLoadingScreen(showDefault);

        if (loadAsync) StartCoroutine(LoadLevelAsync(val));
        else Application.LoadLevel(val);
    }

    public void Quit()
    {
        Application.Quit();
    }

    IEnumerator LoadLevelAsync(int val)
    {
        asyncLoad = Application.LoadLevelAsync(val);

        // While activation is held back, Unity reports progress of at most 0.9. UpdateProgress
        // adds 0.1, which turns that into 100 and ends the loop.
        asyncLoad.allowSceneActivation = false;

        progress = 0;

        while (progress < 100)
        {
            UpdateProgress(asyncLoad.progress);
            yield return new WaitForEndOfFrame();
        }

        asyncLoad.allowSceneActivation = true;

        yield return asyncLoad;
    }
    IEnumerator LoadLevelAsync(string val)
    {
        asyncLoad = Application.LoadLevelAsync(val);

        asyncLoad.allowSceneActivation = false;

        progress = 0;

        while (progress < 100)
        {
            UpdateProgress(asyncLoad.progress);
            yield return new WaitForEndOfFrame();
        }

        asyncLoad.allowSceneActivation = true;

        yield return asyncLoad;
    }

    void UpdateProgress(float value)
    {
        value += 0.1f;
        // For example, a reported progress of 0.45 becomes 0.55, shown as "%55" with the bar 55%
        // full.
        progress = Mathf.RoundToInt(value * 100);
        label.text = "%" + progress.ToString();
        sprite.fillAmount = value;
    }

    void OnLevelWasLoaded(int level)
    {
        Debug.Log("OnLevelWasLoaded: " + level);
        PhotonNetwork.isMessageQueueRunning = true;
        SetLoadingScreen(false);
    }

    /// <summary>
    /// Also resets the display: UpdateProgress(0) shows "%10" and sets progress to 10.
    /// </summary>
    public void SetLoadingScreen(bool isActive)
    {
        loadingScreens.SetActive(isActive);
        UpdateProgress(0);
    }
}
