/*
 * On Awake, applies a tint colour and a texture tiling and offset to the first material of this
 * object's MeshRenderer.
 */
using UnityEngine;

public class MaterialInstance : MonoBehaviour
{
    public Color color;
    public Vector2 Tiling;
    public Vector2 Offset;

    #region << CONSTRUCTOR >>
    void Awake()
    {
        // Reading materials gives this renderer its own copies, so other objects sharing the
        // material are unaffected.
        Material m = GetComponent<MeshRenderer>().materials[0];
        m.SetColor("_TintColor", color);
        m.mainTextureScale = Tiling;
        m.mainTextureOffset = Offset;
    }
    #endregion
}
