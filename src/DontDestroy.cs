/*
 * Keeps its GameObject alive across scene loads when dontDestroy is set at Awake.
 */
using UnityEngine;

public class DontDestroy : MonoBehaviour
{
    public bool dontDestroy = true;

    #region << CONSTRUCTOR >>
    void Awake()
    {
        if (dontDestroy) DontDestroyOnLoad(gameObject);
    }
    #endregion
}
