/*
 * In play mode only, fades a lens flare in while the main camera is in front of the object and out
 * while it is behind. Awake stores the flare's authored brightness and starts it at zero. Each
 * Update compares the object's forward axis with the direction to the camera. When visibility
 * changes, it restarts the SetVisible coroutine, which steps the brightness toward the new target.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

[ExecuteInEditMode]
public class FlareAngle : MonoBehaviour
{
    public float minDot = 0f;
    public LensFlare flare;
    bool isVisible = false;
    float targetBright = 0f;
    float defBright = 0f;


    Coroutine lastCoroutine; 

    #region << CONSTRUCTOR >>
    void Awake()
    {
        if (!Application.isPlaying) return;
        defBright = flare.brightness;
        flare.brightness = 0f;
        lastCoroutine = StartCoroutine(SetVisible());
    }
    #endregion

    void Update()
    {
        if (!Application.isPlaying) return;
        CheckVisible();
    }

    void CheckVisible()
    {
        Vector3 dir = (Camera.main.transform.position - transform.position).normalized;

        // The dot product of two unit vectors is the cosine of the angle between them. So minDot 0
        // means visible within 90 degrees of forward, and 0.5 means within 60 degrees.
        isVisible = (Vector3.Dot(transform.forward, dir) > minDot);

        // Checking targetBright makes the fade restart only when visibility flips, not on every
        // frame.
        if (isVisible && targetBright == 0f)
        { 
            targetBright = defBright;
            // Stopping the running fade first stops two fades from pushing brightness in opposite
            // directions.
            StopCoroutine(lastCoroutine);
            lastCoroutine = StartCoroutine(SetVisible());
        }
        else if (!isVisible && targetBright == defBright)
        {
            targetBright = 0f;
            StopCoroutine(lastCoroutine);
            lastCoroutine = StartCoroutine(SetVisible());
        }
    }

    IEnumerator SetVisible()
    {
        while (flare.brightness != targetBright)
        {
            // Brightness moves at most 0.1 per frame, so a fade from 0 to 1 takes ten frames.
            flare.brightness = Mathf.MoveTowards(flare.brightness, targetBright, 0.1f);
            yield return new WaitForEndOfFrame();
        }

        yield return null;
    }
}
