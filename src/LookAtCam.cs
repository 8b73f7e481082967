/*
 * Turns the object to face the main camera every frame, starting on the first one.
 */
using UnityEngine;

public class LookAtCam : MonoBehaviour
{
    #region << CONSTRUCTOR >>
    void Start()
    {
        Look();
    }
    #endregion

    void Update()
    {
        Look();
    }

    void Look() { transform.LookAt(Camera.main.transform); }
}
