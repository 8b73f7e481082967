/*
 * Scene component with an id and a name, found by id through DBM0.
 */
using UnityEngine;

public class AssetMainM : MonoBehaviour
{
    public byte id = 0;

    public string assetName;
}
